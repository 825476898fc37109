/*
 * A lingering damage area. It sets its projectile lifetime to cloudDuration, then at most once a
 * second hurts every Defender within 2 units on the layers of its mask.
 */
using UnityEngine;
using System.Collections;

public class ToxicCloud : MonoBehaviour 
{
	public int cloudDuration;
	public int nDamagePerSecond;
	public Transform pCloud;
	public float shrinkTime;
	public float shrinkStep;
	public float shrinkWait;
	
	private float fNextDamage;

	private Defender temp;

	LayerMask theLayerMask = 66560;
	void Start()
	{
		GetComponent<EnemyProjectile>().GiveMeLife(cloudDuration);
		// Integer division: a boss damage of 10 gives 3 per tick.
		nDamagePerSecond = GameManager.GetBossDamage() / 3;
	}

	void FixedUpdate()
	{
		// The tick is timed in real seconds, so its one-second spacing does not follow the time scale.
		if(fNextDamage < Time.realtimeSinceStartup)
		{
			// A sphere of radius 2 around the cloud, limited to the fixed layer mask.
			Collider[] cols = Physics.OverlapSphere(transform.position, 2, theLayerMask);
			if(cols.Length > 0)
			{
				// The next tick is scheduled only when something was found, so a target that
				// enters later is hit at once.
				fNextDamage = Time.realtimeSinceStartup + 1.0f;

				foreach(var item in cols)
				{
					temp = item.GetComponent<Defender>();
					if (temp)
					{
						temp.CallDamage(nDamagePerSecond);
					}
				}
			}
		}
	}

	IEnumerator ShrinkObject(float nWhenToShrink)
	{
		yield return new WaitForSeconds(nWhenToShrink);
		if(pCloud)
		{
			ParticleEmitter pEmitter = pCloud.GetComponent<ParticleEmitter>();
			float fMaxSize = pEmitter.maxSize;
			float fMinSize = pEmitter.minSize;

			while(fMaxSize != 0)
			{
				pEmitter.maxSize = fMaxSize > 0 ? fMaxSize - shrinkStep : 0;
				fMaxSize = pEmitter.maxSize;

				pEmitter.minSize = fMinSize > 0 ? fMinSize - shrinkStep : 0;
				fMinSize = pEmitter.minSize;

				yield return new WaitForSeconds(shrinkWait);
			}
		}
	}
}
