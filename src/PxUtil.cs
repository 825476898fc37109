using UnityEngine;

/// <summary>
/// Small helpers for hierarchies.
/// </summary>
public class PxUtil
{
	/// <summary>
	/// Sets enabled on every T on theParent and its children.
	/// </summary>
	public static void RecursiveSetChildComponentsTo<T>(Transform theParent, bool bEnabled) where T : Component
	{
		foreach (T theComponent in theParent.GetComponentsInChildren<T>())
		{
			if (theComponent is Renderer)
				(theComponent as Renderer).enabled = bEnabled;
			else if (theComponent is Collider)
				(theComponent as Collider).enabled = bEnabled;
			else if (theComponent is Behaviour)
				(theComponent as Behaviour).enabled = bEnabled;
		}
	}

	/// <summary>
	/// The camera that shows theStart: the nearest one on it or above it, as for Gui; the ortho
	/// camera otherwise.
	/// </summary>
	public static Camera FindCamera(Transform theStart)
	{
		for (Transform theParent = theStart; theParent; theParent = theParent.parent)
		{
			if (theParent.camera)
			{
				return theParent.camera;
			}
		}
		return GlobalManager.GetOrthoCamera();
	}
}
