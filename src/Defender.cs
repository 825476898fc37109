using UnityEngine;

/// <summary>
/// Abstract base whose subclasses each decide how CallDamage handles a damage report.
/// </summary>
public abstract class Defender : MonoBehaviour {

    public abstract void CallDamage(int damage);
}
