/*
 * Mission browser with three filters. The constructor loads the form and builds the combat list.
 * Each filter button clears the current scroll list and rebuilds it from MissionManager's list for
 * that filter. theMissionList holds the list from the last build, and it is what the next filter
 * click clears.
 */
using System.Collections.Generic;
using UnityEngine;
public class GuiFormMissions : GuiFormController
{
	/// <summary>
	/// Local filter, separate from HighScoreHelper.eFilter, naming the three mission lists.
	/// </summary>
	private enum eFilter{
		Combat,
		ItemMinion,
		Style
	};
	
	public GuiFormMissions( GuiManager theManager, GuiFormController theForm)
	{
		theGuiManager = theManager;
		theFormContainer = theForm.AccessFormContainer;
		theCurrentForm = theForm.AccessCurrentForm;
		ShowFormLoad( sFormName, true );
		SetupEvents();
		SetUpMissionList(GuiFormMissions.eFilter.Combat);
	}
	
	protected override void SetupEvents() {
		base.SetupEvents();
	}
	
	public override void Update() {
 		StateChange();
 	}
 	#region ExtraCode
	private void StateChange(){
	}
	#endregion
	
	#region Button Control
	/// <summary>
	/// Clearing before rebuilding keeps two lists from sharing the scroll area. This relies on
	/// SetUpMissionList having found the ScrollList item at least once, since that is the only
	/// place theMissionList is assigned.
	/// </summary>
	public override void ClickUp(GameObject theObject, int nIndex) {
		switch( theObject.name ) {
		case sBtnClose:
			theGuiManager.GuiForm = new GuiFormMainMenu(theGuiManager,this);
			break;
		case sBtnFilterCombat:
			theMissionList.ClearScrollList();
			SetUpMissionList(GuiFormMissions.eFilter.Combat);
			break;
		case sBtnFilterItem:
			theMissionList.ClearScrollList();
			SetUpMissionList(GuiFormMissions.eFilter.ItemMinion);
			break;
		case sBtnFilerStyle:
			theMissionList.ClearScrollList();
			SetUpMissionList(GuiFormMissions.eFilter.Style);
			break;
		}
	}
	
	public override void ClickDown(GameObject theObject, int nIndex) {
	}
	
	public override void ClickExit(GameObject theObject, int nIndex) {
	}
	#endregion
	
	#region Variables
	private const string sFormName = "Form_Missions";
	private const string sBtnClose = "Btn_Close";
	private const string sScrollList = "ScrollList";
	
	private const string sBtnFilterCombat = "Btn_FilterCombat";
	private const string sBtnFilterItem = "Btn_FilterItem";
	private const string sBtnFilerStyle = "Btn_FilterStyle";
	
	private const string sBtnUse = "MissionSlotItem";
	private const string sCloned = "(Clone)";
	
	private UISlideMissionList theMissionList;
	#endregion
	
	#region Missions PlugIn
	/// <summary>
	/// Does nothing when the ScrollList item is missing. Otherwise it builds a vertical
	/// UISlideMissionList from the MissionSlotItem prefab, with one element per mission and an
	/// fDistance of 2.0, against 0.25 for the high-score slots.
	/// </summary>
	private void SetUpMissionList(GuiFormMissions.eFilter eFilterType){
		Transform theSlideBar = GetGuiItem(sScrollList);
		if(null != theSlideBar){
			List<BaseMission> theList = new List<BaseMission>();
			switch(eFilterType){
			case GuiFormMissions.eFilter.Combat:
				theList = MissionManager.Instance.GetCombatMissionsList;
				break;
			case GuiFormMissions.eFilter.ItemMinion:
				theList = MissionManager.Instance.GetItemMinionMissionsList;
				break;
			case GuiFormMissions.eFilter.Style:
				theList = MissionManager.Instance.GetStyleMissionsList;
				break;
			}

			ObderexUIListButton pfPrefabButton = (ObderexUIListButton)Resources.Load("Prefabs/Forms_Elements/MissionSlotItem", typeof(ObderexUIListButton));
			SlideItems theSettings = new SlideItems();
			theSettings.theSlideBar = theSlideBar;
			theSettings.thePrefabButton = pfPrefabButton;
			theSettings.theForm = theCurrentForm.GetComponent<GuiItemContainer>();
			theSettings.nNumElements = theList.Count;
			theSettings.eDirection = SlideItems.eSlideDirection.Vertical;
			theSettings.fDistance = 2.0f;
			
			theMissionList = new UISlideMissionList(theList, theSettings);

		}
	}
	#endregion
}
