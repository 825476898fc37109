using System.Linq;
using UnityEngine;
using Xunit;

// The gameplay jobs as a player meets them: the game booted through the host's scenes, played with touches and
// taps on the forms, and the game's own calls that a player's action sets off.
[Collection("Engine")]
public class GameplayTests
{
	public GameplayTests() { Live.Fresh(); }

	// An enemy of the room's own spawner, a few units right of the player.
	static EnemyMob Enemy(Player player, EnemyContainer.EnemyVariety variety, float right)
	{
		EnemyInfoClass spawner = GlobalManager.GetDefaults().enemies.GetDefaultsByEnemyType(variety);
		EnemyMob enemy = GameManager.FindMe().GetCurrentRoom().InstantiateEnemy(spawner, 1);
		enemy.transform.position = player.transform.position + new Vector3(right, 0, 0);
		return enemy;
	}

	// A finger held on the left half pushes the player right for the given time.
	static void WalkRight(float seconds)
	{
		Device.Touch(0, TouchPhase.Began, new Vector2(200, 300));
		Engine.RunFrame();
		Device.Touch(0, TouchPhase.Moved, new Vector2(330, 300));
		Engine.RunSeconds(seconds);
		Device.Touch(0, TouchPhase.Ended, new Vector2(330, 300));
		Engine.RunFrame();
	}

	[Fact]
	public void TheRightStickShootsAnEnemyDeadAndItsCellsComeToThePlayer()
	{
		Player player = Live.Boot();
		EnemyMob enemy = Enemy(player, EnemyContainer.EnemyVariety.Amoeba, 10);
		Device.Touch(1, TouchPhase.Began, new Vector2(720, 320));
		for(int i = 0; i < 12 && enemy; i++)
		{
			Vector3 aim = (enemy.transform.position - player.transform.position).normalized;
			Device.Touch(1, TouchPhase.Moved, new Vector2(720 + 80 * aim.x, 320 + 80 * aim.y));
			Engine.RunSeconds(0.5f);
		}
		Device.Touch(1, TouchPhase.Ended, new Vector2(720, 320));
		Engine.RunSeconds(2);
		Assert.False(enemy);
		Assert.True(player.Data.Cells > 0);
		Assert.Empty(Engine.Errors);
	}

	// A room's obstacle (every third column) stands four player shots; the fifth breaks it: its debris is blown away and
	// gone after 5 s, its collider is off, and the wall mission counts it.
	[Fact]
	public void TheFifthPlayerShotBreaksARoomsObstacle()
	{
		PlayerPrefs.SetInt(PlayerGameData.CELLS_PP + 0, 1000);
		Player player = Live.Boot();
		player.transform.position = new Vector3(RoomGenerator.WIDTH, RoomGenerator.HEIGHT, 0);
		Engine.RunSeconds(1);
		BasicObstacle obstacle = (BasicObstacle)Object.FindObjectOfType(typeof(BasicObstacle));
		Rigidbody[] debris = obstacle.childBodies;
		Vector3 at = obstacle.transform.position;
		for(int i = 0; i < 5; i++)
		{
			Assert.True(obstacle.collider.enabled);
			player.Attack(Vector3.right, at - new Vector3(2.6f, 0, 0), false, null);
			Engine.RunSeconds(0.2f);
		}
		Assert.False(obstacle.collider.enabled);
		Engine.RunSeconds(1);
		Assert.All(debris, d => Assert.True((d.transform.position - at).magnitude > 5));
		Engine.RunSeconds(4);
		Assert.All(debris, d => Assert.False(d));
		Assert.Equal(1, ((CountMission)Live.Mission("Bring Down That Wall")).GrabCurrentCount);
		Assert.Empty(Engine.Errors);
	}

	// The player catches up a drifting Amoeba: the contact of two moving bodies reaches the game's defenders.
	[Fact]
	public void RammingADriftingEnemyHurtsIt()
	{
		Player player = Live.Boot();
		// The first move opens the safe room form, which clears the room.
		WalkRight(1.5f);
		EnemyMob enemy = Enemy(player, EnemyContainer.EnemyVariety.Amoeba, 3);
		Engine.RunFrame();
		float health = enemy.fHealth;
		enemy.rigidbody.velocity = new Vector3(1, 0, 0);
		player.rigidbody.velocity = new Vector3(8, 0, 0);
		Engine.RunSeconds(1);
		Assert.True(!enemy || enemy.fHealth < health);
		Assert.Empty(Engine.Errors);
	}

	// A tap while the move stick is held is a second finger's: the held finger goes on moving the player.
	[Fact]
	public void ATapWhileTheStickIsHeldLeavesTheStickWorking()
	{
		Player player = Live.Boot();
		Device.Touch(0, TouchPhase.Began, new Vector2(200, 300));
		Engine.RunFrame();
		Device.Touch(0, TouchPhase.Moved, new Vector2(330, 300));
		Engine.RunSeconds(1);
		Live.Tap("Btn_StoreSafe");
		Device.Touch(0, TouchPhase.Moved, new Vector2(340, 300));
		Engine.RunFrame();
		// Held through the menu, the finger steers again once the HUD is back.
		Live.Tap("Btn_Close");
		player.transform.position = Vector3.zero;
		Engine.RunSeconds(1);
		Live.Tap("btn_Menu");
		Live.Tap("Btn_Close");
		float x = player.transform.position.x;
		Device.Touch(0, TouchPhase.Moved, new Vector2(350, 300));
		Engine.RunSeconds(0.5f);
		Assert.True(player.transform.position.x > x + 1);
		Assert.Empty(Engine.Errors);
	}

	// The first evolve of a new player asks for a path; Wall is one of the three free ones.
	[Fact]
	public void CellsToTheNextTierShowEvolveAndThePathAndAttackChoicesAreApplied()
	{
		Player player = Live.Boot();
		// Into the room below the safe room (row 0 holds no enemies): the game leaves the safe form for the HUD.
		player.transform.position = Vector3.zero;
		Engine.RunSeconds(1);
		Assert.NotNull(Live.Active("Form_HUD(Clone)"));
		Assert.Null(Live.Active("btn_Evolve"));

		player.AwardCells(Player.GetCellsThresholdForTier(1));
		Engine.RunFrame();
		Live.Tap("btn_Evolve");
		Live.Tap("Btn_Wall");
		Live.Tap("Btn_Yes");
		Assert.NotNull(Live.Active("Form_Evolve(Clone)"));
		Live.Tap("Btn_ItemLeftUse");
		Assert.Equal(PlayerProgressionPath.PlayerProgressionPathType.Wall, player.Data.MyPath.PathType);
		Assert.IsType<ShieldSpecial>(player.Special);
		Assert.Equal(new[] { 1, 1, 0 }, new[] { player.Data.Tier, player.Data.Attack, player.Data.EvolutionTiersQueue.Count });
		Assert.NotNull(Live.Active("Form_HUD(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	// Evolve closed unspent, the point lost to a hit; the evolve button the HUD shows again leads back to a running HUD.
	[Fact]
	public void EvolveOpenedWithNoPointsLeftGoesBackToTheHudUnpaused()
	{
		Player player = Live.BootOnSlot(PlayerProgressionPath.PlayerProgressionPathType.Wall);
		player.AwardCells(Player.GetCellsThresholdForTier(2) - player.Data.Cells);
		Engine.RunFrame();
		Live.Tap("btn_Evolve");
		Live.Tap("Btn_Close");
		player.TakeDamage(5, false);
		Engine.RunSeconds(1);
		Live.Tap("btn_Menu");
		Live.Tap("Btn_Close");
		Live.Tap("btn_Evolve");
		Assert.Empty(player.Data.EvolutionTiersQueue);
		Assert.NotNull(Live.Active("Form_HUD(Clone)"));
		Assert.False(FormHudInput.bPaused);
		Assert.Empty(Engine.Errors);
	}

	// A popup that closed itself at its time leaves alone an arrow popup shown later, when the help's popup time ends.
	[Fact]
	public void APopUpClosedAtItsTimeLeavesALaterArrowPopUpOpen()
	{
		Player player = Live.BootOnSlot();
		GuiListener.Instance.OpenGenericPopUpWindowMessage("You got 1 evo point!", GuiFormPopUp.eFormBG.Small, null);
		Engine.RunSeconds(8);
		Assert.Null(Live.Active("Form_PopUp(Clone)"));
		GuiListener.Instance.OpenGenericPopUpWindowMessage(string.Empty, GuiFormPopUp.eFormBG.None, null);
		Live.Drop("AutoEvo", player.transform.position);
		Engine.RunSeconds(6);
		Assert.NotNull(Live.Active("Form_PopUp(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	// Used from the items bar: its tab, then the AutoEvo button.
	[Fact]
	public void AConsumableWalkedOverGoesToTheInventoryAndUsingItEvolvesToTheNextTier()
	{
		Player player = Live.Boot();
		Live.Drop("AutoEvo", player.transform.position + new Vector3(3, 0, 0));
		WalkRight(1);
		Engine.RunSeconds(0.5f);
		Assert.Equal(new[] { "AutoEvo" }, player.Data.ConsumableList.Select(c => c.Type.ToString()));

		// The items bar comes with the HUD, in the room below the safe room; the level rooms hold objects named Items too.
		// Used at the room's centre, where the item's prefab is made, it is not picked up again.
		player.transform.position = Vector3.zero;
		Engine.RunSeconds(1);
		Live.Tap(Live.Active("Form_Items(Clone)").transform.FindChild("Items").gameObject);
		Live.Tap("Btn_AutoEvo");
		Assert.Empty(player.Data.ConsumableList);
		Assert.Equal(Player.GetCellsThresholdForTier(1), player.Data.Cells);
		Assert.Equal(1, player.Data.TierIgnoringEvo);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ARedCellPickedUpGivesAMinionThatKillsAnEnemyOnItsOwn()
	{
		Player player = Live.Boot();
		Live.Drop("RedCell", player.transform.position);
		Engine.RunSeconds(1);
		Minion minion = Assert.Single(player.MyMinions);
		Assert.IsType<PlainMinion>(minion);

		EnemyMob enemy = Enemy(player, EnemyContainer.EnemyVariety.Amoeba, 5);
		Engine.RunSeconds(6);
		Assert.False(enemy);
		Assert.True(player.Data.Cells > 0);
		Assert.Empty(Engine.Errors);
	}

	// A Hydrite with no Animation, spawned mid-room as a Carrier spawns one, hunts the player, fires at it and stops
	// when the player is out of its range.
	[Fact]
	public void AnEnemyWithNoAnimationHuntsAttacksAndLetsGo()
	{
		Player player = Live.BootOnSlot();
		EnemyMob enemy = Enemy(player, EnemyContainer.EnemyVariety.Hydrite, 8);
		enemy.MyAnimation = null;
		enemy.bShouldHandleRoomEnterOnSpawn = true;
		Vector3 at = enemy.transform.position;
		Assert.True(Live.RunUntil(() => player.Data.Cells < 120, 5));
		Assert.True((enemy.transform.position - at).magnitude > 1);
		player.transform.position += new Vector3(-40, 0, 0);
		Engine.RunSeconds(1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void APlayerWithNoCellsShotDeadIsBroughtBackToTheSafeRoom()
	{
		Player player = Live.Boot();
		Vector3 safe = player.transform.position;
		WalkRight(2.5f);
		Assert.True(player.transform.position.x > safe.x + 10);
		Enemy(player, EnemyContainer.EnemyVariety.Hydrite, 6);
		for(int i = 0; i < 300 && !player.IsFrozen; i++)
			Engine.RunFrame();
		Assert.True(player.IsFrozen);

		Engine.RunSeconds(2);
		Assert.False(player.IsFrozen);
		Assert.Equal(safe.x, player.transform.position.x, 1);
		Assert.NotNull(Live.Active("Form_Safe(Clone)"));

		// A death with an award's save still pending: the next award is saved too.
		player.AwardCells(5);
		player.Die();
		Engine.RunSeconds(4);
		player.AwardCells(7);
		Engine.RunSeconds(4);
		Assert.Equal(player.Data.Cells, PlayerPrefs.GetInt(PlayerGameData.CELLS_PP + 0));
		Assert.Empty(Engine.Errors);
	}

	// A finger that went down on a frame GameInput had no player for is let go of when it moves and lifts.
	[Fact]
	public void AFingerDownBeforeGameInputFindsThePlayerMovesAndLiftsWithoutFault()
	{
		Live.Boot();
		((GameInput)Object.FindObjectOfType(typeof(GameInput))).Listener = null;
		Device.Touch(0, TouchPhase.Began, new Vector2(200, 300));
		Engine.RunFrame();
		Device.Touch(0, TouchPhase.Moved, new Vector2(330, 300));
		Engine.RunFrame();
		Device.Touch(0, TouchPhase.Ended, new Vector2(330, 300));
		Engine.RunFrame();
		Assert.Empty(Engine.Errors);
	}
}
