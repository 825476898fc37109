using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The worm's timed charge and a shield pickup as a player meets them, on a save slot with cells.
[Collection("Engine")]
public class HazardTests
{
	public HazardTests() { Live.Fresh(); }

	// Level 1, episode 1: the clock is 60 + 5 s, the warning 6 + 1 s; a hit costs one tier's width (50).
	[Fact]
	public void TheWormWarnsWithAnArrowThenChargesThroughTheRoomTakingATierOfCells()
	{
		Player player = Live.BootOnSlot();
		Assert.False(Live.RunUntil(() => Live.Active("Form_PopUp(Clone)") != null, 60));
		Assert.True(Live.RunUntil(() => Live.Active("Form_PopUp(Clone)") != null, 6));
		Assert.True(Live.Active("PopUpItem(Clone)").renderer.isVisible);

		Assert.True(Live.RunUntil(() => Live.Active("SMDW(Clone)") != null, 8));
		GameObject worm = Live.Active("SMDW(Clone)");
		Assert.Null(Live.Active("Form_PopUp(Clone)"));
		Assert.Equal(50, Mathf.Abs(worm.transform.position.x - player.transform.position.x), 0);
		Assert.True(Live.RunUntil(() => player.Data.Cells != 120, 2));
		Assert.Equal(70, player.Data.Cells);
		Assert.True(Live.RunUntil(() => !worm, 3));

		// The menu opened during the next charge ends that run; after the menu the clock runs again.
		Assert.True(Live.RunUntil(() => Live.Active("SMDW(Clone)") != null, 50));
		worm = Live.Active("SMDW(Clone)");
		Live.Tap("btn_Menu");
		Assert.False(worm);
		Live.Tap("Btn_Close");
		Assert.True(Live.RunUntil(() => Live.Active("SMDW(Clone)") != null, 45));
		Assert.Single(Engine.AllGameObjects, o => o.name == "SMDW(Clone)");
		Assert.Empty(Engine.Errors);
	}

	// The full shield halves three hits (a Hydrite shot of 3 costs 1), then turns off and the decal goes back.
	[Fact]
	public void AShieldPickedUpHalvesThreeHitsAndShowsItsDecalMeanwhile()
	{
		Player player = Live.BootOnSlot();
		ShieldManager shields = player.MyShieldManager;
		Live.Drop("Shield", player.transform.position);
		Engine.RunSeconds(1);
		Assert.True(shields.fullShield.bActive);
		Assert.Same(shields.projectileDecal, shields.MyPlayerRenderer.material.GetTexture("_Decal"));

		EnemyInfoClass spawner = GlobalManager.GetDefaults().enemies.GetDefaultsByEnemyType(EnemyContainer.EnemyVariety.Hydrite);
		GameManager.FindMe().GetCurrentRoom().InstantiateEnemy(spawner, 1).transform.position = player.transform.position + new Vector3(6, 0, 0);
		List<int> losses = new List<int>();
		for(int cells = player.Data.Cells; losses.Count < 4 && Live.RunUntil(() => player.Data.Cells != cells, 5); cells = player.Data.Cells)
			losses.Add(cells - player.Data.Cells);
		Assert.Equal(new[] { 1, 1, 1, 3 }, losses);
		Assert.False(shields.fullShield.bActive);
		Assert.Null(shields.MyPlayerRenderer.material.GetTexture("_Decal"));
		Assert.Empty(Engine.Errors);
	}

	// A Gaurdian's full shield and an Aura's kamikaze shield go off once the minion is shot dead.
	[Fact]
	public void AMinionsShieldGoesOffWhenItDies()
	{
		Player player = Live.BootOnSlot();
		ShieldManager shields = player.MyShieldManager;
		foreach(string name in new[] { "GaurdianMinion", "AuraMinion" })
		{
			// As Mitosis makes a minion of the chosen prefab.
			Minion minion = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/Minions/" + name))).GetComponentInChildren<Minion>();
			minion.Init(player, true);
			minion.BeginMoving();
			Engine.RunFrame();
			Assert.True(shields.fullShield.bActive || shields.kamikazeShield.bActive, name);
			for(int i = 0; i < 20; i++)
				minion.TakeDamage(3);
			Engine.RunSeconds(0.5f);
			Assert.DoesNotContain(minion, player.MyMinions);
			Assert.False(shields.fullShield.bActive || shields.kamikazeShield.bActive, name);
		}
		Assert.Equal(4, shields.ShieldsTakeDamage(4, true));
		Assert.Empty(Engine.Errors);
	}
}
