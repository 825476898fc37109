/*
 * Breakable obstacle that loses one health for each collision with an object tagged
 * PlayerProjectile. At zero health it flings its child rigidbodies away from the hit point, plays
 * a break sound, disables its collider and reports the broken barrier to the mission manager.
 */
using UnityEngine;

public class BasicObstacle : MonoBehaviour
{
    private const float fExplosionForce = 400f;
    private const float fBloodStreamForce = 600f;

    public bool bInvulnerable;
    public Rigidbody[] childBodies;
    
    private bool bDead;
    /// <summary>
    /// Five player projectile hits break it, since each hit removes exactly one point.
    /// </summary>
    private float fHealth = 5f;

    void OnCollisionEnter(Collision col)
    {
        if (bInvulnerable)
            return;

        if (!col.gameObject.CompareTag("PlayerProjectile"))
            return;

        fHealth--;
        Sound.PlayRandomCategorySound(Sound.eSoundID.eObsHit1);

        // bDead is set in Die, so repeat hits after health reaches zero don't call Die again.
        if (fHealth <= 0f && !bDead)
            Die(col.contacts[0].point);
    }

    public void Die()
    {
        Die(transform.position);
    }

    public void Die(Vector3 hitPos)
    {
        // With no child bodies this returns before setting bDead, so each later hit calls Die
        // again.
        if (childBodies.Length == 0)
            return;
        bDead = true;
        foreach (Rigidbody body in childBodies)
        {
            // Pushes pieces away from the side that was hit: a hit left of centre gives +600 on x.
            body.AddForce(new Vector3(hitPos.x < transform.position.x ? fBloodStreamForce : -fBloodStreamForce, 0, 0));
            body.AddExplosionForce(fExplosionForce, hitPos, 10f);
            Destroy(body.gameObject, 5f);
        }

        Sound.PlaySound(Sound.eSoundID.eObsBreak1, 0.4f);
        collider.enabled = false;
        // This removes only this component after five seconds; the child bodies are destroyed
        // separately above.
        Destroy(this, 5f);
        MissionManager.Instance.DestroyedBarrier();
    }
}
