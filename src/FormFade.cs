/*
 * On Start, registers itself as the Gui fade form, hides FadePic and shifts its render queue.
 */
using UnityEngine;

public class FormFade : MonoBehaviour 
{
	public Transform FadePic;
	
	#region Startup
	void Start () 
	{
		Gui.Forms[(int)Gui.eForm.Fade] = transform;
		
		Gui.SetVisible(FadePic, false);
		
		Gui.ShiftRenderQueue(this.transform, 5, true);
		
		
	}
	#endregion

}
