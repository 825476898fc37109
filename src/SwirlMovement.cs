/*
 * Moves this object inward along a spiral toward its parent's origin on a repeating timer, then
 * destroys it.
 */
using UnityEngine;

public class SwirlMovement : MonoBehaviour {

	public float fStartT;
	public float fTimeStep;
	public float fTranslationStep;
	
	private float fDistanceFromOrigin;
	
	void Start ()
	{
		InvokeRepeating("UpdateSwirl",0,fTimeStep);
		fStartT = Mathf.Abs(fStartT);		
	}
	
	void UpdateSwirl()
	{
		fStartT -= fTranslationStep;
		// The position is (-e^t·cos t, -e^t·sin t), so the radius e^t shrinks as t falls; t=0
		// gives (-1,0), and t=-2 gives a radius of about 0.135. Once t is at most 0 and x is
		// within 0.001 of zero, the position is left where it is.
		if(fStartT > 0f || Mathf.Abs(transform.localPosition.x) > 0.001f)
			transform.localPosition = new Vector3(-Mathf.Exp(fStartT)*Mathf.Cos(fStartT),-Mathf.Exp(fStartT)*Mathf.Sin(fStartT),0);
		
		if(fStartT < -2)
		{
			Destroy(gameObject);
		}
	}
}
