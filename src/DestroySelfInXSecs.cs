/*
 * Destroys its own GameObject TimeToDestroySelf seconds after Start, using a coroutine that waits
 * and then calls Destroy.
 */
using UnityEngine;
using System.Collections;

public class DestroySelfInXSecs : MonoBehaviour
{
	public float TimeToDestroySelf;
	
	void Start()
	{
		StartCoroutine( "DestroySelfInXSeconds", TimeToDestroySelf );		
	}	
	
	IEnumerator DestroySelfInXSeconds( float fTime )
	{
		//yield
		yield return new WaitForSeconds( fTime );
		
		//destroy
		GameObject.Destroy( this.gameObject );
	}
}
