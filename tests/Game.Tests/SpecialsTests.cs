using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Path = PlayerProgressionPath.PlayerProgressionPathType;
using V = EnemyContainer.EnemyVariety;

// The class specials in play: the save slot names path and stats; real shots (Player.Attack as the right stick
// fires) hit the room's own enemies.
[Collection("Engine")]
public class SpecialsTests
{
	public SpecialsTests() { Live.Fresh(); }

	// Blockers stand still: 48 health at level 10, 108 at 25.
	static EnemyMob Enemy(float x, float y, int level, V variety = V.Blocker)
	{
		EnemyInfoClass spawner = GlobalManager.GetDefaults().enemies.GetDefaultsByEnemyType(variety);
		EnemyMob enemy = GameManager.FindMe().GetCurrentRoom().InstantiateEnemy(spawner, level);
		enemy.transform.position = new Vector3(x, y, 0);
		Engine.RunFrame();
		return enemy;
	}

	static List<PlayerProjectile> Shots() { return Object.FindObjectsOfType(typeof(PlayerProjectile)).Cast<PlayerProjectile>().ToList(); }

	// Runs the frames; adds new shots to the list, gives the frames they came at.
	static List<int> Fired(int frames, List<PlayerProjectile> shots)
	{
		List<int> at = new List<int>();
		for(int i = 0; i < frames; i++, Engine.RunFrame())
			foreach(PlayerProjectile s in Shots().Except(shots).ToList())
			{
				shots.Add(s);
				at.Add(i);
			}
		return at;
	}

	static void Stick()
	{
		Device.Touch(1, TouchPhase.Began, new Vector2(720, 320));
		Device.Touch(1, TouchPhase.Moved, new Vector2(800, 320));
	}

	// Hits within 1 s of the last double: d, 2d, 4d, 8d (d is 7 or 8 at Attack 0).
	[Fact]
	public void StingerHitsInARowDouble()
	{
		Live.BootOnSlot(Path.Stinger, 0);
		EnemyMob enemy = Enemy(6, 0, 25);
		List<int> hits = new List<int>();
		Stick();
		for(float health = enemy.fHealth; enemy && Live.RunUntil(() => enemy.fHealth != health, 1); health = enemy.fHealth)
			hits.Add((int)(health - enemy.fHealth));
		Assert.Equal(4, hits.Count);
		for(int n = 0; n < 4; n++)
			Assert.InRange(hits[n] >> n, 7, 8);
		Assert.Empty(Engine.Errors);
	}

	// Shots scale by 1.5 + Attack/10.
	[Fact]
	public void TankShotsAreBigger()
	{
		Live.BootOnSlot(Path.Tank, 5).Attack(Vector3.right);
		Assert.Equal(Vector3.one * 2, Shots().Single().transform.localScale);
		Assert.Empty(Engine.Errors);
	}

	// An enemy shot does not stop a Tank shot: the Hydrite's shot it meets on the way dies, the Tank shot hits the Hydrite.
	[Fact]
	public void TankShotFliesOnThroughAnEnemyShot()
	{
		Player player = Live.BootOnSlot(Path.Tank, 5);
		EnemyMob enemy = Enemy(9, 0, 10, V.Hydrite);
		Assert.True(Live.RunUntil(() => Object.FindObjectOfType(typeof(EnemyProjectile)), 5));
		Object enemyShot = Object.FindObjectOfType(typeof(EnemyProjectile));
		float health = enemy.fHealth;
		player.Attack(Vector3.right);
		Assert.True(Live.RunUntil(() => enemy.fHealth < health, 1));
		Assert.False(enemyShot);
		Assert.Empty(Engine.Errors);
	}

	// The one bounce: the first hit does ×(2·Attack + 1) and the shot flies on, to die on the next enemy.
	[Fact]
	public void PiercerShotPassesOneEnemy()
	{
		Player player = Live.BootOnSlot(Path.Piercer, 2);
		EnemyMob first = Enemy(6, 0, 25), second = Enemy(9, 0, 25);
		player.Attack(Vector3.right);
		PlayerProjectile shot = Shots().Single();
		int damage = shot.nBaseDamage;
		Assert.True(Live.RunUntil(() => first.fHealth < 108, 1));
		Assert.Equal(108 - 5 * damage, first.fHealth);
		Assert.True(shot.collider.enabled);
		Assert.True(Live.RunUntil(() => second.fHealth < 108, 1));
		Assert.False(shot.collider.enabled);
		Assert.Empty(Engine.Errors);
	}

	// A hit chains 3 shots, each at 0.75 of the last, the first up into the other enemy in reach.
	[Fact]
	public void ShockerHitChainsTowardTheNextEnemy()
	{
		Player player = Live.BootOnSlot(Path.Shocker, 5);
		Enemy(6, 0, 10);
		EnemyMob next = Enemy(8, 3, 10);
		player.Attack(Vector3.right);
		List<PlayerProjectile> shots = new List<PlayerProjectile>();
		Assert.Equal(4, Fired(60, shots).Count);
		for(int i = 1; i < 4; i++)
			Assert.Equal((int)(shots[i - 1].nBaseDamage * 0.75f), shots[i].nBaseDamage);
		Assert.True(shots[1].startVel.y > 5);
		Assert.True(next.fHealth < 48);
		Assert.Empty(Engine.Errors);
	}

	// A hit fans 4 shots over 360°.
	[Fact]
	public void FighterHitFansFourShotsOut()
	{
		Player player = Live.BootOnSlot(Path.Fighter, 5);
		EnemyMob enemy = Enemy(6, 0, 10);
		player.Attack(Vector3.right);
		Engine.RunSeconds(0.4f);
		Assert.True(enemy.fHealth < 48);
		List<PlayerProjectile> fan = Shots();
		Assert.Equal(4, fan.Count);
		for(int i = 0; i < 4; i++)
			Assert.Contains(fan, s => Vector3.Dot(s.rigidbody.velocity.normalized, Quaternion.Euler(0, 0, 90 * i) * Vector3.right) > 0.99f);
		Assert.Empty(Engine.Errors);
	}

	// The explosion (radius 3·(1 + Attack/5)) gives the shot's damage to the enemies near the one hit.
	[Fact]
	public void BlasterHitDamagesTheEnemiesNear()
	{
		Player player = Live.BootOnSlot(Path.Blaster, 5);
		EnemyMob hit = Enemy(6, 0, 10), near = Enemy(8, 2, 10), far = Enemy(6, 9, 10);
		player.Attack(Vector3.right);
		Assert.True(Live.RunUntil(() => hit.fHealth < 48, 1));
		Assert.Equal(hit.fHealth, near.fHealth);
		Assert.Equal(48, far.fHealth);
		Assert.Empty(Engine.Errors);
	}

	// Damage squared at a chance of 0.05 + 0.01·Attack: 0.3 at Attack 25, whose shots do 86·(0.9..1.1).
	[Fact]
	public void SniperShotsSometimesSquareTheDamage()
	{
		Player player = Live.BootOnSlot(Path.Sniper, 25);
		EnemyMob enemy = Enemy(6, 0, 25);
		List<int> damages = new List<int>();
		for(int i = 0; i < 20; i++, Engine.RunSeconds(0.5f))
		{
			player.Attack(Vector3.right);
			damages.Add(Shots().OrderBy(s => s.transform.position.x).First().nBaseDamage);
		}
		Assert.Contains(damages, d => d > 95);
		Assert.All(damages, d => Assert.True(d < 95 || d > 6655 && d < 8137));
		Assert.False(enemy);
		Assert.Empty(Engine.Errors);
	}

	// Enemy cells ×(1 + Attack/10): at level 4, (5..10)·4/2 rather than (5..10)/2.
	[Fact]
	public void SeerEnemiesDropFourTimesTheCells()
	{
		Player player = Live.BootOnSlot(Path.Seer, 30);
		EnemyMob enemy = Enemy(6, 0, 4);
		int drop = enemy.NumberOfCellsToDrop, cells = player.Data.Cells;
		Assert.InRange(drop, 10, 20);
		player.Attack(Vector3.right);
		Engine.RunSeconds(3);
		Assert.False(enemy);
		Assert.True(player.Data.Cells - cells >= drop);
		Assert.Empty(Engine.Errors);
	}

	// The cooldown shrinks by (Attack/4 + Speed/2)/20: 20% gives a shot every 20 frames, not 24.
	[Fact]
	public void SneakerFiresTheStickFaster()
	{
		Live.BootOnSlot(Path.Sneaker, 8, 4);
		Stick();
		List<int> frames = Fired(120, new List<PlayerProjectile>());
		Assert.Equal(6, frames.Count);
		Assert.All(frames.Skip(1).Zip(frames, (b, a) => b - a), d => Assert.Equal(20, d));
		Assert.Empty(Engine.Errors);
	}

	// Enemy shots get a doubling chance to turn into a player shot of ActiveAttackDamage·(Def+Atk)/4.
	[Fact]
	public void ReflectorTurnsAnEnemyShotIntoAPlayerShot()
	{
		Live.BootOnSlot(Path.Reflector, 5, 0, 3);
		Enemy(6, 0, 10, V.Hydrite);
		Assert.True(Live.RunUntil(() => Shots().Count > 0, 15));
		PlayerProjectile shot = Shots().Single();
		Assert.Null(shot.GetComponent<EnemyProjectile>());
		Assert.Equal(9, shot.gameObject.layer);
		Assert.InRange(shot.nBaseDamage, 20, 26);
		Assert.Empty(Engine.Errors);
	}

	// The companion comes 10 s after the special starts and again 10 s after it dies.
	[Fact]
	public void KeeperCompanionComesBackAfterItDies()
	{
		Player player = Live.BootOnSlot(Path.Keeper, 0);
		Assert.True(Live.RunUntil(() => player.MyMinions.Count == 1, 10));
		Minion companion = player.MyMinions[0];
		Assert.Same(player.Special, companion.ParentSpecial);
		companion.Die();
		Engine.RunSeconds(9);
		Assert.Empty(player.MyMinions);
		Assert.True(Live.RunUntil(() => player.MyMinions.Count == 1, 2));
		Assert.Empty(Engine.Errors);
	}
}
