/*
 * Forwards button down, up and exit messages from GUI objects to the shared GuiListener. When the
 * object carries an ObderexUIListButton, its AccessIndexInList is passed along; otherwise the
 * index is -1, so listeners can tell list buttons from plain objects.
 */
using UnityEngine;

/// <summary>
/// Gui item container.
/// </summary>
public class GuiItemContainer : MonoBehaviour 
{
	public Transform[] theGuiItems;
	
	/// <summary>
	/// Virtual, so a derived container can route presses differently.
	/// </summary>
	public virtual void RecievedDownStateMessage(GameObject theObject)
	{
		if(theObject.GetComponent<ObderexUIListButton>())
		{
			GuiListener.Instance.ButtonDown(theObject, theObject.GetComponent<ObderexUIListButton>().AccessIndexInList);
		}
		else
		{
			GuiListener.Instance.ButtonDown(theObject, -1);	
		}
	}
	
	public virtual void RecievedUpStateMessage(GameObject theObject)
	{
		if(theObject.GetComponent<ObderexUIListButton>())
		{
			GuiListener.Instance.ButtonUp(theObject, theObject.GetComponent<ObderexUIListButton>().AccessIndexInList);
		}
		else
		{
			GuiListener.Instance.ButtonUp(theObject, -1);	
		}
	}
	
	public virtual void RecievedExitStateMessage(GameObject theObject)
	{
		if(theObject.GetComponent<ObderexUIListButton>())
		{
			GuiListener.Instance.ButtonExit(theObject,theObject.GetComponent<ObderexUIListButton>().AccessIndexInList);
		}
		else
		{
			GuiListener.Instance.ButtonExit(theObject, -1);
		}
	}
}
