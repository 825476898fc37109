using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules of the classes added to src/, each through the game code that calls them. The game data comes from
// the global package (Live.WakeGlobal), as the first scene makes it.
[Collection("Engine")]
public class GameRulesTests
{
	public GameRulesTests()
	{
		Live.Fresh();
		Live.WakeGlobal();
		MissionManager.CreateInstance();
	}

	static BaseMission Mission(string name)
	{
		MissionManager m = MissionManager.Instance;
		return m.GetCombatMissionsList.Concat(m.GetItemMinionMissionsList).Concat(m.GetStyleMissionsList).Single(x => x.GetName == name);
	}

	static GameObject Active(string name) { return Engine.AllGameObjects.First(o => o.active && o.name == name); }

	[Fact]
	public void MissionsCountToTheirLimitCompleteOnceAndOutliveARestart()
	{
		// EnemyMob's kill, Minion's backstab, the rooms travelled without a kill.
		for(int i = 0; i < 49; i++)
			MissionManager.Instance.KillCount();
		Assert.Equal("49/50", Mission("Decimation").ReturnStatus());
		MissionManager.Instance.KillCount();
		MissionManager.Instance.KillCount();
		Assert.True(Mission("Decimation").GrabStatus);
		Assert.Equal("51/150", Mission("Aggression").ReturnStatus());

		Assert.Equal("0/1", Mission("Backstabber").ReturnStatus());
		MissionManager.Instance.GotBackstabber();
		Assert.True(Mission("Backstabber").GrabStatus);
		Assert.Equal("", Mission("Backstabber").ReturnStatus());

		MissionManager.Instance.IncrementTravelCount(9);
		Assert.False(Mission("Pacifist").GrabStatus);
		MissionManager.Instance.IncrementTravelCount(1);
		Assert.True(Mission("Pacifist").GrabStatus);
		Assert.Equal("10/500", Mission("Wanderer").ReturnStatus());
		MissionManager.Instance.GeneralItemCount();

		// The next game scene builds the manager again from PlayerPrefs: a life's item count is not kept.
		MissionManager.CreateInstance();
		Assert.True(Mission("Decimation").GrabStatus && Mission("Backstabber").GrabStatus && Mission("Pacifist").GrabStatus);
		Assert.Equal("51/150", Mission("Aggression").ReturnStatus());
		Assert.Equal("10/500", Mission("Wanderer").ReturnStatus());
		Assert.Equal("0/5", Mission("Pack Rat").ReturnStatus());
		Assert.False(Mission("A Long Way To Run").GrabStatus);

		// A death starts the life's counts again.
		MissionManager.Instance.GeneralItemCount();
		Assert.Equal("1/5", Mission("Pack Rat").ReturnStatus());
		MissionManager.Instance.ResetPerGameMissions();
		Assert.Equal("0/5", Mission("Pack Rat").ReturnStatus());
	}

	[Fact]
	public void StarsCountTheSetsReachedAndAFinishedSetMovesOn()
	{
		// Set 0: A Long Way To Run (25 rooms), Not Alone (a minion), Pacifist (10 rooms, no kill); set 1 holds
		// Backstabber. Done early, it counts only when its set comes up.
		MissionManager.Instance.GotBackstabber();
		MissionManager.Instance.IncrementTravelCount(25);
		Assert.Equal(0, MissionManager.Instance.GetCurrentMissionSetIndex());
		Assert.Equal(2, MissionManager.Instance.GetStarCount());

		MissionManager.Instance.CheckForConsumbleSpecificItemCount(MissionsItemMinion.eMissions.NotAlone);
		Assert.Equal(1, MissionManager.Instance.GetCurrentMissionSetIndex());
		Assert.Equal(4, MissionManager.Instance.GetStarCount());
		Assert.Equal(new[] { "Decimation", "Take One Daily", "Backstabber" }, MissionManager.Instance.GetCurrentMissionSet.Select(m => m.GetName));

		MissionManager.CreateInstance();
		Assert.Equal(4, MissionManager.Instance.GetStarCount());
	}

	[Fact]
	public void EvoPointsPickedUpAddUpAndAPurchaseTakesItsCost()
	{
		GameObject player = new GameObject("Player");
		player.AddComponent<Rigidbody>().isKinematic = true;
		player.AddComponent<SphereCollider>();
		player.AddComponent<PlayerDefender>();
		foreach(int n in new[] { 3, 4 })
		{
			GameObject point = new GameObject("EvoPoint");
			point.AddComponent<SphereCollider>().isTrigger = true;
			point.AddComponent<EvoPoint>().Init(n);
		}
		Engine.RunFrames(10);
		Assert.Equal(7, MissionManager.Instance.GetEvolutionPointCount());
		Assert.DoesNotContain(Engine.AllGameObjects, o => o.name == "EvoPoint");

		// As GuiFormStore's Yes takes the price of what it sells.
		MissionManager.Instance.RemoveEvolutionPoints(5);
		MissionManager.CreateInstance();
		Assert.Equal(2, MissionManager.Instance.GetEvolutionPointCount());
	}

	[Fact]
	public void RewardClaimsAndPathUnlocksAreKeptEachOnItsOwn()
	{
		// GuiFormRewards' Yes: UISlideRewardList.SetItemStatus claims the row, StoreItems unlocks the path reward.
		RewardsData keeper = RewardManager.Instance().GetRewardList()[3];
		StoreItems.Instance.UnlockItem(keeper.thePathReward);
		RewardManager.Instance().SaveReward(3);

		Engine.Reset();
		Assert.True(RewardManager.Instance().CheckRewardStatus(3));
		Assert.False(RewardManager.Instance().CheckRewardStatus(1));
		Assert.True(SpecialSaves.Instance.GetUnlockStatus(PlayerProgressionPath.PlayerProgressionPathType.Keeper));
		Assert.False(SpecialSaves.Instance.GetUnlockStatus(PlayerProgressionPath.PlayerProgressionPathType.Blaster));
	}

	[Fact]
	public void KidneyDiesOnceFreesItsArenaAndCreditsItsMissions()
	{
		MissionManager.Instance.PlayerDied(PlayerGameData.GetSaveSlotNumber(Player.GetCurrentSaveID()));
		GameObject arena = new GameObject("Kidney_Boss");
		GameObject body = new GameObject("Kidney");
		body.transform.parent = arena.transform;
		body.AddComponent<Animation>();
		body.AddComponent<BoxCollider>();
		Kidney kidney = body.AddComponent<Kidney>();
		kidney.fStartHealth = kidney.fHealth = 2;
		kidney.orbitParent = arena.transform;
		new GameObject("Sound").AddComponent<Sound>();
		KidneyManager manager = arena.AddComponent<KidneyManager>();
		manager.myBoss = kidney;
		Engine.RunFrame();
		Assert.Null(BossManager.instance);
		Assert.Same(manager, kidney.myManager);

		int closes = 0;
		GuiListener.Instance.evnt_CloseBossHealthMeter += () => closes++;
		for(int i = 0; i < 3; i++)
			kidney.TakeDamage(1);
		Engine.RunFrames(5);

		Assert.Equal(1, closes);
		Assert.Null(BossManager.instance);
		Assert.False(manager.StartBoss());
		Assert.False(body.collider.enabled);
		Assert.True(Mission("Relief").GrabStatus);
		Assert.True(Mission("Kidney Stones").GrabStatus);
		Assert.False(Mission("Kidney Beans").GrabStatus);
		Assert.True(Mission("Purist").GrabStatus);
		Assert.False(Mission("Deathless").GrabStatus);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASafeFormButtonSendsDownExitAndUpToTheFormListener()
	{
		GuiListener.Instance.PlayerMoved();
		Engine.RunFrame();
		List<string> heard = new List<string>();
		GuiListener.Instance.evnt_ButtonDown += (o, i) => heard.Add("down " + o.name + " " + i);
		GuiListener.Instance.evnt_ButtonExit += (o, i) => heard.Add("exit " + o.name + " " + i);
		GuiListener.Instance.evnt_ButtonUp += (o, i) => heard.Add("up " + o.name + " " + i);

		GameObject button = Active("Btn_MoreGames");
		Vector3 at = GlobalManager.GetOrthoCamera().WorldToScreenPoint(button.collider.bounds.center);
		Device.Touch(0, TouchPhase.Began, at);
		Engine.RunFrame();
		Device.Touch(0, TouchPhase.Moved, new Vector2(1, 1));
		Engine.RunFrame();
		Device.Touch(0, TouchPhase.Ended, new Vector2(1, 1));
		Engine.RunFrame();
		Assert.Equal(new[] { "down Btn_MoreGames -1", "exit Btn_MoreGames -1", "up Btn_MoreGames -1" }, heard);
	}

	[Fact]
	public void APopUpWrapsItsMessageAtWordsAndCutsItShort()
	{
		GuiListener.Instance.PlayerMoved();
		Engine.RunFrame();
		string message = string.Join(" ", Enumerable.Repeat("Renola: This is MY kidney, get your own!", 10));
		GuiListener.Instance.OpenGenericPopUpWindowMessage(message, GuiFormPopUp.eFormBG.Small, null);
		Engine.RunFrame();

		string shown = Active("PopupTopText").GetComponent<TextMesh>().text;
		string[] lines = shown.Split('\n');
		Assert.All(lines, l => Assert.True(l.Length <= 25, l));
		Assert.True(lines.Length > 10);
		Assert.Equal(message.Substring(0, 300), string.Join(" ", lines));
	}

	[Fact]
	public void TheSettingsFormMutesACategoryAndTheNextRunKeepsIt()
	{
		Sound first = new GameObject("Sound").AddComponent<Sound>();
		GuiListener.Instance.PlayerMoved();
		Engine.RunFrame();
		Assert.False(Sound.IsMuted(0));
		Assert.True(Device.Tap(Active("Btn_SettingsSafe")));
		Engine.RunFrames(2);
		Assert.True(Device.Tap(Active("Btn_Music")));
		Engine.RunFrames(2);
		AudioSource[] sources = first.GetComponentsInChildren<AudioSource>();
		Assert.True(sources[0].mute);
		Assert.All(sources.Skip(1), s => Assert.False(s.mute));
		Assert.Equal(0, PlayerPrefs.GetInt("MusicSetting", -1));

		// The next run starts with nothing muted and reads the settings back.
		Engine.Reset();
		Sound.SetCategoryMute(0, false);
		Sound next = new GameObject("Sound").AddComponent<Sound>();
		Engine.RunFrame();
		Assert.True(Sound.IsMuted(0));
		Assert.True(next.GetComponentsInChildren<AudioSource>()[0].mute);
	}
}
