using System;
using System.IO;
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
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(TextWriter.Synchronized(log));
		try { Live.Boot(); }
		finally { Console.SetOut(console); }
		Assert.Contains("Asset version success: 1", log.ToString());
		Assert.Contains("Caught exception -- falling back", log.ToString());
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
}
