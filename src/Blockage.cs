/*
 * Removes a blockage once it hits something tagged "EnemyStop", or a rigidbody tagged "Player" or
 * "Boss". A boss hit also sends "SetVulnerable" to the linked Intestine, which opens the Food
 * damage window.
 */
using UnityEngine;

public class Blockage : MonoBehaviour
{
    public Intestine intestine;

    private void OnCollisionEnter( Collision collision )
    {
        if( collision.transform.tag == "EnemyStop" )
        {
          
             Destroy(gameObject);
        }
        // A collision without a rigidbody stops here, after the EnemyStop check has already run.
        if( !collision.rigidbody )
            return;

        if (collision.rigidbody.tag == "Player")
        {

            Destroy(gameObject);

        }
        else if (collision.rigidbody.tag == "Boss")
        {
            Debug.LogWarning("vulnerable!");
            intestine.SendMessage("SetVulnerable");

            Destroy(gameObject); 

        }
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
