/*
 * Runs a full high-score round trip: two completed games are tallied for one player, the tallies
 * are sent under a name, and the global lists are fetched and checked. Sending and fetching report
 * through callbacks, so Live.RunUntil pumps the engine until each callback has set its result.
 */
using System;
using System.Linq;
using Obderex.HighScores;
using UnityEngine;
using Xunit;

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
		// Each row holds distance, cells, minions and items for one game: totals 500, 121, 7 and
		// 3, and averages 250 and 60 (121 / 2 = 60.5, kept as 60).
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
		// Bob's score goes straight onto the first list, so Bob's 1000 must rank above Ann's
		// average of 250.
		HighScoresApi.SubmitScore(HighScoreManager.LIST_IDS[0], "another-device", "Bob", 1000, null, null);
		Assert.True(HighScoreManager.SendHighScoresToServer("Ann", ok => uploaded = ok));
		Assert.True(Live.RunUntil(() => uploaded != null, 30));
		Assert.True(uploaded);

		HighScoreManager.HighScoreResult? result = null;
		Assert.True(HighScoreManager.GetGlobalHighScores(r => result = r));
		Assert.True(Live.RunUntil(() => result != null, 30));
		HighScoreManager.HighScoreResult all = result.Value;
		Assert.Equal(new[] { "Bob:1000", "Ann:250" }, all.AvgDistancesPerGame.scores.Select(s => s.username + ":" + s.value));
		// Ann's entry is expected to carry "2", which matches the two games tallied above.
		Assert.Equal("2", all.AvgDistancesPerGame.scores[1].data);
		ScoresResult[] mine = { all.TotalDistancesPerGame, all.AvgCellsPerGame, all.TotalCellsPerGame, all.TotalMinionsPerGame, all.TotalItemsPerGame };
		// Single() also asserts that each of these lists holds only Ann's entry.
		Assert.Equal(new[] { "Ann:500", "Ann:60", "Ann:121", "Ann:7", "Ann:3" }, mine.Select(l => l.scores.Single().username + ":" + l.scores.Single().value));
	}
}
