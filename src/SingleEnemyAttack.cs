/*
 * Uses the inherited EnemyAttack behavior unchanged, firing one projectile per attack.
 */
using UnityEngine;
using System;

[Serializable]
public class SingleEnemyAttack : EnemyAttack
{
	
}
