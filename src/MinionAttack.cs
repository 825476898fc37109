/*
 * Serializable minion attack: Attack spawns NumberOfProjectilesPerAttack projectiles through the
 * owning minion, fans them out by AttackSpreadDegrees and pushes each with the minion's
 * AttackSpeed. Init must set the owner before the first Attack call.
 */
using UnityEngine;

[System.Serializable]
public class MinionAttack : BaseAttack {
    
    private Minion MyMinion;
    public float AttackSpreadDegrees;
    public int NumberOfProjectilesPerAttack;

    public virtual void Init(Minion minion)
    {
        MyMinion = minion;
    }
    public virtual void Attack(Vector3 attackVector)
    {

        for (int attackCount = 0; attackCount < NumberOfProjectilesPerAttack; attackCount++)
        {
            Projectile theProjectile = MyMinion.CloneProjectile();
            // Angles start at -spread/2 and go up in steps of spread: with 3 projectiles and 20
            // degrees, the angles are -10, 10 and 30.
            Vector3 SpreadVector = Quaternion.Euler(0, 0, attackCount * AttackSpreadDegrees - AttackSpreadDegrees/2.0f) * attackVector;
            SpreadVector = new Vector3(SpreadVector.x, SpreadVector.y, 0);
            // Normalising first makes the force independent of how far away the aimed point was.
            SpreadVector = SpreadVector.normalized * MyMinion.AttackSpeed();
            theProjectile.rigidbody.AddForce(SpreadVector);
            //Script to orient projectile
            OrientProjectile(theProjectile,SpreadVector);
        }
        Sound.PlaySound(Sound.eSoundID.eMinionAttack0, 0.3f);
    }
}
