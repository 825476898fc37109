using UnityEngine;

/// <summary>
/// A touchable GUI button. Gui sends it OnMouseDown, OnMouseUp and OnMouseExit; it hands each on to
/// the GuiItemContainer of its form, which raises the listener's button events. The look of each
/// state is a child named after the state ("Normal", "Custom").
/// </summary>
public class ObderexUIButton : MonoBehaviour
{
	public enum eState
	{
		Normal,
		Custom
	}

	/// <summary>
	/// The form this button reports to. When unset, the nearest GuiItemContainer above the button
	/// is used.
	/// </summary>
	public GuiItemContainer theForm;

	/// <summary>
	/// Shows the child named after the state and hides the other state children. A button without
	/// a child for the state keeps its current look.
	/// </summary>
	public void SetState(eState theState)
	{
		if (!transform.FindChild(theState.ToString()))
		{
			return;
		}
		foreach (eState eLook in System.Enum.GetValues(typeof(eState)))
		{
			Transform theLook = transform.FindChild(eLook.ToString());
			if (theLook)
			{
				theLook.gameObject.SetActiveRecursively(eLook == theState);
			}
		}
	}

	void OnMouseDown()
	{
		if (GetForm())
		{
			theForm.RecievedDownStateMessage(gameObject);
		}
	}

	void OnMouseUp()
	{
		if (GetForm())
		{
			theForm.RecievedUpStateMessage(gameObject);
		}
	}

	void OnMouseExit()
	{
		if (GetForm())
		{
			theForm.RecievedExitStateMessage(gameObject);
		}
	}

	private GuiItemContainer GetForm()
	{
		Transform theParent = transform;
		while (!theForm && theParent)
		{
			theForm = theParent.GetComponent<GuiItemContainer>();
			theParent = theParent.parent;
		}
		return theForm;
	}
}
