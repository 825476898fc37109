using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Obderex.HighScores;
using UnityEngine;
using Xunit;

// The repo's Resources, one game server stand-in and one PlayerPrefs file for the whole run; each test
// starts from a blank engine and empty PlayerPrefs, so each gets a new device id.
static class Live
{
	static Live()
	{
		// Built outside the repo (--artifacts-path), the engine finds no Resources folder above the test binaries.
		if(Engine.ResourcesPath == null)
			Engine.ResourcesPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(SourceFile()), "..", "..", "Resources"));
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "prefs.json"));
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.Server.Start());
	}

	static string SourceFile([CallerFilePath] string path = "") { return path; }

	public static void Fresh()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
	}

	// Runs frames (up to 5 s of game time) while the real HTTP answers, until done says so.
	public static bool RunUntil(Func<bool> done)
	{
		for(int i = 0; i < 300 && !done(); i++)
		{
			Thread.Sleep(5);
			Engine.RunFrame();
		}
		return done();
	}

	// The game as the host starts it (Program.Main): its scene builders, the first scene, 3 s of frames.
	public static void Boot()
	{
		Scenes.Register();
		Application.LoadLevel(Scenes.First);
		Engine.RunSeconds(3);
	}

	// The global package as the first scene makes it; waits for its data.
	public static void WakeGlobal()
	{
		UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Global/GlobalPackage"));
		Engine.RunFrame();
		Assert.True(RunUntil(() => GlobalManager.IsAlive() && GlobalManager.GetDefaults() != null));
	}
}

[Collection("Engine")]
public class ServerRoundTripTests
{
	public ServerRoundTripTests() { Live.Fresh(); }

	[Fact]
	public void HighScoresAreSubmittedPerListAndReadBackBestFirst()
	{
		Live.WakeGlobal();
		GameObject go = new GameObject("Player");
		go.active = false;
		Player player = go.AddComponent<Player>();
		player.Data = PlayerGameData.Load();
		int[][] games = { new[] { 300, 90, 4, 2 }, new[] { 200, 31, 3, 1 } };
		foreach(int[] g in games)
		{
			player.Data.nDistanceTraveled = g[0];
			player.Data.Cells = g[1];
			player.Data.nMinionsCollected = g[2];
			player.Data.nItemsCollected = g[3];
			HighScoreManager.IncrementCountsForCompletedGame(player);
		}
		bool? uploaded = null;
		HighScoresApi.SubmitScore(HighScoreManager.LIST_IDS[0], "another-device", "Bob", 1000, null, null);
		Assert.True(HighScoreManager.SendHighScoresToServer("Ann", ok => uploaded = ok));
		Assert.True(Live.RunUntil(() => uploaded != null));
		Assert.True(uploaded);

		HighScoreManager.HighScoreResult? result = null;
		Assert.True(HighScoreManager.GetGlobalHighScores(r => result = r));
		Assert.True(Live.RunUntil(() => result != null));
		HighScoreManager.HighScoreResult all = result.Value;
		Assert.Equal(new[] { "Bob:1000", "Ann:250" }, all.AvgDistancesPerGame.scores.Select(s => s.username + ":" + s.value));
		Assert.Equal("2", all.AvgDistancesPerGame.scores[1].data);
		ScoresResult[] mine = { all.TotalDistancesPerGame, all.AvgCellsPerGame, all.TotalCellsPerGame, all.TotalMinionsPerGame, all.TotalItemsPerGame };
		Assert.Equal(new[] { "Ann:500", "Ann:60", "Ann:121", "Ann:7", "Ann:3" }, mine.Select(l => l.scores.Single().username + ":" + l.scores.Single().value));
	}

	[Fact]
	public void PurchaseIsNotGrantedUnlessTheBillingSideAnswersPaid()
	{
		string item = ((GameData)Resources.Load("ScriptableObjects/GameData")).theIAPData[0].IapStringAndroid;
		List<string> paid = new List<string>(), closed = new List<string>();
		IAPManager.ResetPurchaseEvent();
		IAPManager.evnt_CheckPurchase += paid.Add;
		IAPManager.evnt_CloseWaitingPrompt += closed.Add;

		IAPManager.theIAPInstance.IAPPurchase(item);
		Engine.RunFrames(2);
		Assert.Empty(paid);
		Assert.Equal(new[] { item }, closed);

		com.Aldaza.IAP.IAPActivity.AnswerPaidForTest = true;
		try
		{
			IAPManager.theIAPInstance.IAPPurchase(item);
			Engine.RunFrames(2);
		}
		finally { com.Aldaza.IAP.IAPActivity.AnswerPaidForTest = false; }
		Assert.Equal(new[] { item }, paid);
		IAPManager.ResetPurchaseEvent();
	}
}
