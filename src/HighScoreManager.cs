using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Obderex.HighScores;

/// <summary>
/// High score manager. This class manages all high-score retrieval and saving both to/from a remote server 
/// and locally using player pref. key-value pairs. All static member which allows a client to invoke the static
/// methods of this class from any class/method in a project.
/// </summary>
public class HighScoreManager
{
	public struct HighScoreResult
	{
		public ScoresResult AvgDistancesPerGame;
		public ScoresResult TotalDistancesPerGame;
		public ScoresResult AvgCellsPerGame;
		public ScoresResult TotalCellsPerGame;
		public ScoresResult TotalMinionsPerGame;
		public ScoresResult TotalItemsPerGame;
	}

	// Key strings for local player pref.
	const string sTotalDistanceTraveledOfCompletedGames = "TotalDistanceTraveledOfCompletedGames";
	const string sTotalCellsOfCompletedGames = "TotalCellsOfCompletedGames";
	const string sTotalNumberOfCompletedGames = "TotalNumberOfCompletedGames";
	const string sTotalMinionsCollectedOfCompletedGames = "TotalMinionsCollectedOfCompletedGames";
	const string sTotalItemsCollectedOfCompletedGames = "sTotalItemsCollectedOfCompletedGames";

	// List of list ids a user can be on.
	public static List<int> LIST_IDS = new List<int>() { 
		8,//average distance per game
		9,//total distance
		10,//average cells per game
		11,//total cells
		12,//total minions
		13,//total items
	};
	
	/// <summary>
	/// Position in LIST_IDS of the request in flight. It starts at -1 because each step increments
	/// it first.
	/// </summary>
	static int curWaitingIndex	 = -1;
	static HighScoreResult curWaitingResult;
	/// <summary>
	/// Becomes false if any single upload fails. It is reported once, when the sequence ends.
	/// </summary>
	static bool	curWaitingStatus =	true;
	
	public delegate void HighScoresLoaded(HighScoreResult resultSet);
	public delegate void HighScoresUploaded(bool success);
	
	static HighScoresLoaded 	curResultCallback	=	null;
	static HighScoresUploaded	curUploadedCallback =	null;
	
	/// <summary>
	/// Shared by upload and download, so a download is refused while an upload is running, and the
	/// reverse.
	/// </summary>
	static bool	curWaiting = false;
	
	static string curUserName;
	
	public static int DistanceInCompletedGames
	{
		get
		{
			return PlayerPrefs.GetInt(sTotalDistanceTraveledOfCompletedGames, 0);
		}
	}
	
	public static int AverageDistanceInCompletedGames
	{
		get
		{
			if(CompletedGames == 0)
				return 0;
			
			// Integer division truncates. Example: 250 distance over 3 games gives 83.
			return DistanceInCompletedGames / CompletedGames;
		}
	}
	
	public static int CellsInCompletedGames
	{
		get
		{
			return PlayerPrefs.GetInt(sTotalCellsOfCompletedGames, 0);
		}
	}
	
	public static int AverageCellsInCompletedGames
	{
		get
		{
			if(CompletedGames == 0)
				return 0;

			return CellsInCompletedGames / CompletedGames;
		}
	}
	
	public static int CompletedGames
	{
		get
		{
			return PlayerPrefs.GetInt(sTotalNumberOfCompletedGames, 0);
		}
	}
	
	public static int TotalMinionsCollectedOfCompletedGames
	{
		get
		{
			return PlayerPrefs.GetInt(sTotalMinionsCollectedOfCompletedGames, 0);
		}
	}
	
	public static int TotalItemsCollectedOfCompletedGames
	{
		get
		{
			return PlayerPrefs.GetInt(sTotalItemsCollectedOfCompletedGames, 0);			
		}
	}
	
	/// <summary>
	/// Counts one finished game and adds its stats. The totals are plain ints and are never capped.
	/// </summary>
	public static void IncrementCountsForCompletedGame(Player thePlayerToSave)
	{
		int distance = thePlayerToSave.Data.nDistanceTraveled;
		int cells = thePlayerToSave.Data.Cells;
		int items = thePlayerToSave.Data.nItemsCollected;
		int minions = thePlayerToSave.Data.nMinionsCollected;
		
		int nNumberOfGames = CompletedGames+1;
		int nDistanceTraveledInCompletedGames = DistanceInCompletedGames+distance;
		int nCellsInCompletedGames = CellsInCompletedGames+cells;
		int nItemsCollectedInCompletedGames = TotalItemsCollectedOfCompletedGames+items;
		int nMinionsCollectedInCompletedGames = TotalMinionsCollectedOfCompletedGames+minions;
		
		PlayerPrefs.SetInt(sTotalNumberOfCompletedGames, nNumberOfGames);
		PlayerPrefs.SetInt(sTotalDistanceTraveledOfCompletedGames, nDistanceTraveledInCompletedGames);
		PlayerPrefs.SetInt(sTotalCellsOfCompletedGames, nCellsInCompletedGames);
		PlayerPrefs.SetInt(sTotalItemsCollectedOfCompletedGames, nItemsCollectedInCompletedGames);
		PlayerPrefs.SetInt(sTotalMinionsCollectedOfCompletedGames, nMinionsCollectedInCompletedGames);
	}
	
	public static void EraseData()
	{
		PlayerPrefs.SetInt(sTotalNumberOfCompletedGames, 0);
		PlayerPrefs.SetInt(sTotalDistanceTraveledOfCompletedGames, 0);
		PlayerPrefs.SetInt(sTotalCellsOfCompletedGames, 0);
		PlayerPrefs.SetInt(sTotalItemsCollectedOfCompletedGames, 0);
		PlayerPrefs.SetInt(sTotalMinionsCollectedOfCompletedGames, 0);
	}
	
	/// <summary>
	/// Sends the high scores to server.
	/// </summary>
	/// <returns><c>true</c>, if high scores to server was sent, <c>false</c> otherwise.</returns>
	/// <param name="username">Username.</param>
	/// <param name="uploadedCallback">Uploaded callback.</param>
	public static bool SendHighScoresToServer(string username, HighScoresUploaded uploadedCallback)
	{
		if(curWaiting == false)
		{
			curWaiting = true;
			
			curWaitingIndex = -1;
			curWaitingStatus = true;
			
			curUploadedCallback = uploadedCallback;
			curUserName = username;
			
			SendNextList();
		}
		
		// True means a sequence is running, which includes one that was already running. A refused
		// call also returns true and does not keep its callback.
		return curWaiting;
	}
	
	/// <summary>
	/// Sends the next list.
	/// </summary>
	public static void SendNextList()
	{
		// Each success or error callback moves on to the next list. When the last list is done,
		// curWaiting is cleared and the callback fires.
		curWaitingIndex++;
		
		if (curWaitingIndex < LIST_IDS.Count) 
		{
			HighScoresApi.SubmitScore(LIST_IDS[curWaitingIndex], 
				DeviceTokenHolder.GetUUID(), 
				curUserName, 
				GetHighScoreForCurrentList(),
				new HighScoresApi.ScoreSubmitted(ScoreSentSuccess), 
				new HighScoresApi.ScoreSubmittedError(ScoreSentError));
		}
		else
		{
			curWaiting = false;
			
			// The callback is not checked for null. A null callback throws here after the last
			// list.
			curUploadedCallback(curWaitingStatus);
		}
	}
	
	/// <summary>
	/// Scores the sent success.
	/// </summary>
	public static void ScoreSentSuccess()
	{
		SendNextList();
	}
	
	/// <summary>
	/// Scores the sent error.
	/// </summary>
	public static void ScoreSentError()
	{
		// Upload continues with the remaining lists even after an error. Only the final status
		// reflects the failure.
		curWaitingStatus = false; //throw away complete data
		
		SendNextList();
	}
	
	/// <summary>
	/// Gets the global high scores.
	/// </summary>
	/// <returns><c>true</c>, if global high scores was gotten, <c>false</c> otherwise.</returns>
	/// <param name="resultCallback">Result callback.</param>
	public static bool GetGlobalHighScores(HighScoresLoaded resultCallback)
	{
		if(curWaiting == false)
		{
			curWaiting = true;
			
			curWaitingIndex = -1;
			curWaitingResult = new HighScoreResult();
			
			curResultCallback = resultCallback;
			
			MakeNextCallInList();
		}
		
		return curWaiting;
	}
	
	/// <summary>
	/// Makes the next call in list.
	/// </summary>
	private static void MakeNextCallInList()
	{
		curWaitingIndex++;

		if (curWaitingIndex < LIST_IDS.Count) 
		{
			// Requests the first 20 entries, starting at offset 0.
			HighScoresApi.GetScores(LIST_IDS[curWaitingIndex], 20, 0, new HighScoresApi.ScoresLoaded(HighScoreListSuccess), new HighScoresApi.ScoresError(HighScoreListError));
		}
		else
		{
			curWaiting = false;
			
			// curWaiting is cleared before the callback, so the callback can start a new request.
			curResultCallback(curWaitingResult);
		}
	}
	
	/// <summary>
	/// Highs the score list success.
	/// </summary>
	/// <param name="results">Results.</param>
	private static void HighScoreListSuccess(ScoresResult results)
	{
		AssignResultToCurrentList(results);			
		
		MakeNextCallInList();
	}
	
	/// <summary>
	/// Highs the score list error.
	/// </summary>
	private static void HighScoreListError()
	{
		// A failed list is replaced with one placeholder entry, so the result always has every
		// field filled and the sequence continues.
		Debug.Log("Error Getting List: " + LIST_IDS[curWaitingIndex]);
		
		//return junk values
		Hashtable parameters = new Hashtable();
		
		Hashtable subData = new Hashtable();
		subData.Add("username","Unavailable");
		subData.Add("value", 0);
		subData.Add("data","error");
		
		ArrayList wrapper = new ArrayList();
		wrapper.Add(subData);
		
		parameters.Add ("scores",wrapper);
		
		ScoresResult junkResult = new ScoresResult(parameters);
		
		AssignResultToCurrentList (junkResult);
		
		MakeNextCallInList();
	}
	
	/// <summary>
	/// Assigns the result to current list.
	/// </summary>
	/// <param name="curList">Current list.</param>
	private static void AssignResultToCurrentList(ScoresResult curList)
	{
		// An index outside 0..5 is silently ignored.
		switch(curWaitingIndex)
		{
		case 0:
			curWaitingResult.AvgDistancesPerGame = curList;
			break;
		case 1:
			curWaitingResult.TotalDistancesPerGame = curList;
			break;
		case 2:
			curWaitingResult.AvgCellsPerGame = curList;
			break;
		case 3:
			curWaitingResult.TotalCellsPerGame = curList;
			break;
		case 4:
			curWaitingResult.TotalMinionsPerGame = curList;
			break;
		case 5:
			curWaitingResult.TotalItemsPerGame = curList;
			break;
		}
	}
	
	/// <summary>
	/// Gets the high score for current list.
	/// </summary>
	/// <returns>The high score for current list.</returns>
	private static int GetHighScoreForCurrentList()
	{
		switch(curWaitingIndex)
		{
		case 0:
			return AverageDistanceInCompletedGames;
		case 1:
			return DistanceInCompletedGames;
		case 2:
			return AverageCellsInCompletedGames;
		case 3:
			return CellsInCompletedGames;
		case 4:
			return TotalMinionsCollectedOfCompletedGames;
		case 5:
			return TotalItemsCollectedOfCompletedGames;
		default:
			return 0;
		}
	}
}
