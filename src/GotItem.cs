/*
 * Once theAnimation stops, recolours the item bar and destroys this object's parent.
 */
using UnityEngine;

public class GotItem : MonoBehaviour 
{
	public Animation theAnimation;
	
	
	private void Update()
	{
		if(!theAnimation.isPlaying)
		{
			GuiListener.Instance.ChangeColorOnItemBar();
			Destroy(transform.parent.gameObject);
		}
	}
}
