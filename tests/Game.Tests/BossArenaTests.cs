using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The boss arenas as the row 6 hole builds them: walked into, fought and won. The Spleen and the Heart are
// first fought partway and the player dies, comes back in and wins the retry.
[Collection("Engine")]
public class BossArenaTests : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	GameManager gm;
	Player player;

	public BossArenaTests()
	{
		Live.Fresh();
		Console.SetOut(TextWriter.Synchronized(log));
	}

	public void Dispose() { Console.SetOut(console); }

	// Boots as the host does, sets up the save slot and goes down the hole to arena `boss`.
	BossManager Down(int boss, Action<PlayerGameData> slot)
	{
		Live.Boot();
		gm = GameManager.FindMe();
		player = gm.MyPlayer;
		slot(player.Data);
		gm.boss = boss;
		player.StartCoroutine(player.DisappearIntoHole());
		Engine.RunSeconds(6);
		return gm.GetCurrentBoss();
	}

	// Down to arena `boss`, and in.
	BossManager Enter(int boss, Action<PlayerGameData> slot, Action<BossManager> walkIn)
	{
		BossManager arena = Down(boss, slot);
		walkIn(arena);
		Assert.True(arena.inDoor.bIsLocked);
		Assert.NotNull(GameObject.Find("Form_Boss(Clone)"));
		return arena;
	}

	// A hit as a player shot deals it, inside a frame.
	void Hit(Enemy e) { Engine.Post(() => e.TakeDamage(100000, false, player.Special)); }

	// The player dies of a hit (once out of a recovery), respawns, and the arena stands open again, with no boss bar.
	void Die(BossManager arena)
	{
		player.IsInvincible = false;
		for(int i = 0; i < 600 && !player.IsFrozen; i++)
		{
			player.TakeDamage(1000000, false);
			Engine.RunFrame();
		}
		Engine.RunSeconds(6);
		Assert.False(arena.inDoor.bIsLocked);
		Assert.False(arena.myBoss.bIsDead);
		Assert.Null(GameObject.Find("Form_Boss(Clone)"));
	}

	void Won(BossManager arena, string boss, int next)
	{
		Engine.RunSeconds(1);
		Assert.True(arena.myBoss.bIsDead);
		Assert.Single(Regex.Matches(log.ToString(), "DefeatedBoss:" + boss));
		Assert.False(arena.outDoor.bIsLocked);
		Assert.Equal(arena.outDoor.topFore.position, arena.outDoor.topDoor.position);
		Assert.Null(BossManager.instance);
		Assert.Equal(next, gm.boss);
		Assert.Empty(Engine.Errors);
	}

	// With the fight on, a walk out of the arena ends at its walls or doors, short of `outside`.
	void HeldIn(Vector3 outside)
	{
		Vector3 at = player.transform.position;
		Walk(player, outside);
		Assert.True((player.transform.position - outside).magnitude > 5);
		player.transform.position = at;
	}

	static void Walk(Player p, Vector3 to)
	{
		for(int i = 0; i < 900 && (p.transform.position - to).magnitude > 1.5f; i++)
		{
			Vector3 d = (to - p.transform.position).normalized;
			p.HandleInput(0, d.x, d.y);
			Engine.RunFrame();
		}
	}

	[Fact]
	public void ShotMinionsKillTheKidney()
	{
		BossManager arena = Enter(1, d => d.Cells = 1000, a => { player.transform.position = new Vector3(-5, -19, 0); Engine.RunSeconds(0.5f); });
		HeldIn(new Vector3(-5, -5, 0));
		KidneyManager manager = (KidneyManager)arena;
		// Ten minions the player lets go by; one that touches the boss unshot does it no harm.
		for(int i = 0; i < 10; i++)
			manager.SpawnMinion();
		Engine.RunFrame();
		SuicideMinion[] missed = manager.GetComponentsInChildren<SuicideMinion>();
		missed[0].transform.position = manager.myBoss.transform.position;
		Engine.RunSeconds(0.5f);
		Assert.True(missed[0]);
		Assert.Equal(10, manager.myBoss.fHealth);
		foreach(SuicideMinion minion in missed)
			UnityEngine.Object.Destroy(minion.transform.parent.gameObject);
		for(int i = 0; i < 20 && !manager.myBoss.bIsDead; i++)
		{
			manager.SpawnMinion();
			Engine.RunFrame();
			foreach(SuicideMinion minion in manager.GetComponentsInChildren<SuicideMinion>())
				for(int shot = 0; shot < 5 && minion && minion.fHealth > 0; shot++)
				{
					player.Attack((minion.transform.position - player.transform.position).normalized);
					Engine.RunSeconds(0.3f);
				}
			Engine.RunSeconds(2);
		}
		Won(arena, "Kidney", 2);
		Assert.False(manager.StartBoss());
		Assert.False(manager.myBoss.collider.enabled);
		// Beaten with no death and no item used.
		Assert.True(Live.Mission("Relief").GrabStatus && Live.Mission("Deathless").GrabStatus && Live.Mission("Purist").GrabStatus);
	}

	[Fact]
	public void TheSpleenDiesAfterItsTentaclesAndTwoPhasesAlsoAfterADeathMidFight()
	{
		Action<BossManager> walkUp = a =>
		{
			player.transform.position = new Vector3(0, -75, 0);
			for(int i = 0; i < 120; i++) { player.rigidbody.velocity = new Vector3(0, 8, 0); Engine.RunFrame(); }
		};
		BossManager arena = Enter(2, d => d.TierIgnoringEvo = d.MaxTier = 5, walkUp);
		Spleeeeeeeen spleen = (Spleeeeeeeen)arena.myBoss;
		player.IsInvincible = true;
		HeldIn(new Vector3(-40, -59, 0));
		TentacleScript[] tentacles = spleen.GetComponentsInChildren<TentacleScript>();
		Action<Enemy> hit = e => { Hit(e); Engine.RunSeconds(1); };
		foreach(TentacleScript t in tentacles.Take(4))
			hit(t);
		Engine.RunSeconds(3);
		Assert.Equal(2, tentacles.Count(t => t.fHealth > 0));
		Die(arena);
		// The broken tentacles grow back.
		Assert.All(tentacles, t => Assert.True(t.gameObject.active && t.collider.enabled && t.fHealth > 0));

		walkUp(arena);
		Assert.True(arena.inDoor.bIsLocked);
		player.IsInvincible = true;
		// The body takes no hits until the six tentacles break.
		hit(spleen);
		Assert.False(spleen.bIsDead);
		foreach(TentacleScript t in tentacles)
			hit(t);
		Engine.RunSeconds(1);
		for(int i = 0; i < 4; i++)
			hit(spleen);
		Engine.RunSeconds(2);
		Won(arena, "Spleeeeeeeen", 3);
		Assert.True(Live.Mission("What's a Spleen For Anyway").GrabStatus);
		Assert.False(Live.Mission("Deathless").GrabStatus);
	}

	[Fact]
	public void ShotsAtTheSwarmKillTheStomach()
	{
		BossManager arena = Enter(4, d => d.Cells = d.MaxCells = 100000, a => { Walk(player, new Vector3(-25, -17, 0)); Walk(player, new Vector3(-8, -8, 0)); });
		Assert.Contains(Engine.AllGameObjects, o => o.active && o.GetComponent<TextMesh>() != null && o.GetComponent<TextMesh>().text.StartsWith("Eko Swarm Leader: This"));
		for(int f = 0; f < 60 * 150 && !arena.myBoss.bIsDead; f++)
		{
			foreach(NeverDieBullet guy in Engine.AllGameObjects.Select(o => o.GetComponent<NeverDieBullet>()).Where(b => b != null && b.collider.enabled).ToList())
			{
				Vector3 d = (guy.transform.position - player.transform.position).normalized;
				player.Attack(d, guy.transform.position - d, false, null);
			}
			Engine.RunFrame();
		}
		Won(arena, "Stomach", 5);
	}

	// Ten globules popped room by room, also after a death mid-fight; then the ending: the name entered, the high
	// score on the server, the save wiped and the game restarted.
	[Fact]
	public void TheHeartDiesAlsoAfterADeathMidFightAndTheEndingUploadsTheNameAndRestarts()
	{
		Action<BossManager> walkIn = a => { player.transform.position = ((HeartManager)a).holeParents[0].position; Engine.RunSeconds(1); };
		BossManager arena = Enter(6, d =>
		{
			// The first move, the HUD of a player out of the safe room, the save slot at the heart.
			Device.Touch(0, TouchPhase.Began, new Vector2(200, 300));
			Engine.RunFrame();
			Device.Touch(0, TouchPhase.Ended, new Vector2(330, 300));
			player.transform.position += new Vector3(RoomGenerator.WIDTH, 0, 0);
			Engine.RunSeconds(3);
			d.Cells = 300;
			d.TierIgnoringEvo = 3;
			d.SaveMe();
			player.IsInvincible = true;
			gm.Episode = 5;
		}, walkIn);
		HeldIn(new Vector3(-25, -10, 0));
		HeartManager manager = (HeartManager)arena;
		Heart heart = (Heart)arena.myBoss;
		// The menu stops the worm's animation and Close plays it again.
		Live.Tap("btn_Menu");
		Assert.False(heart.SwimAnimation.isPlaying);
		Live.Tap("Btn_Close");
		Assert.True(heart.SwimAnimation.isPlaying);
		// A swim shot whose centre is off the play plane pushes the player along the plane only.
		GameObject shot = (GameObject)UnityEngine.Object.Instantiate(heart.swimShoot);
		shot.transform.position = player.transform.position + new Vector3(0.8f, 0, 0.3f);
		shot.transform.parent = gm.GetCurrentRoom().EnemiesContainer.transform;
		shot.GetComponent<EnemyMob>().Init();
		shot.rigidbody.velocity = new Vector3(-12, 0, 0);
		Engine.RunFrame();
		Assert.Equal(0, player.transform.position.z);
		HeartHead head = heart.theHead.GetComponent<HeartHead>();
		Action<int> fight = popped =>
		{
			player.IsInvincible = true;
			for(int i = 0; i < 60 * 300 && !heart.bIsDead && heart.pimpleList.Count(t => t.renderer.sharedMaterial == heart.DamagedPimple) < popped; i++)
			{
				// When a door opens the player goes on into the next room, whose locker shuts it behind them.
				player.transform.position = manager.GetCurrentRoomTransform().position;
				Transform globule = heart.pimpleList.FirstOrDefault(t => t.renderer.sharedMaterial == heart.invertVulnerablePimple);
				if(globule != null)
					Hit(globule.GetComponent<Globule>());
				else if(head.bIsVulerable && heart.transform.position.x > -150)
					Hit(head);
				Engine.RunFrame();
			}
		};
		// Killed mid-swim in the second room.
		fight(4);
		Assert.Same(manager.holeParents[1], manager.GetCurrentRoomTransform());
		Die(arena);
		Assert.All(heart.pimpleList, t => Assert.True(t.renderer.enabled && t.renderer.sharedMaterial != heart.DamagedPimple));
		walkIn(arena);
		Assert.True(arena.inDoor.bIsLocked);
		fight(10);
		Won(arena, "Heart", 7);

		Engine.RunSeconds(25);
		Device.Type("Heart Tester");
		Assert.True(Live.RunUntil(() => GameServer.Server.GetScores(HighScoreManager.LIST_IDS[0]).Any(s => s.username == "Heart Tester"), 30));
		Assert.True(Live.RunUntil(() => GameManager.FindMe() != null && GameManager.FindMe() != gm, 30));
		Assert.Equal(0, GameManager.FindMe().MyPlayer.Data.Cells);
		Assert.Empty(Engine.Errors);
	}

	// Stage 3, the Intestine: blockages come in pairs and are pushed across, and the player with them; a shot at the food
	// counts only once a blockage has reached the boss. The food's death opens the exit, the rooms come back and the next
	// hole builds the Stomach.
	[Fact]
	public void TheIntestineFoodTakesShotsOnlyAfterABlockageReachesTheBossAndItsDeathLeadsOnToTheStomach()
	{
		BossManager arena = Down(3, d => { d.Cells = 1000; gm.Episode = 3; });
		Walk(player, new Vector3(13, -20, 0));
		Food food = arena.myBoss.GetComponentInChildren<Food>();
		// A player shot that starts just short of the food.
		Action shoot = () =>
		{
			Vector3 d = (food.transform.position - player.transform.position).normalized;
			player.Attack(d, food.transform.position - d * 2.5f, false, null);
			Engine.RunSeconds(0.2f);
		};
		Engine.RunSeconds(1);
		GameObject[] pair = Engine.AllGameObjects.Where(o => o.GetComponent<Blockage>() != null).ToArray();
		Assert.Equal(2, pair.Length);
		Vector3 at = pair[0].transform.position, playerAt = player.transform.position;
		shoot();
		Assert.Equal(100, food.fHealth);
		Engine.RunSeconds(1);
		Assert.True(pair[0].transform.position.x > at.x + 5 && player.transform.position.x > playerAt.x + 1);
		Assert.True(Live.RunUntil(() => log.ToString().Contains("vulnerable!"), 10));
		shoot();
		Assert.True(food.fHealth < 100);
		for(int i = 0; i < 100 && !arena.myBoss.bIsDead; i++)
		{
			Live.RunUntil(() => food.intestine.GetIsVulnerable(), 10);
			shoot();
		}
		Engine.RunSeconds(1);
		Assert.True(arena.myBoss.bIsDead);
		Assert.False(arena.outDoor.bIsLocked);
		Assert.Equal(4, gm.boss);
		Assert.True(gm.GetCurrentRoom().RoomContainer.active);
		int distance = player.Data.nDistanceTraveled;
		Walk(player, new Vector3(30, -20, 0));
		Walk(player, new Vector3(30, 5, 0));
		Assert.Equal(distance + 1, player.Data.nDistanceTraveled);
		player.StartCoroutine(player.DisappearIntoHole());
		Engine.RunSeconds(6);
		Assert.IsType<StomachMan>(gm.GetCurrentBoss());
		Assert.Empty(Engine.Errors);
	}
}
