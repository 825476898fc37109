/*
 * Category menu for high scores. Each category button replaces the current form with a
 * GuiFormHighScores opened on the matching HighScoreHelper filter, and Close returns to the main
 * menu. The constructor loads the form and wires its events before any click can arrive.
 */
using UnityEngine;

public class GuiFormHighScoresMain : GuiFormController
{
	public GuiFormHighScoresMain( GuiManager theManager, GuiFormController theForm)
	{
		theGuiManager = theManager;
		theFormContainer = theForm.AccessFormContainer;
		theCurrentForm = theForm.AccessCurrentForm;
		ShowFormLoad( sFormName, true );
		SetupEvents();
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
	/// This switch is the only place shown that gives a GuiFormHighScores its category, so a new
	/// category needs both a button constant and a case that passes its filter. CompletedGame has
	/// no button here.
	/// </summary>
	public override void ClickUp(GameObject theObject, int nIndex) {
		switch( theObject.name ) {
		case sBtnClose:
			theGuiManager.GuiForm = new GuiFormMainMenu(theGuiManager,this);
			Sound.PlayCloseBttnSound();
			break;
		case sBtnAvgDistance:
			theGuiManager.GuiForm = new GuiFormHighScores(theGuiManager, this, HighScoreHelper.eFilter.AverageDistanceInCompletedGames);
			Sound.PlayGenericBttnSound();
			break;
			
		case sBtnCellGames:
			theGuiManager.GuiForm = new GuiFormHighScores(theGuiManager, this, HighScoreHelper.eFilter.CellsInCompletedGames);
			Sound.PlayGenericBttnSound();
			break;
		case sBtnDistanceGames:
			theGuiManager.GuiForm = new GuiFormHighScores(theGuiManager, this, HighScoreHelper.eFilter.DistanceInCompletedGame);
			Sound.PlayGenericBttnSound();
			break;
		case sBtnItemCollect:
			theGuiManager.GuiForm = new GuiFormHighScores(theGuiManager, this, HighScoreHelper.eFilter.TotalItemsCollectedOfCompleteGames);
			Sound.PlayGenericBttnSound();
			break;
		case sBtnMinionCollect:
			theGuiManager.GuiForm = new GuiFormHighScores(theGuiManager, this, HighScoreHelper.eFilter.TotalMinionsCollectedofCollectedGames);
			Sound.PlayGenericBttnSound();
			break;
		}
	}
	
	public override void ClickDown(GameObject theObject, int nIndex) {
	}
	
	public override void ClickExit(GameObject theObject, int nIndex) {
	}

	#endregion
	
	#region Variables
	private const string sFormName = "Form_HighScoresMain";
	private const string sBtnClose = "Btn_HighScoreMainClose";
	
	private const string sBtnAvgDistance = "Btn_AverageDistance";
	private const string sBtnCellGames = "Btn_CellsGames";
	private const string sBtnDistanceGames = "Btn_DisGame";
	private const string sBtnItemCollect = "Btn_ItemCollected";
	private const string sBtnMinionCollect = "Btn_MinionCollected";
	private const string sTxtGameCompleted = "Txt_GamesCompleted";
	#endregion
}
