/*
 * Shows one high-score category. The constructor stores the chosen filter, loads the form and
 * fills the category title and the player's own value. It then asks HighScoreManager for the
 * global scores, passing HighScoreResultsFromServer as the callback. That callback picks the score
 * list that matches eCurrentFilter and hands it to SetUpHighScoresSlideItems, which rebuilds the
 * scrolling list from a slot prefab. The labels, the callback and the Me button all read
 * eCurrentFilter, so it must be set before SetupLocalData and the server request run, as the
 * constructor does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Obderex.HighScores;

public class GuiFormHighScores : GuiFormController
{
	public GuiFormHighScores( GuiManager theManager, GuiFormController theForm, HighScoreHelper.eFilter theFilterType)
	{
		theGuiManager = theManager;
		theFormContainer = theForm.AccessFormContainer;
		theCurrentForm = theForm.AccessCurrentForm;
		// Stored before the server request so that the callback, whenever it arrives, reads this
		// filter and not the field's default.
		eCurrentFilter = theFilterType;
		ShowFormLoad( sFormName, true );
		SetupEvents();
		SetupLocalData(eCurrentFilter);
		HighScoreManager.GetGlobalHighScores(HighScoreResultsFromServer);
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
	/// Matches the released object's name against the button constants. Close replaces this form
	/// with the category menu, and Me re-runs SetupLocalData to refresh the title and the player's
	/// value for the same filter.
	/// </summary>
	public override void ClickUp(GameObject theObject, int nIndex) {
		switch( theObject.name ) {
		case sBtnClose:
			theGuiManager.GuiForm = new GuiFormHighScoresMain(theGuiManager,this);
			Sound.PlayCloseBttnSound();
			break;
		case sBtnRefresh:
			Sound.PlayGenericBttnSound();
			break;
		case sBtnNext20:
			Sound.PlayGenericBttnSound();
			break;
		case sBtnBack20:
			Sound.PlayGenericBttnSound();
			break;
		case sBtnMe:
			SetupLocalData(eCurrentFilter);
			Sound.PlayGenericBttnSound();
			break;
		case sBtnAll:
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
	private const string sFormName = "Form_HighScores";
	
	private const string sBtnClose = "Btn_HighScoreClose";
	private const string sScrollList = "ScrollList";
	
	private const string sBtnRefresh = "Btn_Refresh";
	private const string sBtnNext20 = "Btn_Next20";
	private const string sBtnBack20 = "Btn_Back20";
	private const string sBtnMe = "Btn_Me";
	private const string sBtnAll = "Btn_All";
	
	private const string sTxtCategory = "TxtScoreTitle";
	private const string sTxtPlayerScore = "PlayerTopScore";
	private const string sBtnUse = "HighScoreSlotItem";
	
	private UISlideHighScoreList theHighScoreList;
	
	/// <summary>
	/// The initializer is only a default; the constructor overwrites it before any method reads it.
	/// </summary>
	HighScoreHelper.eFilter eCurrentFilter = HighScoreHelper.eFilter.TotalItemsCollectedOfCompleteGames;
	#endregion
	
	#region Set UP HighScores
	/// <summary>
	/// First drops any list built by an earlier call. Then, only if the ScrollList item is found,
	/// it loads the HighScoreSlotItem prefab and builds a vertical UISlideHighScoreList with one
	/// element per entry in theData. If the item is missing, the old list is still cleared and
	/// nothing replaces it.
	/// </summary>
	private void SetUpHighScoresSlideItems( List<ScoreData> theData){
		if(theHighScoreList != null)
		{
			theHighScoreList.ClearScrollList();
		}
		
		Transform theSlideBar = GetGuiItem(sScrollList);
		if(null != theSlideBar){
			
			ObderexUIListButton pfPrefabButton = (ObderexUIListButton)Resources.Load("Prefabs/Forms_Elements/HighScoreSlotItem", typeof(ObderexUIListButton));
			SlideItems theSettings = new SlideItems();
			theSettings.theSlideBar = theSlideBar;
			theSettings.thePrefabButton = pfPrefabButton;
			theSettings.theForm = theCurrentForm.GetComponent<GuiItemContainer>();
			theSettings.nNumElements = theData.Count;
			theSettings.eDirection = SlideItems.eSlideDirection.Vertical;
			theSettings.fDistance = 0.25f;
			
			theHighScoreList = new UISlideHighScoreList(theData, theSettings);
		}
	}
	
	/// <summary>
	/// Sets the category title and a "Me: " line from HighScoreManager's value for the filter; for
	/// example, CompletedGame with 3 completed games gives "Me: 3". The Cells filter shows the
	/// average cells value. A filter with no case leaves both texts as they were.
	/// </summary>
	private void SetupLocalData(HighScoreHelper.eFilter theFilter){
		
		TextMesh theCatText = GetGuiItem(sTxtCategory).GetComponent<TextMesh>();
		TextMesh tePlyTopScore = GetGuiItem(sTxtPlayerScore).GetComponent<TextMesh>();
		
		string sPlayerPrefix = "Me: ";
		
		switch(theFilter){
		case HighScoreHelper.eFilter.AverageDistanceInCompletedGames:
			theCatText.text = "Average Distance in\nCompleted Game";
			tePlyTopScore.text = sPlayerPrefix + HighScoreManager.AverageDistanceInCompletedGames.ToString();
			break;
		case HighScoreHelper.eFilter.CellsInCompletedGames:
			theCatText.text = "Cells Collected in\nCompleted Game";
			tePlyTopScore.text = sPlayerPrefix + HighScoreManager.AverageCellsInCompletedGames.ToString();
			break;
		case HighScoreHelper.eFilter.CompletedGame:
			theCatText.text = "Completed Games";
			tePlyTopScore.text = sPlayerPrefix + HighScoreManager.CompletedGames.ToString();
			break;
		case HighScoreHelper.eFilter.DistanceInCompletedGame:
			theCatText.text = "Distance in\nCompleted Games";
			tePlyTopScore.text = sPlayerPrefix + HighScoreManager.DistanceInCompletedGames.ToString();
			break;
		case HighScoreHelper.eFilter.TotalItemsCollectedOfCompleteGames:
			theCatText.text = "Total Items Collected in\nCompleted Games";
			tePlyTopScore.text = sPlayerPrefix + HighScoreManager.TotalItemsCollectedOfCompletedGames.ToString();
			break;
		case HighScoreHelper.eFilter.TotalMinionsCollectedofCollectedGames:
			theCatText.text = "Total Minions Collected in\nCompleted Games";
			tePlyTopScore.text = sPlayerPrefix + HighScoreManager.TotalMinionsCollectedOfCompletedGames.ToString();
			break;
		}
	}
	
	/// <summary>
	/// Starts from an empty list, so a filter without a case here, such as CompletedGame, builds a
	/// list with zero elements.
	/// </summary>
	public void HighScoreResultsFromServer(HighScoreManager.HighScoreResult theResultFromServer){
		List<ScoreData> theScoreDatas = new List<ScoreData>();
		switch(eCurrentFilter){
		case HighScoreHelper.eFilter.AverageDistanceInCompletedGames:
			theScoreDatas = theResultFromServer.AvgDistancesPerGame.scores;
			break;
		case HighScoreHelper.eFilter.CellsInCompletedGames:
			theScoreDatas = theResultFromServer.AvgCellsPerGame.scores;
			break;
		case HighScoreHelper.eFilter.DistanceInCompletedGame:
			theScoreDatas = theResultFromServer.TotalDistancesPerGame.scores;
			break;
		case HighScoreHelper.eFilter.TotalItemsCollectedOfCompleteGames:
			theScoreDatas = theResultFromServer.TotalItemsPerGame.scores;
			Debug.Log(theScoreDatas.Count);
			break;
		case HighScoreHelper.eFilter.TotalMinionsCollectedofCollectedGames:
			theScoreDatas = theResultFromServer.TotalMinionsPerGame.scores;
			break;
		}
		
		SetUpHighScoresSlideItems(theScoreDatas);
	}
	#endregion
}
