/*
 * Passes device touches on to button objects as mouse messages, and provides static helpers for
 * visibility, fading and render order. In Update, a Began touch is raycast from the parent's
 * camera; if it hits an ObderexUIButton or ObderexUIListButton, OnMouseDown is sent, the object is
 * stored for that finger and it is added to theGOCheckArray. Moving off the object sends
 * OnMouseExit once, and ending or cancelling sends OnMouseUp and clears the finger's entry. Fade
 * keeps a callback in FadeEvent, which FadeCallback later invokes.
 */
using UnityEngine;
using System.Collections;

public class Gui : MonoBehaviour
{
	public delegate void EmptyEvent();
	public delegate void StringEvent(string inString);
	public enum eForm
	{
		Fade = 0,
		MoveSwipe,
		Menu,
		CoverFlow,
		Viewer,
		PicNav,
		MAX
	}
	
    public static bool bInputFrozen = false;
    public static Transform FocusControl = null;
	
	/// <summary>
	/// Indexed by the touch's fingerId, which stays with its finger while others lift, so fingers 0
	/// to 11 are tracked.
	/// </summary>
	GameObject[] mTouchGOs = new GameObject[12];
	/// <summary>
	/// For each finger, this is true while the finger is still over its stored object; it is
	/// cleared once OnMouseExit has been sent, so the exit is not sent again.
	/// </summary>
	bool[] bTouchOverGOs = new bool[12];
	public static Transform[] Forms = new Transform[(int)eForm.MAX];
	public static EmptyEvent FadeEvent = null;
    public static ArrayList theGOCheckArray = new ArrayList();
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	public void Update ()
	{
		int nTouchCount = Input.touchCount;
		for(int i=0 ; i<nTouchCount ; i++)
		{
			Touch thisTouch = Input.GetTouch(i);
			switch(thisTouch.phase)
			{
			case TouchPhase.Began:
				
				
				// Needs this object's parent to have a camera; hits farther than 100 units are
				// ignored.
				Ray ray = transform.parent.camera.ScreenPointToRay(thisTouch.position);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit, 100))
				{
                    if(hit.collider.gameObject.GetComponent<ObderexUIButton>() ||
                        hit.collider.gameObject.GetComponent<ObderexUIListButton>())
					{
                        Debug.Log(hit.collider.gameObject.name);
						hit.collider.gameObject.SendMessage("OnMouseDown");
						mTouchGOs[thisTouch.fingerId] = hit.collider.gameObject;
                        theGOCheckArray.Add(mTouchGOs[thisTouch.fingerId]);
						bTouchOverGOs[thisTouch.fingerId] = true;
					}
				}
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				// The bool test treats a destroyed button as absent, so no message is sent to it.
				if(mTouchGOs[thisTouch.fingerId])
				{
					mTouchGOs[thisTouch.fingerId].SendMessage("OnMouseUp");
                    theGOCheckArray.Remove(mTouchGOs[thisTouch.fingerId]);
					mTouchGOs[thisTouch.fingerId] = null;
					bTouchOverGOs[thisTouch.fingerId] = false;
				}
				break;
			case TouchPhase.Moved:
				if(mTouchGOs[thisTouch.fingerId] && bTouchOverGOs[thisTouch.fingerId])
				{
					Ray _ray = transform.parent.camera.ScreenPointToRay(thisTouch.position);
					RaycastHit _hit;
					// Fires when the ray hits nothing or hits another object; the finger's object
					// stays stored, so lifting the finger still sends OnMouseUp.
					if(!Physics.Raycast(_ray, out _hit, 100) || (_hit.collider.gameObject != mTouchGOs[thisTouch.fingerId]))
					{
						mTouchGOs[thisTouch.fingerId].SendMessage("OnMouseExit");
						bTouchOverGOs[thisTouch.fingerId] = false;
					}
				}
				break;
			}
		}
	}
	
	public static void SetVisible(Transform inTransform, bool inVisible)
	{
		if(null == inTransform)
		{
			Debug.LogError("NULL TRANS - Sam Look At Me!!");
			return;
		}
		
		// Children are set before their parent, and the recursion covers the whole hierarchy below
		// inTransform.
		for(int i=0 ; i<inTransform.childCount ; ++i)
		{
			SetVisible(inTransform.GetChild(i), inVisible);
		}
		
		inTransform.gameObject.active = inVisible;
	}
	
	public static bool GetVisible(Transform inTransform)
	{
		if(inTransform)
		{
			return inTransform.gameObject.active;
		}
		
		return false;
	}
		
	public static void Fade(EmptyEvent inEvent)
	{
		Transform FadePic = null;
		if(Forms[(int)eForm.Fade] != null)
		{
			FormFade fade = Forms[(int)eForm.Fade].GetComponent<FormFade>();
			FadePic = fade.FadePic;
		}
		if(FadePic)
		{
			// inEvent is stored only when a fade picture exists; otherwise it is neither kept nor
			// called.
			FadeEvent = inEvent;
			// Deactivating first means each call enables the picture again, even when it was
			// already active.
			FadePic.gameObject.active = false;
			FadePic.gameObject.active = true;
		}
	}
	
	public static void FadeCallback()
	{
		if(FadeEvent != null)
		{
			FadeEvent();
		}
	}
	
	public static void ShiftRenderQueue(Transform inTransform, int inShift, bool inShiftChildren)
	{
		if(inTransform.renderer)
		{
			// The shift is added to the current value, so repeated calls add up; for example, 3000
			// shifted by 10 twice gives 3020.
			inTransform.renderer.material.renderQueue += inShift;
		}
		if(inShiftChildren)
		{
			for(int i=0 ; i<inTransform.childCount ; ++i)
			{
				ShiftRenderQueue(inTransform.GetChild(i), inShift, inShiftChildren);
			}
		}
	}
}
