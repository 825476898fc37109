/*
 * Tells the parent's TentacleScript to attack when a Player enters this trigger.
 */
using UnityEngine;

public class Sensor : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
    {
		if(other.GetComponent<Player>())
		{
			transform.parent.GetComponent<TentacleScript>().TriggerAttack();
		}
    }
}
