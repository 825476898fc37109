using System.Linq;
using UnityEngine;
using Xunit;

// The game as the host starts it: its scene builders, the first scene, the frame loop and the device.
[Collection("Engine")]
public class BootTests
{
	public BootTests() { Live.Fresh(); }

	static bool Shown(GameObject under, string text)
	{
		return under.GetComponentsInChildren<TextMesh>().Any(t => t.gameObject.active && t.text == text);
	}

	[Fact]
	public void BootFallsBackToLocalDataShowsLoadingAndTheFirstMoveOpensTheSafeRoom()
	{
		string log = Live.Logged(() => Live.Boot());
		Assert.Contains("Asset version success: 1", log);
		Assert.Contains("Caught exception -- falling back", log);
		Assert.True(GlobalManager.IsAlive());
		Assert.Same(Resources.Load("ScriptableObjects/GameData"), GlobalManager.GetDefaults());
		Assert.NotNull(Live.Active("GameManager"));
		Assert.True(Shown(Live.Active("Form_Start(Clone)"), "Loading..."));

		Device.Touch(0, TouchPhase.Began, new Vector2(200, 300));
		Engine.RunFrame();
		Device.Touch(0, TouchPhase.Moved, new Vector2(330, 300));
		Engine.RunSeconds(2);
		GameObject safe = Live.Active("Form_Safe(Clone)");
		Assert.NotNull(safe);
		Assert.Contains(safe.GetComponentsInChildren<ObderexUIButton>(), b => b.name == "Btn_StoreSafe");
	}

	[Fact]
	public void ServerEvoPointsAreCreditedAtTheNextPollWithAPopUp()
	{
		string id = DeviceTokenHolder.GetUUID();
		GameServer.Server.AddEvoPoints("another-device", 5);
		Live.Boot();
		Assert.True(GameServer.Server.GetProfiles().ContainsKey(id));
		int before = MissionManager.Instance.GetEvolutionPointCount();
		Engine.RunSeconds(31);
		Assert.Equal(before, MissionManager.Instance.GetEvolutionPointCount());

		GameServer.Server.AddEvoPoints(id, 7);
		Engine.RunSeconds(31);
		Assert.Equal(before + 7, MissionManager.Instance.GetEvolutionPointCount());
		Assert.Contains(Engine.AllGameObjects, o => o.active && Shown(o, "You got 7 from Tapjoy"));
		// The server hands the points out once.
		Engine.RunSeconds(31);
		Assert.Equal(before + 7, MissionManager.Instance.GetEvolutionPointCount());
	}

	// The debug console worked as on a desktop player, by the host's commands (screen pixels from the bottom left).
	[Fact]
	public void DebugConsoleScrollsToAFieldThatMinusAndPlusStepAndATypedCameraXMovesTheCamera()
	{
		Live.Boot();
		void Click(float x, float y) { Device.Click(new Vector2(x, y)); Engine.RunSeconds(0.1f); }
		SMDWController smdw = Live.Active("SMDWController").GetComponent<SMDWController>();
		Device.Key(KeyCode.I);
		Click(150, 487); // SMDWController in the explorer
		Click(364, 540); // its component's X: about 40 rows of methods, then its fields
		Device.Scroll(new Vector2(450, 340), 30); // 600 pixels down the component list
		Click(450, 258); // Field: fMusicVolume
		Click(826, 278); // -
		Assert.Equal(0.225, smdw.fMusicVolume, 4);
		Device.Key(KeyCode.Plus);
		Engine.RunSeconds(0.1f);
		Assert.Equal(0.2475, smdw.fMusicVolume, 4);

		Click(76, 508); // Player's X, then its child PerspectiveCam, the game camera, then its Camera Pos X field
		Click(150, 424);
		Click(751, 455);
		Device.Type("40");
		Engine.RunFrame();
		Assert.Equal(40f, Live.Active("PerspectiveCam").transform.position.x);
	}
}
