using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Path = PlayerProgressionPath.PlayerProgressionPathType;

// The rules of the classes added to src/, each through the game code that calls them: the game data from the
// global package (Live.WakeGlobal) as the first scene makes it, or the game booted as the host does.
[Collection("Engine")]
public class GameRulesTests
{
	public GameRulesTests() { Live.Fresh(); }

	static string Text(GameObject o) { return o.GetComponent<TextMesh>().text; }

	[Fact]
	public void EvoPointsPickedUpAddUp()
	{
		Live.WakeGlobal();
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
	}

	[Fact]
	public void ASafeFormButtonSendsDownExitAndUpToTheFormListener()
	{
		Live.WakeGlobal();
		GuiListener.Instance.PlayerMoved();
		Engine.RunFrame();
		List<string> heard = new List<string>();
		GuiListener.Instance.evnt_ButtonDown += (o, i) => heard.Add("down " + o.name + " " + i);
		GuiListener.Instance.evnt_ButtonExit += (o, i) => heard.Add("exit " + o.name + " " + i);
		GuiListener.Instance.evnt_ButtonUp += (o, i) => heard.Add("up " + o.name + " " + i);

		GameObject button = Live.Active("Btn_MoreGames");
		Vector3 at = GlobalManager.GetOrthoCamera().WorldToScreenPoint(button.collider.bounds.center);
		Device.Touch(0, TouchPhase.Began, at);
		Engine.RunFrame();
		Device.Touch(0, TouchPhase.Moved, new Vector2(1, 1));
		Engine.RunFrame();
		Device.Touch(0, TouchPhase.Ended, new Vector2(1, 1));
		Engine.RunFrame();
		Assert.Equal(new[] { "down Btn_MoreGames -1", "exit Btn_MoreGames -1", "up Btn_MoreGames -1" }, heard);

		// Two fingers on two buttons, lifted one after the other: each button gets its own up.
		heard.Clear();
		Vector3 other = GlobalManager.GetOrthoCamera().WorldToScreenPoint(Live.Active("Btn_ForumSafe").collider.bounds.center);
		Device.Touch(0, TouchPhase.Began, at);
		Device.Touch(1, TouchPhase.Began, other);
		Engine.RunFrame();
		Device.Touch(0, TouchPhase.Ended, at);
		Engine.RunFrame();
		Device.Touch(1, TouchPhase.Ended, other);
		Engine.RunFrame();
		Assert.Equal(new[] { "down Btn_MoreGames -1", "down Btn_ForumSafe -1", "up Btn_MoreGames -1", "up Btn_ForumSafe -1" }, heard);
	}

	[Fact]
	public void TheSettingsFormMutesACategoryAndTheNextRunKeepsIt()
	{
		Live.WakeGlobal();
		Sound first = new GameObject("Sound").AddComponent<Sound>();
		GuiListener.Instance.PlayerMoved();
		Engine.RunFrame();
		Assert.False(Sound.IsMuted(0));
		Assert.True(Device.Tap(Live.Active("Btn_SettingsSafe")));
		Engine.RunFrames(2);
		Assert.True(Device.Tap(Live.Active("Btn_Music")));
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

	// A RedCell picked up completes "Not Alone" of set 0; the main menu shows it done and its star, after a restart too.
	[Fact]
	public void AMinionPickedUpCompletesNotAloneAndTheMainMenuKeepsItsStarAfterARestart()
	{
		Player player = Live.BootOnSlot();
		Live.Drop("RedCell", player.transform.position);
		Engine.RunSeconds(1);
		for(int run = 0; run < 2; run++)
		{
			if(run == 1) { Engine.Reset(); Live.BootOnSlot(); } // the next run, with the same PlayerPrefs
			Live.Tap("btn_Menu");
			Transform item = Live.Active("ItemMission").transform;
			Assert.Equal("Not Alone:", Text(item.FindChild("txt_Title").gameObject));
			Assert.Equal("", Text(item.FindChild("txt_Status").gameObject));
			Assert.True(item.FindChild("Done").gameObject.active);
			Assert.False(Live.Active("StyleMission").transform.FindChild("Done").gameObject.active);
			Assert.Equal("Evolution Points: 0  Star: 1", Text(Live.Active("CurrentPoints")));
		}
	}

	// Save 2 on the accounts screen reloads the game into that empty slot, Save 1 back into the first; Delete 2 empties it.
	[Fact]
	public void AnAccountSlotIsSavedAndReloadedFromTheAccountsScreenAndDeleteEmptiesIt()
	{
		Live.BootOnSlot();
		Live.Tap("btn_Menu");
		Live.Tap("Btn_Accounts");
		foreach(var (save, slot, cells) in new[] { ("Btn_Save2", PlayerGameData.eSaveSlot.Two, 0), ("Btn_Save1", PlayerGameData.eSaveSlot.One, 120) })
		{
			Live.Tap(save);
			Engine.RunSeconds(3);
			Assert.Equal(slot, Player.GetCurrentSaveID());
			Assert.Equal(cells, GameManager.GetPlayer().Data.Cells);
			GuiListener.Instance.PlayerMoved();
			Live.Tap("Btn_AccountsSafe");
		}
		Assert.Equal("Load\nSave 2", Text(Live.Active("Btn_Save2").transform.FindChild("Text").gameObject));
		Live.Tap("Delete2");
		Assert.Equal("Empty", Text(Live.Active("Btn_Save2").transform.FindChild("Text").gameObject));
		Assert.Equal(120, GameManager.GetPlayer().Data.Cells);
		Assert.Empty(Engine.Errors);
	}

	// Six stars (sets 0 and 1 done) claim the 6-star Blaster reward once; the 15-star Keeper one isn't given.
	[Fact]
	public void ARewardWithinTheStarsIsClaimedOnceAndOneBeyondThemIsNotGiven()
	{
		foreach(string done in new[] { "A Long Way To Run", "Not Alone", "Pacifist", "Decimation", "Take One Daily", "Backstabber" })
			PlayerPrefs.SetInt(done, 1);
		PlayerPrefs.SetInt("CurrentMissionSet", 2);
		Live.Boot();
		GuiListener.Instance.PlayerMoved();
		Live.Tap("Btn_RewardsSafe");
		Assert.Equal("Total Stars: 6", Text(Live.Active("TotalStarDescrip")));
		GameObject[] rows = Engine.AllGameObjects.Where(o => o.active && o.name == "RewardSlotItem(Clone)").ToArray();
		Live.Tap(rows[1]);
		Live.Tap("Btn_Yes");
		Assert.True(SpecialSaves.Instance.GetUnlockStatus(Path.Blaster));
		Assert.Equal("Reward 2 :  Blaster\nUSED", Text(rows[1].transform.FindChild("txt_Title").gameObject));
		foreach(int row in new[] { 1, 3 })
		{
			Live.Tap(rows[row]);
			Assert.Null(Live.Active("Btn_Yes"));
		}
		Assert.False(SpecialSaves.Instance.GetUnlockStatus(Path.Keeper));
	}

	// 200 evo points buy Blaster (150), the first path on sale; an Evo Points pack, answered unpaid, grants nothing.
	[Fact]
	public void APathIsBoughtWithEvoPointsAndAnUnpaidPackGrantsNothing()
	{
		PlayerPrefs.SetInt("EvolutionPoints", 200);
		Live.Boot();
		GuiListener.Instance.PlayerMoved();
		Live.Tap("Btn_StoreSafe");
		Live.Tap("Btn_FilterPath");
		Assert.Equal("Blaster\nCost: 150", Text(Live.Active("txt_Title")));
		Live.Tap("StoreSlotItem(Clone)");
		Live.Tap("Btn_Yes");
		Assert.True(SpecialSaves.Instance.GetUnlockStatus(Path.Blaster));
		Assert.Equal("Evolution Points\n50", Text(Live.Active("Txt_EvoPoint")));
		Assert.Equal("Fighter\nCost: 150", Text(Live.Active("txt_Title")));

		Live.Tap("TabEvolution");
		Live.Tap("StoreSlotItem(Clone)");
		Assert.Contains("IAPActivity: InitPurchase evopoints_100 -> unpaid", Live.Logged(() => Live.Tap("Btn_Yes")));
		Assert.Null(Live.Active("LoadingIAP"));
		Assert.Equal(50, MissionManager.Instance.GetEvolutionPointCount());
	}
}
