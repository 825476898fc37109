/*
 * Strategy objects that move an EnemyMob; Init must run first to bind the enemy and its transform.
 * The base class keeps OldVector, which is shared by Freeze and by TargetObject and
 * PossiblyTargetFormerObject; those two save and restore velocity, drag and target around an
 * attraction. Drifter gives a random fixed velocity, Hunter pushes toward the player on a timer
 * while hunting, and Stationary pins its position.
 */
using System;
using UnityEngine;

[Serializable]
public class DrifterEnemyMover : EnemyMover
{
	public override void Init(object enemy)
	{
		base.Init(enemy);
		Vector2 v = GlobalHelper.GetRandom2DVector();
		MyEnemy.rigidbody.velocity = v * Speed;
	}
	
	public override void Freeze(bool freeze)
	{
		base.Freeze(freeze);
	}
}

[Serializable]
public class HunterEnemyMover : EnemyMover
{
	public float HuntFrequency;
	private bool bIsHunting= false;
	public float HuntDrag = 2.0F;
	
	public override void Init(object enemy)
	{
		base.Init(enemy);
		Target = GameManager.FindMe().MyPlayer.gameObject;
		MyEnemy.rigidbody.drag = HuntDrag;
	}
	
	private void StartHunting()
	{
		bIsHunting = true;
		MyEnemy.rigidbody.drag = HuntDrag;
		MyEnemy.StartCoroutine("MoveOnRepeat", HuntFrequency);
	}
	
	public override void Move()
	{
		// Applies a force of Speed along the unit direction to the target, so the push strength
		// does not depend on distance.
		Vector3 heading = Target.transform.position - myTrans.position;
		
		MyEnemy.rigidbody.AddForce(heading.normalized * Speed);
		MyEnemy.vel = MyEnemy.rigidbody.velocity;
	}
	
	private void StopHunting()
	{
		// Zero drag lets the enemy coast once hunting stops; StartHunting restores HuntDrag.
		MyEnemy.StopCoroutine("MoveOnRepeat");
		MyEnemy.rigidbody.drag = 0.0F;
		bIsHunting = false;
	}
	
	public override void HandleExit()
	{
		StopHunting();
	}
	
	public override void HandleEnter()
	{
		StartHunting();
	}
	
	public override void Freeze(bool freeze)
	{
		// Freezing stops an active hunt, and unfreezing starts hunting whenever it is not already
		// running.
		if(bIsHunting && freeze)
		{
			StopHunting();
		}	
		else if(!bIsHunting && !freeze)
		{
			StartHunting();
		}
		
		base.Freeze(freeze);
	}
}
	
[Serializable]
public class EnemyMover : BasicClone
{
	protected Vector3 OldVector;
	protected EnemyMob MyEnemy;
	protected Transform myTrans;
	[NonSerialized]
	public GameObject Target;
	protected GameObject FormerTarget;
	protected float fFormerDrag;
	public float Speed;
	protected bool IsFrozen;
	
	
	public virtual void Collision(Collision other)
	{
	}
	
	public virtual void Move()
	{
		
	}
	
	public virtual void Init(object enemy)
	{
		IsFrozen = false;
		MyEnemy = (EnemyMob)enemy;
		myTrans = MyEnemy.transform;
	}
	
	public virtual void TargetObject(GameObject go)
	{
		// Saves drag, target and velocity so PossiblyTargetFormerObject can restore them, then
		// lets MyEnemy.Attract pull the enemy toward the new object.
		fFormerDrag = MyEnemy.rigidbody.drag;
		MyEnemy.rigidbody.drag = 0.0F;
		FormerTarget = Target;
		Target = go;
		OldVector = MyEnemy.rigidbody.velocity;
		MyEnemy.Attract();
	}
	
	public virtual void PossiblyTargetFormerObject()
	{
		MyEnemy.rigidbody.drag = fFormerDrag;
		MyEnemy.rigidbody.velocity = OldVector;
		Target = FormerTarget;
		FormerTarget = null;
		if(Target != null)
		{
			MyEnemy.Attract();
		}
	}
	
	public virtual void HandleExit()
	{
	}
	
	public virtual void HandleEnter()
	{
	}
	
	public virtual void Freeze(bool freeze)
	{
		if(freeze)
		{
			OldVector = MyEnemy.rigidbody.velocity;
			// Steps back by one fortieth of a second's travel before stopping; a velocity of
			// (4,0,0) moves it 0.1 units back. A zero saved velocity is not reapplied on unfreeze.
			MyEnemy.transform.position -= MyEnemy.rigidbody.velocity/40.0F;
			MyEnemy.rigidbody.velocity = Vector3.zero;
		}
		else
		{
			if(OldVector != Vector3.zero)
			{
				MyEnemy.rigidbody.velocity = OldVector;	
			}
		}
		
		IsFrozen = freeze;
	}
}

[Serializable]
public class StationaryEnemyMover : EnemyMover
{
	public override void Init(object enemy)
	{
		base.Init(enemy);
		MyEnemy.rigidbody.velocity = Vector3.zero;
		// Position is locked on every axis, and Freeze only records the flag, so it never touches
		// velocity.
		MyEnemy.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
	}
	
	public override void Freeze(bool freeze)
	{
		IsFrozen = freeze;
	}
}
