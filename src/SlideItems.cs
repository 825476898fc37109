using UnityEngine;

/// <summary>
/// Settings for a UISlideContainer: where the list goes, the row prefab, the form that hears the
/// rows, how many rows, which way they run and the gap between them.
/// </summary>
public class SlideItems
{
	public enum eSlideDirection
	{
		Horizontal,
		Vertical
	}

	public Transform theSlideBar;
	public ObderexUIListButton thePrefabButton;
	public GuiItemContainer theForm;
	public int nNumElements;
	public eSlideDirection eDirection;
	/// <summary>
	/// Gap between one row and the next, added to the row's own size.
	/// </summary>
	public float fDistance;
}
