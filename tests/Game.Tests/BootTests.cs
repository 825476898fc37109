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

	// A mouse click on the IMGUI, and the tenth of a second the console takes to answer it.
	static void Click(float x, float y) { Device.Click(new Vector2(x, y)); Engine.RunSeconds(0.1f); }

	[Fact]
	public void BootFallsBackToLocalDataShowsLoadingAndTheFirstMoveOpensTheSafeRoom()
	{
		string log = Live.Logged(() => Live.Boot());
		Assert.Contains("Asset version success: 1", log);
		Assert.Contains("Caught exception -- falling back", log);
		Assert.True(GlobalManager.IsAlive());
		Assert.Same(Resources.Load("ScriptableObjects/GameData"), GlobalManager.GetDefaults());
		// A version reply without its number is taken as a failed request.
		GlobalManager global = Live.Active("GlobalManager").GetComponent<GlobalManager>();
		Assert.Contains("Asset version failure, using 1", Live.Logged(() => global.AssetVersionSuccess(new System.Collections.Hashtable())));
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
		SMDWController smdw = Live.Active("SMDWController").GetComponent<SMDWController>();
		Device.Key(KeyCode.I);
		Click(150, 487); // SMDWController in the explorer
		Click(364, 540); // its component's X: about 40 rows of methods, then its fields
		Device.Scroll(new Vector2(450, 340), 30); // 600 pixels down the component list
		Click(450, 237); // Field: fMusicVolume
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

	// Player's components scrolled past the first rows, then ShieldManager's members: a null field and an overload.
	[Fact]
	public void DebugConsoleListsComponentsScrolledPastAndSelectsANullFieldAndAnOverloadedMethod()
	{
		Live.Boot();
		Device.Key(KeyCode.I);
		Click(150, 508); // Player in the explorer
		Device.Scroll(new Vector2(450, 340), 2);
		Engine.RunSeconds(0.1f);
		Assert.Contains("PlayerDefender", Device.GuiTexts);
		Device.Scroll(new Vector2(450, 340), -2);
		Click(364, 477); // ShieldManager's X
		Click(450, 288); // Method: StartCoroutine, one of three
		Assert.Contains("Execute Method", Device.GuiTexts);
		Device.Scroll(new Vector2(450, 340), 30);
		Click(450, 174); // Field: originalDecal, null
		Assert.Contains("T: UnityEngine.Texture", Device.GuiTexts);
		Assert.Empty(Engine.Errors);
	}

	// An audio source with no clip, the Dimmer's renderer toggled, two cameras one after the other, the console closed.
	[Fact]
	public void DebugConsoleTogglesTheRendererLeavesEachCameraItsOwnPlaceAndResumesTheGameOnClosing()
	{
		Live.Boot();
		new GameObject("Speaker").AddComponent<AudioSource>();
		Device.Key(KeyCode.I);
		Click(150, 298); // Speaker, the last in the explorer
		Assert.Contains("Play ", Device.GuiTexts);
		Click(76, 508); // Player's X, then its child Dimmer and the renderer toggle
		Click(150, 487);
		Click(770, 547);
		Assert.True(Live.Active("Dimmer").GetComponent<MeshRenderer>().enabled);

		Click(150, 424); // PerspectiveCam, then GlobalPackage's X and its child GuiCamera
		Click(76, 550);
		Vector3 at = Live.Active("GuiCamera").transform.position;
		Click(150, 508);
		Assert.Equal(at, Live.Active("GuiCamera").transform.position);
		Assert.Equal(0f, Time.timeScale);
		Engine.RunSeconds(1.5f); // the console takes no I within 1.5 s of the last
		Device.Key(KeyCode.I);
		Engine.RunSeconds(0.1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Engine.Errors);
	}
}
