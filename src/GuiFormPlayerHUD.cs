/*
 * In-game HUD. The constructor loads the form, adds an items form alongside it and caches the
 * health bar's renderer and the tier text. It hides the evolve button unless the manager says the
 * player should evolve, unpauses the game and shows the boss meter when a boss instance exists.
 * SetupEvents subscribes to GuiListener events, so health changes, level-ups, death and game end
 * arrive as calls to HealthChange, ReachedNewLevel, ToResetScreen and ToEndScreen. Buttons open
 * the special, evolve or main-menu form.
 */
using System.Collections.Generic;

using UnityEngine;

public class GuiFormPlayerHud : GuiFormController
{
	public GuiFormPlayerHud( GuiManager theManager, GuiFormController theForm )
	{
		theGuiManager = theManager;
		theFormContainer = theForm.AccessFormContainer;
		theCurrentForm = theForm.AccessCurrentForm;
		ShowFormLoad( sFormName, true );
		SetupEvents();
		
		theGuiManager.GuiMultipleForm.Add(new GuiFormItems(theGuiManager,this));
		theHealthBarTrans = GetGuiItem(sHealthBar);
		
		theHealthText = GetGuiItem(sTierLevel).GetComponent<TextMesh>();
		
		
		// The bar's first child holds the material whose texture offset and colour HealthChange
		// sets.
		theHealthRenderer = theHealthBarTrans.transform.GetChild(0).GetComponent<MeshRenderer>();
		
		if(null != theHealthBarTrans ){
			Player.PlayerUpdateHealth();
		}
		
		Player.PlayerClearArrows();
		theBtnEvolve = GetGuiItem(sBtnEvolve);
		if(null != theBtnEvolve && !theGuiManager.ShouldPlayerEvolve ){
			theBtnEvolve.gameObject.SetActiveRecursively(false);
			theGuiManager.ShouldPlayerEvolve = false;
		}
		
		GetGuiItem(sToBeContinue).gameObject.SetActiveRecursively(false);
		
		
		GameManager.UnPauseGame();
		if(null != BossManager.instance)
			GuiListener.Instance.DisplayBossHealthMeter();
		
	}
	#region AD STUFF
	/// <summary>
	/// Static, so the count carries over between HUD instances; see ToResetScreen.
	/// </summary>
	static int nEveryOtherTime = 0;
	#endregion
	protected override void SetupEvents() {
		base.SetupEvents();
		GuiListener.Instance.evnt_PlayerDied += ToResetScreen;
		GuiListener.Instance.evnt_PlayerHeathChange += HealthChange;
		GuiListener.Instance.evnt_PlayerEvolved += ReachedNewLevel;
		GuiListener.Instance.evnt_EndGame += ToEndScreen;
	}
	
	public override void Update() {
		nUpdateCount++;
 	}
 	#region ExtraCode
 	/// <summary>
 	/// True only when attack, defence and speed are all at 0 or below and the player's path is the
 	/// one with no special; Evolve then opens the special-choice form.
 	/// </summary>
 	private bool FirstLevelStatus(){
 		return theGuiManager.Evolver.GetPlayersCurrentAttackLevel() <= 0 
 			&& theGuiManager.Evolver.GetPlayersCurrentDefenseLevel() <= 0
 			&& theGuiManager.Evolver.GetPlayersCurrentSpeedLevel() <= 0 
 			&& theGuiManager.Evolver.GetPlayersCurrentPath().PathType == PlayerProgressionPath.PlayerProgressionPathType.NoSpecial;
 	}
 	
 	/// <summary>
 	/// Besides showing the evolve button, this sets the manager's Evolver for this player, which
 	/// FirstLevelStatus reads when the button is clicked.
 	/// </summary>
 	public void ReachedNewLevel(Player thePlayer, int nLevel)
	{
		if(null != theBtnEvolve){
			FirstEvolveTime();
			
			theBtnEvolve.gameObject.SetActiveRecursively(true);
			theGuiManager.Evolver = PlayerEvolver.Instance(thePlayer);
		}
		
	}
	
	#region Variables
	public const string sFormName = "Form_HUD";
	public const string sHealthBar = "HealthContainer";
	public const string sLevelUp = "Icn_LevelUp";
	public const string sBtnItems = "btn_Items";
	public const string sBtnEvolve = "btn_Evolve";
	public const string sTierLevel = "TierLevel";
	public const string sBtnMenu = "btn_Menu";
	public const string sToBeContinue = "ToBeOrNotToBe";
	
	#endregion
	#endregion
	#region ButtonClicks
	public override void ClickUp(GameObject theObject, int nIndex) {
		
		switch( theObject.name ) {
		case sBtnItems:
			Sound.PlayOpenBttnSound();
			break;
		case sBtnEvolve:
			Sound.PlayOpenBttnSound();
			// Opens the special-choice form when FirstLevelStatus holds, and the normal evolve
			// form otherwise.
			if(FirstLevelStatus()){
				theGuiManager.GuiForm = new GuiFormSpecial(theGuiManager,this);
			}else{
				theGuiManager.GuiForm = new GuiFormEvolve(theGuiManager,this);
			}
			break;
		case sBtnMenu:
			Sound.PlayOpenBttnSound();
			theGuiManager.GuiForm = new GuiFormMainMenu(theGuiManager,this);
			break;
		}
	}
	
	public override void ClickDown(GameObject theObject, int nIndex) {
	}
	
	public override void ClickExit(GameObject theObject, int nIndex) {
	}
	#endregion
	
	/// <summary>
	/// The value -2 marks that no HealthChange call has happened yet.
	/// </summary>
	private int nLastTier = -2;
	/// <summary>
	/// Shifts the bar texture by the missing fraction: 30 of 100 health gives 0.3 and an x offset
	/// of 0.7. Tier -1 blanks the level text. When the tier drops below the last one seen, for
	/// example 3 then 2, the evolve button is hidden. The first call only records the tier.
	/// </summary>
	public void HealthChange(int nCurrentHealth, int nMaxHealth, int nTierNumber, bool bIsGreen){
		
		float nCurrent = (float) nCurrentHealth / (float) nMaxHealth;
		
		Vector2 theOffset = theHealthRenderer.material.GetTextureOffset("_MainTex");
		
		theOffset.x = 1.0f - nCurrent;
		
		theHealthRenderer.material.SetTextureOffset("_MainTex", theOffset);
		
		if(bIsGreen){
			theHealthRenderer.material.color = Color.green;
		}
		else{
			theHealthRenderer.material.color = Color.red;
		}
			

		
		theHealthText.text = "Level: " + nTierNumber.ToString();
		if(-1 == nTierNumber)
			theHealthText.text = string.Empty;
		
		//User has been downgraded:
		if(-2 == nLastTier)
			nLastTier = nTierNumber;
		
		if(nLastTier > nTierNumber){
			theBtnEvolve.gameObject.SetActiveRecursively(false);
		}
		
		nLastTier = nTierNumber;
	}
	
	/// <summary>
	/// Counts calls in nEveryOtherTime: calls one to five raise it to 5, and the sixth call runs
	/// ShowFeaturedApp and resets it to 0, so that happens on every sixth call. The GuiFormSafe
	/// form opens every time.
	/// </summary>
	public void ToResetScreen(){
		
		if(nEveryOtherTime < 5){
			nEveryOtherTime++;
		}
		else{
			TapJoyPlugInManager.Instance.ShowFeaturedApp();
			nEveryOtherTime = 0;
		}
		
		theGuiManager.GuiForm = new GuiFormSafe(theGuiManager, this);
	}
	
	private void ToHighScoreScreen(){
		theGuiManager.GuiForm = new GuiFormHighScoresMain(theGuiManager,this);
	}
	
	private void ToEndScreen(){
		theGuiManager.GuiForm = new GuiFormToBeContinued(theGuiManager, this);
	}
	
	private Transform theHealthBarTrans;
	private Transform theBtnEvolve;
	
	private TextMesh theHealthText;
	private MeshRenderer theHealthRenderer;
	
	const float  fLowValue = .3f;
	const float  fHighValue = .55f;
	private int nUpdateCount;
	
	/// <summary>
	/// Runs the evolve tutorial only when its status string is "Off". It then opens a pop-up with
	/// the Arrow material at (7.5, 6.0) and records the tutorial through CompletedTutorial.
	/// </summary>
	private void FirstEvolveTime()
	{
		PlayerGameData theData = Player.GetGameData();
		string sStatus = theData.GetTutorialStatus(PlayerGameData.eTutorial.Evolve);
		
		if("Off" == sStatus){
			List<GuiFormPopUp.FormImportItem> theForm = new List<GuiFormPopUp.FormImportItem>();
			Vector3 thePos = new Vector3(7.5f,6.0f);
			GuiFormPopUp.FormImportItem theMat
				= new GuiFormPopUp.FormImportItem((Material)Resources.Load("Materials/Arrow", typeof(Material)), thePos);
			
			theForm.Add(theMat);
			
			GuiListener.Instance.OpenGenericPopUpWindowMessage("Click the evolutionary button to evolve", GuiFormPopUp.eFormBG.Small, theForm);
			theData.CompletedTutorial(PlayerGameData.eTutorial.Evolve );
		}
	}
	#region Health
	#endregion
}
