/*
 * Base for timed projectiles. Start sets a lifetime unless one was already given, runs Init, and
 * starts DestroyMe, which waits until that time has passed.
 */
using UnityEngine;
using System.Collections;

public class Projectile : MonoBehaviour
{
	public int nBaseDamage;
	protected float fTargetDestroyTime = 0.0F;
	public bool bCanBounce = false;
	
	void Start()
	{
		if(fTargetDestroyTime == 0.0F)
		{
			SetDestroyTime();
		}
		Init ();
		StartCoroutine(DestroyMe());
	}
	
	public virtual void SetDestroyTime()
	{
		fTargetDestroyTime = Time.time + 5.0F;
	}
	
	public virtual void Init() {}
	public virtual void Init(int baseDamage)
	{
		nBaseDamage = baseDamage;	
	}
	
	public virtual void Init(int baseDamage, float projectileScale)
	{
		nBaseDamage = baseDamage;
		transform.localScale = new Vector3(projectileScale, projectileScale, projectileScale);
	}
	
	public IEnumerator DestroyMe()
	{
		// Loops because GiveMeLife can push the destroy time later while it is waiting.
		while(fTargetDestroyTime > Time.time)
		{
			yield return new WaitForSeconds(fTargetDestroyTime - Time.time);
		}
		GameObject.Destroy(gameObject);
	}
	
	public void GiveMeLife(float newLife = 4.0F)
	{
		fTargetDestroyTime = Time.time + newLife;
	}
	
	public virtual void Die()
	{
		StopAllCoroutines();
		// The collider is disabled so no further hits register during the short delay before
		// destruction.
		collider.enabled = false;
		GameObject.Destroy(gameObject, 0.01F);
	}
		
}
