/*
 * Fires shots in bursts. After each shot it asks the owning enemy to call Attack again once
 * BurstAttackDelay has passed, and it stops when NumberOfAttacksInBurst shots have gone out.
 */
using System;

[Serializable]
public class BurstEnemyAttack : EnemyAttack
{
	#region Variables
	public int NumberOfAttacksInBurst;
	public float BurstAttackDelay;
	
	private int nAttackCount = 0;
	private bool bIsBursting = false;
	#endregion
	
	#region Methods
	public override void Attack(UnityEngine.Vector3 attackVector)
	{
		// With a burst size of 3, the first three calls fire shots 1, 2 and 3. The fourth call
		// fires nothing, resets the burst and does not reschedule.
		if (bIsBursting && nAttackCount >= NumberOfAttacksInBurst)
		{
			nAttackCount = 0;
			bIsBursting = false;
			return;
		}
		
		bIsBursting = true;
		++nAttackCount;
		
		// The depth offset grows with each shot in the burst: 0.001, then 0.002, then 0.003.
		base.Attack(attackVector, nAttackCount * 0.001f);
		
		MyEnemy.StartCoroutine(MyEnemy.AttackAfterDelay(BurstAttackDelay));
	}
	#endregion
}
