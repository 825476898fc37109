using UnityEngine;

/// <summary>
/// Follows up to two fingers for the HUD on this object. Each finger gets a slot and a transform
/// kept under the finger, in the plane of this object; the HUD hears SwipeCreate(slot) when a
/// finger goes down and TouchUp(slot) when it lifts.
/// </summary>
public class HudTouch : MonoBehaviour
{
	public const int MAX_TOUCHES = 2;

	public Camera TouchCamera;

	/// <summary>
	/// fingerId held by each slot, or -1 when the slot is free.
	/// </summary>
	int[] mFingerIds = new int[] { -1, -1 };
	Transform[] mTouchTransforms = new Transform[MAX_TOUCHES];

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch thisTouch = Input.GetTouch(i);
			int nSlot = System.Array.IndexOf(mFingerIds, thisTouch.fingerId);
			switch (thisTouch.phase)
			{
			case TouchPhase.Began:
				// A third finger finds no free slot and is ignored.
				if (nSlot == -1)
				{
					nSlot = System.Array.IndexOf(mFingerIds, -1);
				}
				if (nSlot != -1)
				{
					mFingerIds[nSlot] = thisTouch.fingerId;
					PlaceTouch(nSlot, thisTouch.position);
					SendMessage("SwipeCreate", nSlot);
				}
				break;
			case TouchPhase.Moved:
				if (nSlot != -1)
				{
					PlaceTouch(nSlot, thisTouch.position);
				}
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				if (nSlot != -1)
				{
					mFingerIds[nSlot] = -1;
					SendMessage("TouchUp", nSlot);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Fingers that lift while the HUD is off are never seen, so a slot whose finger is no longer
	/// down is freed when the HUD comes back; a finger held through goes on in its slot.
	/// </summary>
	void OnEnable()
	{
		for (int nSlot = 0; nSlot < MAX_TOUCHES; nSlot++)
		{
			bool bDown = false;
			for (int i = 0; i < Input.touchCount; i++)
			{
				bDown |= Input.GetTouch(i).fingerId == mFingerIds[nSlot];
			}
			if (!bDown)
			{
				mFingerIds[nSlot] = -1;
			}
		}
	}

	/// <summary>
	/// The transform under the finger in the slot, or null when no finger holds it.
	/// </summary>
	public Transform GetTouchTransform(int nSlot)
	{
		if (nSlot < 0 || nSlot >= MAX_TOUCHES || mFingerIds[nSlot] == -1)
		{
			return null;
		}
		return mTouchTransforms[nSlot];
	}

	void PlaceTouch(int nSlot, Vector2 vScreen)
	{
		if (!mTouchTransforms[nSlot])
		{
			mTouchTransforms[nSlot] = new GameObject("Touch" + nSlot).transform;
			mTouchTransforms[nSlot].parent = transform;
		}
		float fDepth = TouchCamera.WorldToScreenPoint(transform.position).z;
		mTouchTransforms[nSlot].position = TouchCamera.ScreenToWorldPoint(new Vector3(vScreen.x, vScreen.y, fDepth));
	}
}
