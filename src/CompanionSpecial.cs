/*
 * Maintains a minion companion. Init and every minion death call the player's RegenerateSpecial.
 * RegenerationComplete spawns a random minion and sets its ParentSpecial back to this special,
 * which links later deaths to ChildMinionDied.
 */
using UnityEngine;

public class CompanionSpecial : PlayerSpecial
{
	public override void Init(Player player)
	{
		base.Init(player);
		ChildMinionDied();
	}

	public override void InitMesh()
	{
		InitMesh(MyPlayer.KeeperSpecialPrefab);
	}

	public override float CompanionSharePercent(float basePercent)
	{
		// Ignores basePercent and always returns the path's share multiplier.
		return MyPlayer.Data.MyPath.MinionStatShareMultiplier;
	}

	public override void RegenerationComplete()
	{
		SpawnRandomMinion();
	}

	public void SpawnRandomMinion()
	{
		Minion newMinion = Minion.GenerateRandomMinion(true);
		newMinion.Init(MyPlayer, true);
		newMinion.BeginMoving();
		newMinion.Show(true);
		newMinion.ParentSpecial = this;
	}

	public override void ChildMinionDied()
	{
		MyPlayer.RegenerateSpecial();
	}
}
