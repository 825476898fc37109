using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A list of buttons made from one prefab and laid out in a row or a column under a controller on
/// the slide bar. The controller's box collider is the touch area: a finger that goes down on the
/// list drags the rows along the list's axis. Row i is the button with index i in the list.
/// </summary>
public class UISlideContainer
{
	public enum Directions
	{
		HORIZONTAL,
		VERTICAL
	}

	protected List<Transform> theSlideButtons = new List<Transform>();
	protected Directions theDirection;
	protected BoxCollider theBoxCollider;

	private List<ObderexUIListButton> theListButtons = new List<ObderexUIListButton>();
	private Transform theController;
	private Camera theCamera;
	/// <summary>
	/// Distance from one row to the next: the size of a row along the axis plus the gap.
	/// </summary>
	private float fStep;

	public UISlideContainer( SlideItems theSlideItems )
	{
		theDirection = (SlideItems.eSlideDirection.Vertical == theSlideItems.eDirection) ? Directions.VERTICAL : Directions.HORIZONTAL;

		theController = new GameObject( "SlideController" ).transform;
		theController.parent = theSlideItems.theSlideBar;
		theController.localPosition = Vector3.zero;
		theController.localScale = Vector3.one;

		// A row's size comes from the prefab's own collider; it also is the first size of the
		// touch area.
		Transform thePrefab = theSlideItems.thePrefabButton.transform;
		Vector3 vRowSize = Vector3.Scale( theSlideItems.thePrefabButton.GetComponent<BoxCollider>().size, thePrefab.localScale );
		fStep = (Directions.VERTICAL == theDirection ? vRowSize.y : vRowSize.x) + theSlideItems.fDistance;

		theBoxCollider = theController.gameObject.AddComponent<BoxCollider>();
		theBoxCollider.size = vRowSize;
		// Sits behind the rows, so a touch on a row reaches the row's collider first.
		theBoxCollider.center = new Vector3( 0, 0, vRowSize.z );

		// Vertical lists run downwards, horizontal lists to the right.
		for (int i = 0; i < theSlideItems.nNumElements; ++i)
		{
			GameObject theRow = (GameObject)Object.Instantiate( thePrefab.gameObject );
			theRow.transform.parent = theController;
			theRow.transform.localScale = thePrefab.localScale;
			theRow.transform.localPosition = (Directions.VERTICAL == theDirection) ? new Vector3( 0, -i * fStep, 0 ) : new Vector3( i * fStep, 0, 0 );

			ObderexUIListButton theButton = theRow.GetComponent<ObderexUIListButton>();
			theButton.AccessIndexInList = i;
			theButton.theForm = theSlideItems.theForm;
			theSlideButtons.Add( theRow.transform );
			theListButtons.Add( theButton );
		}

		theCamera = PxUtil.FindCamera( theController );
		theController.gameObject.AddComponent<GuiCoroutine>().StartCoroutine( IESlide() );
	}

	public Transform GetController
	{
		get { return theController; }
	}

	public List<ObderexUIListButton> GetSlideItems
	{
		get { return theListButtons; }
	}

	/// <summary>
	/// Destroys the controller with every row on it.
	/// </summary>
	public void ClearScrollList()
	{
		if (theController)
		{
			Object.Destroy( theController.gameObject );
		}
		theSlideButtons.Clear();
		theListButtons.Clear();
	}

	/// <summary>
	/// Stretches the touch area over every row along the axis.
	/// </summary>
	protected void TouchColliderResize()
	{
		float fLength = Mathf.Max( 1, theSlideButtons.Count ) * fStep;
		float fMiddle = Mathf.Max( 0, theSlideButtons.Count - 1 ) * fStep * 0.5f;
		if (Directions.VERTICAL == theDirection)
		{
			theBoxCollider.size = new Vector3( theBoxCollider.size.x, fLength, theBoxCollider.size.z );
			theBoxCollider.center = new Vector3( 0, -fMiddle, theBoxCollider.center.z );
		}
		else
		{
			theBoxCollider.size = new Vector3( fLength, theBoxCollider.size.y, theBoxCollider.size.z );
			theBoxCollider.center = new Vector3( fMiddle, 0, theBoxCollider.center.z );
		}
	}

	protected static void Destroy( Object theObject )
	{
		Object.Destroy( theObject );
	}

	/// <summary>
	/// Runs on the controller for as long as it lives. The first finger that goes down on the list
	/// or one of its rows drags it, from the first row at the list's start to the last row there.
	/// </summary>
	private IEnumerator IESlide()
	{
		int nFinger = -1;
		Vector2 vLast = Vector2.zero;
		while (true)
		{
			for (int i = 0; i < Input.touchCount; ++i)
			{
				Touch thisTouch = Input.GetTouch( i );
				if (TouchPhase.Began == thisTouch.phase && -1 == nFinger && IsOnList( thisTouch.position ))
				{
					nFinger = thisTouch.fingerId;
					vLast = thisTouch.position;
				}
				else if (thisTouch.fingerId == nFinger && TouchPhase.Moved == thisTouch.phase)
				{
					Slide( vLast, thisTouch.position );
					vLast = thisTouch.position;
				}
				else if (thisTouch.fingerId == nFinger && (TouchPhase.Ended == thisTouch.phase || TouchPhase.Canceled == thisTouch.phase))
				{
					nFinger = -1;
				}
			}
			yield return null;
		}
	}

	private bool IsOnList( Vector2 vScreen )
	{
		RaycastHit hit;
		if (!Physics.Raycast( theCamera.ScreenPointToRay( vScreen ), out hit, 100 ))
		{
			return false;
		}
		Transform theHit = hit.collider.transform;
		return theHit == theController || theHit.parent == theController;
	}

	/// <summary>
	/// Moves the rows by the finger's move along the axis, in the plane of the list.
	/// </summary>
	private void Slide( Vector2 vFrom, Vector2 vTo )
	{
		float fDepth = theCamera.WorldToScreenPoint( theController.position ).z;
		Vector3 vMove = theCamera.ScreenToWorldPoint( new Vector3( vTo.x, vTo.y, fDepth ) ) - theCamera.ScreenToWorldPoint( new Vector3( vFrom.x, vFrom.y, fDepth ) );
		Vector3 vPosition = theController.position;
		if (Directions.VERTICAL == theDirection)
			vPosition.y += vMove.y;
		else
			vPosition.x += vMove.x;
		theController.position = vPosition;

		float fEnd = Mathf.Max( 0, theSlideButtons.Count - 1 ) * fStep;
		Vector3 vLocal = theController.localPosition;
		if (Directions.VERTICAL == theDirection)
			vLocal.y = Mathf.Clamp( vLocal.y, 0, fEnd );
		else
			vLocal.x = Mathf.Clamp( vLocal.x, -fEnd, 0 );
		theController.localPosition = vLocal;
	}
}
