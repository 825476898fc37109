// The start's scene builders: what the engine's two scenes would hold. The first scene holds the Init
// behaviour and the global package; the game scene holds the player and the managers that the code
// finds there. Prefabs that only the scene links (not the code by path) are loaded from Prefabs/Scene.
using UnityEngine;

public static class Scenes
{
	public const string First = "Init";
	public const string Game = "Game";

	public static void Register()
	{
		Engine.RegisterScene(First, BuildFirst);
		Engine.RegisterScene(Game, BuildGame);
		// The project's layer collision matrix: player shots (9) pass range triggers (2), each other, minions (16) and the
		// enemy walls (11), which hold enemies in their rooms but not the player (10).
		Physics.IgnoreLayerCollision(9, 2);
		Physics.IgnoreLayerCollision(9, 9);
		Physics.IgnoreLayerCollision(9, 16);
		Physics.IgnoreLayerCollision(9, 11);
		Physics.IgnoreLayerCollision(10, 11);
		// Enemy shots (14) are solid; they pass each other and the enemies (13) that fire them from inside.
		Physics.IgnoreLayerCollision(14, 14);
		Physics.IgnoreLayerCollision(13, 14);
		// The player's shot is a solid body (15) that meets only enemy shots and room obstacles (17), so that a shot meeting
		// either is a collision (PlayerProjectile.OnCollisionEnter, BasicObstacle.OnCollisionEnter), and a trigger (12) that
		// meets the rest as shots on 9 do.
		for(int layer = 0; layer < 32; layer++)
			if(layer != 14 && layer != 17)
				Physics.IgnoreLayerCollision(15, layer);
		foreach(int layer in new[] { 2, 9, 11, 12, 14, 16, 17 })
			Physics.IgnoreLayerCollision(12, layer);
	}

	static GameObject Prefab(string path)
	{
		return (GameObject)Resources.Load("Prefabs/Scene/" + path);
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	static T Shield<T>(ShieldManager manager, ShieldType type) where T : AvoidDamageShield
	{
		T shield = manager.gameObject.AddComponent<T>();
		shield.theManager = manager;
		shield.eMyType = type;
		return shield;
	}

	static void BuildFirst()
	{
		Object.Instantiate(Resources.Load("Prefabs/Global/GlobalPackage"));
		new GameObject("Init").AddComponent<Init>().SecondSceneName = Game;
	}

	// Player first: the engine runs Start in creation order, and GameManager.Start reads Player.Data.
	static void BuildGame()
	{
		// Where the first room (0, 1) puts it, so the move to the safe room is no move of the player's.
		GameObject go = new GameObject("Player");
		go.tag = "Player";
		go.layer = 10;
		go.transform.position = new Vector3(0, RoomGenerator.HEIGHT, 0);
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.drag = 2;
		body.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		go.AddComponent<SphereCollider>();
		Player player = go.AddComponent<Player>();
		go.AddComponent<PlayerAttacker>();
		go.AddComponent<PlayerDefender>().MyPlayer = player;

		ShieldManager shields = go.AddComponent<ShieldManager>();
		shields.projectileShield = Shield<AvoidDamageShield>(shields, ShieldType.eProjectile);
		shields.collisionShield = Shield<AvoidDamageShield>(shields, ShieldType.eCollision);
		shields.kamikazeShield = Shield<KamikazeShield>(shields, ShieldType.eKamikaze);
		shields.fullShield = go.AddComponent<ReduceDamageShield>();
		shields.fullShield.theManager = shields;
		shields.projectileDecal = (Texture)Resources.Load("Textures/DecalProjectile", typeof(Texture2D));
		shields.collisionDecal = (Texture)Resources.Load("Textures/DecalCollision", typeof(Texture2D));
		shields.bothDecal = (Texture)Resources.Load("Textures/DecalBoth", typeof(Texture2D));
		player.MyShieldManager = shields;

		player.theDimmer = Child(go, "Dimmer", new Vector3(0, 0, -1)).transform;
		MeshRenderer dimmer = player.theDimmer.gameObject.AddComponent<MeshRenderer>();
		dimmer.sharedMaterial = (Material)Resources.Load("Materials/Dimmer", typeof(Material));
		dimmer.enabled = false;
		player.MinionsContainer = Child(go, "Minions", Vector3.zero);
		player.ItemsContainer = Child(go, "ItemsContainer", Vector3.zero);
		GameObject special = Prefab("Special");
		player.NoSpecialPrefab = player.WallSpecialPrefab = player.SneakerSpecialPrefab = player.FighterSpecialPrefab =
			player.StingerSpecialPrefab = player.TankSpecialPrefab = player.BlasterSpecialPrefab = player.SniperSpecialPrefab =
			player.ShockerSpecialPrefab = player.ReflectorSpecialPrefab = player.PiercerSpecialPrefab =
			player.RockerSpecialPrefab = player.SeerSpecialPrefab = player.KeeperSpecialPrefab = special;

		// The game camera follows the player as its child.
		GameObject cam = Child(go, "PerspectiveCam", new Vector3(0, 0, -25));
		cam.AddComponent<Camera>();
		cam.AddComponent<TileBG>();
		cam.AddComponent<CameraShake>();

		SMDWController smdw = new GameObject("SMDWController").AddComponent<SMDWController>();
		smdw.MyPlayer = player;
		smdw.SMDWPrefab = Prefab("SMDW");
		smdw.LeftSide = smdw.RightSide = (Material)Resources.Load("Materials/Arrow", typeof(Material));
		player.MySMDW = smdw;

		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.MyPlayer = player;
		manager.MainContainer = new GameObject("MainContainer");
		manager.theGameObjectsToKill = new GameObject[0];
		manager.ObstacleList = new System.Collections.Generic.List<GameObject> { Prefab("Obstacle") };
		manager.MyEndSequenceManager = manager.gameObject.AddComponent<EndSequenceManager>();
		manager.MyEndSequenceManager.MyManager = manager;

		new GameObject("Sound").AddComponent<Sound>();
		new GameObject("TapJoyPlugInManager").AddComponent<TapJoyPlugInManager>();
		new GameObject("GameInput").AddComponent<GameInput>();
		new GameObject("DebugConsole").AddComponent<DebugConsole>();
	}
}
