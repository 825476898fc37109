/*
 * A Player entering this trigger force-closes and locks the assigned door, if one is set.
 */
using UnityEngine;

public class DoorLocker : MonoBehaviour
{
	public MuscleDoor myDoor = null;
	
	void OnTriggerEnter(Collider other)
	{
		if((myDoor != null) && (other.GetComponent<Player>() != null))
		{
			myDoor.ForceCloseAndLock();
		}
	}
}
