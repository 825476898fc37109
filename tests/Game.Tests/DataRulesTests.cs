using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using PathType = PlayerProgressionPath.PlayerProgressionPathType;

/// <summary>
/// xUnit runs tests of one named collection one at a time, which these need because Resources keeps
/// its loaded objects in static caches.
/// </summary>
[Collection("Engine")]
public class DataRulesTests
{
	readonly GameData data;

	public DataRulesTests()
	{
		Live.Fresh();
		// A missing file with no placeholder, or a file whose type is not GameData, makes Load
		// return null, so data is null and the tests that use it fail.
		data = (GameData)Resources.Load("ScriptableObjects/GameData");
	}

	// The tier thresholds (Summation · 50) and the stat multipliers of attack and defence.
	[Fact]
	public void GlobalHelperArithmetic()
	{
		Assert.Equal(10, GlobalHelper.Summation(4));
		Assert.Equal(0, GlobalHelper.Summation(0));
		// The expected values fit the base times the factor raised to the count: 2·3·3 = 18, while
		// a count of 0 or below leaves the base, 2.
		Assert.Equal(18f, GlobalHelper.CompoundMultiply(2, 3, 2));
		Assert.Equal(2f, GlobalHelper.CompoundMultiply(2, 3, 0));
		Assert.Equal(2f, GlobalHelper.CompoundMultiply(2, 3, -1));
	}

	[Fact]
	public void SavedSlotLoadsBackWithItsQueueChoicesAndItems()
	{
		Live.WakeGlobal();
		PlayerGameData fresh = PlayerGameData.Load(PlayerGameData.eSaveSlot.Two);
		Assert.Empty(fresh.EvolutionTiersQueue);
		Assert.Empty(fresh.ChoiceHistory);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { fresh.nLevel, fresh.nEpisode, fresh.nBossIndex });
		// Loading slot Two on its own does not make it the current profile; the parameterless Load
		// still reports slot One until SaveMe runs.
		Assert.Equal(PlayerGameData.eSaveSlot.One, PlayerGameData.Load().GetCurrentGameProfile());

		fresh.Cells = 42;
		fresh.Tier = 3;
		fresh.ProgressionPathIndex = data.GetPlayerProgressionPathIndex(PathType.Sniper);
		fresh.EvolutionTiersQueue = new List<int> { 3, 1, 2 };
		fresh.ChoiceHistory = new List<PlayerProgressionPathChoice> { new PlayerProgressionPathChoice("ATK"), new PlayerProgressionPathChoice("SPD") };
		// Two Catalyzer entries and one Chemo entry; the checks after reloading count entries by
		// concrete type, so the save must keep each entry's subclass.
		fresh.ConsumableList = new List<ConsumableDefaults> { Catalyzer.GetConsumableDefaults(), Chemo.GetConsumableDefaults(), Catalyzer.GetConsumableDefaults() };
		fresh.nLevel = 4;
		fresh.SaveMe();

		Engine.Reset(); // PlayerPrefs are read again from their file
		PlayerGameData back = PlayerGameData.Load();
		Assert.Equal(PlayerGameData.eSaveSlot.Two, back.GetCurrentGameProfile());
		Assert.Equal("Saved", PlayerGameData.GetSlotStatus(PlayerGameData.eSaveSlot.Two));
		Assert.Equal("Empty", PlayerGameData.GetSlotStatus(PlayerGameData.eSaveSlot.Three));
		Assert.Equal(new[] { 42, 3, 4 }, new[] { back.Cells, back.Tier, back.nLevel });
		// Only the path's index was set, so this expects the index to map back to the Sniper path
		// through the game data.
		Assert.Equal(PathType.Sniper, back.MyPath.PathType);
		Assert.Equal(new[] { 3, 1, 2 }, back.EvolutionTiersQueue);
		Assert.Equal(new[] { "ATK", "SPD" }, back.ChoiceHistory.Select(c => c.Choice));
		Assert.Equal(2, back.ConsumableList.Count(c => c.GetType() == typeof(CatalyzerConsumableDefaults)));
		Assert.Single(back.ConsumableList, c => c.GetType() == typeof(ChemoConsumableDefaults));
	}
}
