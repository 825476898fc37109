/*
 * Pause menu that also shows the current mission set. The constructor loads the form, writes the
 * evolution-point and star counts, pauses the game, hides the left and right mission items and
 * fills three mission panels. Each panel's position in theCurrentMissionViews is used both as the
 * index into MissionManager's current mission set and as the choice of star-texture folder. The
 * add order of combat, item and style must therefore match both. Buttons swap in other forms, and
 * Close unpauses before returning to the HUD.
 */
using System.Collections.Generic;
using UnityEngine;
public class GuiFormMainMenu : GuiFormController
{
	public GuiFormMainMenu( GuiManager theManager, GuiFormController theForm)
	{
		theGuiManager = theManager;
		theFormContainer = theForm.AccessFormContainer;
		theCurrentForm = theForm.AccessCurrentForm;
		ShowFormLoad( sFormName, true );
		SetupEvents();
		theCurrentMissionViews = new List<Transform>();
		TextMesh theEvolutionText = GetGuiItem(sCurrentPoint).GetComponent<TextMesh>();
		// For 12 points and 4 stars this reads "Evolution Points: 12  Star: 4", with two spaces
		// before Star.
		theEvolutionText.text = sEvolutionCount + MissionManager.Instance.GetEvolutionPointCount().ToString() + "  Star: " + MissionManager.Instance.GetStarCount().ToString();
		
		// The game stays paused while this menu is open; within this class only the Close branch
		// of ClickUp unpauses it.
		GameManager.PauseGame();
		
		nCurrentIndex = MissionManager.Instance.GetCurrentMissionSetIndex();
		
		GetGuiItem(sBtnLeftMission).gameObject.SetActiveRecursively(false);
		GetGuiItem(sBtnRightMission).gameObject.SetActiveRecursively(false);
		
		
		// Positions 0, 1 and 2 must stay combat, item and style, matching the folder switch in
		// StarLevel.
		theCurrentMissionViews.Add(GetGuiItem(sMissionCombat));
		theCurrentMissionViews.Add(GetGuiItem(sMissionItem));
		theCurrentMissionViews.Add(GetGuiItem(sMissionStyle));
		
		for(int i = 0; i < theCurrentMissionViews.Count; i++){
			SetCurrentMissionObjectives(theCurrentMissionViews[i],i);
		}		
	}

	protected override void SetupEvents() {
		base.SetupEvents();
	}
	
	public override void Update() {
	}
	
	#region Button Control
	/// <summary>
	/// Forum opens the forum link from GlobalManager's defaults and logs a "VisitedForum" event
	/// without changing form. Store logs "VisitedStore" before opening the store form.
	/// </summary>
	public override void ClickUp(GameObject theObject, int nIndex) {
		switch( theObject.name ) {
		case sBtnClose:
			GameManager.UnPauseGame();
			Sound.PlayCloseBttnSound();
			theGuiManager.GuiForm = new GuiFormPlayerHud(theGuiManager, this);
			
			break;
		case sBtnAccounts:
			Sound.PlayGenericBttnSound();
			theGuiManager.GuiForm = new GuiFormAccounts(theGuiManager, this);
			break;
		case sBtnForum:
			Sound.PlayGenericBttnSound();
			GeneralPlugins.LoadWebPage(GlobalManager.GetDefaults().theLink.sForumLink);
			AppControllerFlurryBinding.Flurry_trackEvent ("VisitedForum");
			break;
		case sBtnSettings:
			Sound.PlayGenericBttnSound();
			theGuiManager.GuiForm = new GuiFormSettings(theGuiManager, this);
			break;
		case sBtnMissions:
			Sound.PlayGenericBttnSound();
			theGuiManager.GuiForm = new GuiFormRewards(theGuiManager, this);
			break;
		case sBtnHighScores:
			Sound.PlayGenericBttnSound();
			theGuiManager.GuiForm = new GuiFormHighScoresMain(theGuiManager,this);
			break;
		case sBtnStore:
			Sound.PlayGenericBttnSound();
			AppControllerFlurryBinding.Flurry_trackEvent ("VisitedStore");

			theGuiManager.GuiForm = new GuiFormStoreMain(theGuiManager, this);
			break;
		}
	}
	
	public override void ClickDown(GameObject theObject, int nIndex) {
	}
	
	public override void ClickExit(GameObject theObject, int nIndex) {
	}
	#endregion
	
	#region Variables
	private const string sFormName = "Form_MainMenu";
	private const string sBtnClose = "Btn_Close";
	private const string sBtnAccounts = "Btn_Accounts";
	private const string sBtnForum = "Btn_Forum";
	private const string sBtnSettings = "Btn_Settings";
	private const string sBtnMissions = "Btn_Rewards";
	private const string sBtnStore = "Btn_Store";
	private const string sMissionCombat = "CombatMission";
	private const string sMissionItem = "ItemMission";
	private const string sMissionStyle = "StyleMission";
	private const string sCurrentPoint = "CurrentPoints";
	
	private const string sBtnHighScores = "Btn_HighScores";
	
	//new View:
	private const string sBtnLeftMission = "LeftMission";
	private const string sBtnRightMission = "RightMission";
	private const string sCloned = "(Clone)";
	
	private List<Transform> theCurrentMissionViews;
	private TextMesh theCurrentDescp;
	
	private int nCurrentIndex;
	
	#endregion
	const string sEvolutionCount = "Evolution Points: ";
	#region View Missions
	/// <summary>
	/// Fills a panel only when it has a txt_Title child, and it then also expects txt_Status, Done,
	/// txt_Description and StarLevel children. The Done marker is shown only when GrabStatus is
	/// true. The description is passed through HelperResize.TruncateAndInsertNewLine with 300 and
	/// 30.
	/// </summary>
	public void SetCurrentMissionObjectives(Transform theMissionIcon, int nIndex){
		BaseMission[] theCurrentMissionSet =  MissionManager.Instance.GetCurrentMissionSet;
		if(theMissionIcon.FindChild("txt_Title")){
			TextMesh theTitle = theMissionIcon.FindChild("txt_Title").GetComponent<TextMesh>();
			theTitle.text = theCurrentMissionSet[nIndex].GetName + ":";
			
			TextMesh theStatus = theMissionIcon.FindChild("txt_Status").GetComponent<TextMesh>();
			theStatus.text = theCurrentMissionSet[nIndex].ReturnStatus();
			
			Transform theDone = theMissionIcon.FindChild("Done");
			if(theCurrentMissionSet[nIndex].GrabStatus){
				theDone.gameObject.active = true;
			}
			else{
				theDone.gameObject.active = false;
			}

			
			TextMesh theDesc = theMissionIcon.FindChild("txt_Description").GetComponent<TextMesh>();
			theDesc.text = HelperResize.TruncateAndInsertNewLine(theCurrentMissionSet[nIndex].GetDescription,300,30);
			
			StarLevel(theCurrentMissionSet[nIndex],theMissionIcon,nIndex);
		}
	}
	
	/// <summary>
	/// Builds a resource path from the panel index and the star value; for example, index 1 with 3
	/// stars loads "StarLevel/Item/level3". Star values outside 1 to 5 leave the material's texture
	/// unchanged, and an index outside 0 to 2 leaves the folder out of the path.
	/// </summary>
	private void StarLevel(BaseMission theMission,Transform theMissionIcon, int nIndex){
		MeshRenderer theStarLevel = theMissionIcon.FindChild("StarLevel").GetComponent<MeshRenderer>();
		int nCurrentStar = theMission.GrabStarValue;
		
		string sStarPath = "StarLevel/";
		switch(nIndex){
		case 0:
			sStarPath += "Combat/";
			break;
		case 1:
			sStarPath += "Item/";
			break;
		case 2:
			sStarPath += "Style/";
			break;
		}
		
		switch(nCurrentStar){
		case 1:
			theStarLevel.material.mainTexture = (Texture)Resources.Load(sStarPath + "level1");
			break;
		case 2:
			theStarLevel.material.mainTexture = (Texture)Resources.Load(sStarPath + "level2");
			break;
		case 3:
			theStarLevel.material.mainTexture = (Texture)Resources.Load(sStarPath + "level3");
			break;
		case 4:
			theStarLevel.material.mainTexture = (Texture)Resources.Load(sStarPath + "level4");
			break;
		case 5:
			theStarLevel.material.mainTexture = (Texture)Resources.Load(sStarPath + "level5");
			break;
		}
		
		
	}
	#endregion
}
