using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using PathType = PlayerProgressionPath.PlayerProgressionPathType;

[Collection("Engine")]
public class DataRulesTests
{
	readonly GameData data;

	public DataRulesTests()
	{
		Live.Fresh();
		data = (GameData)Resources.Load("ScriptableObjects/GameData");
	}

	[Fact]
	public void ProgressionPathIndexFindsEachPathTypeOrGivesMinusOne()
	{
		foreach(PathType t in Enum.GetValues(typeof(PathType)))
		{
			int i = data.GetPlayerProgressionPathIndex(t);
			Assert.Equal(t, data.playerProgressionPaths[i].PathType);
			Assert.Equal(data.playerProgressionPaths.FindIndex(p => p.PathType == t), i);
		}
		Assert.Equal(-1, data.GetPlayerProgressionPathIndex((PathType)99));
	}

	[Fact]
	public void EnemyLookUpGivesTheSharedDefaultsOfThatVarietyAndBlankOtherwise()
	{
		foreach(EnemyContainer.EnemyVariety v in Enum.GetValues(typeof(EnemyContainer.EnemyVariety)))
		{
			EnemyInfoClass e = data.enemies.GetDefaultsByEnemyType(v);
			Assert.Equal(v, e.variety);
			Assert.Same(e, data.enemies.GetDefaultsByEnemyType(v));
		}
		EnemyInfoClass blank = data.enemies.GetDefaultsByEnemyType((EnemyContainer.EnemyVariety)99);
		Assert.Equal(typeof(EnemyInfoClass), blank.GetType());
		Assert.Null(blank.sPrefabLocation);
	}

	[Fact]
	public void MinionLookUpGivesACopyOfThatVarietyAndBlankOtherwise()
	{
		foreach(MinionContainer.MinionVariety v in Enum.GetValues(typeof(MinionContainer.MinionVariety)))
		{
			MinionInfo m = data.minions.GetDefaultsByMinionType(v);
			MinionInfo source = data.minions.MinionInfos.First(x => x.variety == v);
			Assert.Equal(v, m.variety);
			Assert.Equal(source.sPrefabLocation, m.sPrefabLocation);
			Assert.NotSame(source, m);
		}
		Assert.Null(data.minions.GetDefaultsByMinionType((MinionContainer.MinionVariety)99).sPrefabLocation);
	}

	[Fact]
	public void EachPathMakesItsOwnNewSpecialAndAnyOtherAPlainOne()
	{
		Dictionary<PathType, Type> specials = new Dictionary<PathType, Type>
		{
			{ PathType.NoSpecial, typeof(PlayerSpecial) }, { PathType.Blaster, typeof(ExplosiveShotSpecial) },
			{ PathType.Fighter, typeof(ClusterShotSpecial) }, { PathType.Keeper, typeof(CompanionSpecial) },
			{ PathType.Piercer, typeof(BounceShotSpecial) }, { PathType.Reflector, typeof(ReflectionDefenseSpecial) },
			{ PathType.Rocker, typeof(ToughMembraneSpecial) }, { PathType.Seer, typeof(ExtraEfficientCellsSpecial) },
			{ PathType.Shocker, typeof(ChainLightningHitSpecial) }, { PathType.Sneaker, typeof(FastTendrilSpecial) },
			{ PathType.Sniper, typeof(CriticalSpecial) }, { PathType.Stinger, typeof(AdditiveDamageSpecial) },
			{ PathType.Tank, typeof(BigShotSpecial) }, { PathType.Wall, typeof(ShieldSpecial) }, { (PathType)99, typeof(PlayerSpecial) },
		};
		foreach(KeyValuePair<PathType, Type> s in specials)
			Assert.Equal(s.Value, PlayerProgressionPath.GetSpecialInstance(s.Key).GetType());
		Assert.NotSame(PlayerProgressionPath.GetSpecialInstance(PathType.Wall), PlayerProgressionPath.GetSpecialInstance(PathType.Wall));
	}

	[Fact]
	public void GlobalHelperArithmeticAndRanges()
	{
		Assert.Equal(10, GlobalHelper.Summation(4));
		Assert.Equal(0, GlobalHelper.Summation(0));
		Assert.Equal(18f, GlobalHelper.CompoundMultiply(2, 3, 2));
		Assert.Equal(2f, GlobalHelper.CompoundMultiply(2, 3, 0));
		Assert.Equal(2f, GlobalHelper.CompoundMultiply(2, 3, -1));
		for(int i = 0; i < 50; i++)
		{
			float f = GlobalHelper.GetRandomInRange(5, 1);
			Assert.InRange(f, 1f, 5f);
			Vector2 v = GlobalHelper.GetRandom2DVector();
			Assert.InRange(v.x, -1f, 1f);
			Assert.InRange(v.y, -1f, 1f);
		}
	}

	[Fact]
	public void ScreenDeltaIsMeasuredFromTheScreenCentre()
	{
		Camera cam = new GameObject("Cam").AddComponent<Camera>();
		cam.orthographic = true;
		cam.transform.position = new Vector3(2, 3, -10);
		Assert.Equal(new Vector2(2, 3), GlobalHelper.ConvertScreenDeltaToWorld(Vector2.zero, cam));
		Assert.Equal(new Vector2(2, 3 + cam.orthographicSize), GlobalHelper.ConvertScreenDeltaToWorld(new Vector2(0, Screen.height / 2f), cam));
		Assert.Equal(GlobalHelper.ConvertScreenCoordinatesToWorld(new Vector2(Screen.width / 2f + 7, Screen.height / 2f - 4), cam),
			GlobalHelper.ConvertScreenDeltaToWorld(new Vector2(7, -4), cam));
	}

	[Fact]
	public void SavedSlotLoadsBackWithItsQueueChoicesAndItems()
	{
		Live.WakeGlobal();
		PlayerGameData fresh = PlayerGameData.Load(PlayerGameData.eSaveSlot.Two);
		Assert.Empty(fresh.EvolutionTiersQueue);
		Assert.Empty(fresh.ChoiceHistory);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { fresh.nLevel, fresh.nEpisode, fresh.nBossIndex });
		Assert.Equal(PlayerGameData.eSaveSlot.One, PlayerGameData.Load().GetCurrentGameProfile());

		fresh.Cells = 42;
		fresh.Tier = 3;
		fresh.ProgressionPathIndex = data.GetPlayerProgressionPathIndex(PathType.Sniper);
		fresh.EvolutionTiersQueue = new List<int> { 3, 1, 2 };
		fresh.ChoiceHistory = new List<PlayerProgressionPathChoice> { new PlayerProgressionPathChoice("ATK"), new PlayerProgressionPathChoice("SPD") };
		fresh.ConsumableList = new List<ConsumableDefaults> { Catalyzer.GetConsumableDefaults(), Chemo.GetConsumableDefaults(), Catalyzer.GetConsumableDefaults() };
		fresh.nLevel = 4;
		fresh.SaveMe();

		Engine.Reset(); // PlayerPrefs are read again from their file
		PlayerGameData back = PlayerGameData.Load();
		Assert.Equal(PlayerGameData.eSaveSlot.Two, back.GetCurrentGameProfile());
		Assert.Equal("Saved", PlayerGameData.GetSlotStatus(PlayerGameData.eSaveSlot.Two));
		Assert.Equal("Empty", PlayerGameData.GetSlotStatus(PlayerGameData.eSaveSlot.Three));
		Assert.Equal(new[] { 42, 3, 4 }, new[] { back.Cells, back.Tier, back.nLevel });
		Assert.Equal(PathType.Sniper, back.MyPath.PathType);
		Assert.Equal(new[] { 3, 1, 2 }, back.EvolutionTiersQueue);
		Assert.Equal(new[] { "ATK", "SPD" }, back.ChoiceHistory.Select(c => c.Choice));
		Assert.Equal(2, back.ConsumableList.Count(c => c.GetType() == typeof(CatalyzerConsumableDefaults)));
		Assert.Single(back.ConsumableList, c => c.GetType() == typeof(ChemoConsumableDefaults));
	}
}
