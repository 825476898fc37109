using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;
using Path = PlayerProgressionPath.PlayerProgressionPathType;
using G = PlayerGameData;

// The repo's Resources, one game server stand-in and one PlayerPrefs file for the whole run; each test
// starts from a blank engine and empty PlayerPrefs, so each gets a new device id.
static class Live
{
	static Live()
	{
		// Built outside the repo (--artifacts-path), the engine finds no Resources folder above the test binaries.
		if(Engine.ResourcesPath == null)
			Engine.ResourcesPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(SourceFile()), "..", "..", "Resources"));
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Environment.ProcessId, "prefs.json"));
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.Server.Start());
	}

	static string SourceFile([CallerFilePath] string path = "") { return path; }

	public static void Fresh()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
	}

	// Runs frames until done says so, up to the given game time; each frame takes a millisecond or more, so
	// that the real HTTP answers meanwhile.
	public static bool RunUntil(Func<bool> done, float seconds = 5)
	{
		for(int i = 0; i < seconds * 60 && !done(); i++)
		{
			Thread.Sleep(1);
			Engine.RunFrame();
		}
		return done();
	}

	public static GameObject Active(string name) { return Engine.AllGameObjects.FirstOrDefault(o => o.active && o.name == name); }

	// A player's tap on a form button, and the half second the forms take to answer it.
	public static void Tap(GameObject button)
	{
		Assert.True(Device.Tap(button), button.name);
		Engine.RunSeconds(0.5f);
	}

	public static void Tap(string name) { Tap(Active(name)); }

	// An item's prefab (a pickup, a consumable, a minion's cell) put down at the point, as a room drops it.
	public static GameObject Drop(string item, Vector3 at)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Items/" + item));
		go.transform.position = at;
		go.GetComponent<BasicItem>().Show(true);
		return go;
	}

	// What the game prints to standard output while act runs.
	public static string Logged(Action act)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(TextWriter.Synchronized(log));
		try { act(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	// The game as the host starts it (Program.Main): its scene builders, the first scene, 3 s of frames.
	public static Player Boot()
	{
		Scenes.Register();
		Application.LoadLevel(Scenes.First);
		Engine.RunSeconds(3);
		return GameManager.GetPlayer();
	}

	// Slot 0 (GameData lists the paths in enum order) with the path and stats, 120 cells at tier 1; the player
	// goes to the room below the safe room (row 0 holds no enemies).
	public static Player BootOnSlot(Path path = Path.NoSpecial, int attack = 0, int speed = 0, int defense = 0)
	{
		string[] keys = { G.PATH_INDEX_PP, G.ATTACK_PP, G.SPEED_PP, G.DEFENSE_PP,
			G.CELLS_PP, G.MAX_CELLS, G.TIER_PP, G.TIER_IGNORING_EVO, G.MAX_TIER };
		int[] values = { (int)path, attack, speed, defense, 120, 120, 1, 1, 1 };
		for(int i = 0; i < keys.Length; i++)
			PlayerPrefs.SetInt(keys[i] + 0, values[i]);
		Player player = Boot();
		player.transform.position = Vector3.zero;
		Engine.RunSeconds(1);
		return player;
	}

	public static BaseMission Mission(string name)
	{
		MissionManager m = MissionManager.Instance;
		return m.GetCombatMissionsList.Concat(m.GetItemMinionMissionsList).Concat(m.GetStyleMissionsList).Single(x => x.GetName == name);
	}

	// The global package as the first scene makes it; waits for its data.
	public static void WakeGlobal()
	{
		UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Global/GlobalPackage"));
		Engine.RunFrame();
		Assert.True(RunUntil(() => GlobalManager.IsAlive() && GlobalManager.GetDefaults() != null, 30));
	}
}
