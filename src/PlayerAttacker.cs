/*
 * Spawns player projectiles: SetProjectile supplies the prefab, and each Attack clones it, places
 * and rotates it along the attack direction, and gives it a velocity plus damage, scale and bounce
 * settings read from the Player found in Start.
 */
using UnityEngine;

public class PlayerAttacker : MonoBehaviour
{
    private Player MyPlayer;
    private GameObject myProjectile;

	// Use this for initialization
	void Start ()
    {
        MyPlayer = GetComponent<Player>();
    }

    public void Attack( Vector3 attackVector )
    {
        // Default shot: spawned ahead of the player, bouncing allowed, no ignored collider, the
        // player's own damage, bounce count zero.
        Attack(attackVector, null, true, null, null, 0);
    }

    public void SetProjectile( GameObject theGO )
    {
        myProjectile = theGO;
    }

    public void Attack(Vector3 attackVector, Vector3? optionalStartPosition, bool canBounce, Collider ignoreCollider, int? overrideDamage, int bounceCount)
    {
        GameObject mProjectile = (GameObject)Instantiate(myProjectile);
        PlayerProjectile mPlayerProjectile = mProjectile.GetComponent<PlayerProjectile>();
        // Without a start position the shot appears 1.5 times the attack vector ahead of the
        // player.
        mProjectile.transform.position = optionalStartPosition != null ? (Vector3)optionalStartPosition : transform.position + attackVector * 1.5f;
        // Angle in degrees measured from the y axis toward x; for example (1,0,0) gives Atan2(1,0)
        // = 90.
        float rotationZ = Mathf.Atan2(attackVector.x, attackVector.y) * 180 / Mathf.PI;
        mProjectile.transform.eulerAngles = new Vector3(0.0f, 180.0f, rotationZ);
        // The player's velocity is added, weighted by how well it lines up with the shot: in full
        // when moving the same way, not at all when perpendicular, and subtracted when moving
        // opposite.
        mPlayerProjectile.SetVelocity(attackVector * MyPlayer.AttackSpeed() + rigidbody.velocity * Vector3.Dot(attackVector.normalized, rigidbody.velocity.normalized));
        mPlayerProjectile.Init(MyPlayer, overrideDamage != null ? (int)overrideDamage : MyPlayer.ActiveAttackDamage(), MyPlayer.AttackScale(), canBounce, ignoreCollider, bounceCount);
    }
}
