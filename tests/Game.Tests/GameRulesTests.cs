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

	[Fact]
	public void EvoPointsPickedUpAddUp()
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

		GameObject button = Live.Active("Btn_MoreGames");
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
	public void TheSettingsFormMutesACategoryAndTheNextRunKeepsIt()
	{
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
}
