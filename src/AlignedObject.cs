using UnityEngine;

/// <summary>
/// Places this object on the screen by guides: LEFT, CENTER or RIGHT across, TOP, MIDDLE or BOTTOM
/// up, each moved by a fraction of the screen (0.05 is 5% of the width or height). NONE leaves that
/// axis where it is. The camera is the nearest one above relativeTo; its depth is kept.
/// </summary>
public class AlignedObject : MonoBehaviour
{
	public Transform relativeTo;
	public HORIZONTAL_GUIDE horizontalGuide;
	public VERTICAL_GUIDE verticalGuide;
	public float horizontalPercentOffset;
	public float verticalPercentOffset;

	public void Align()
	{
		Camera theCamera = PxUtil.FindCamera(relativeTo);
		Vector3 vScreen = theCamera.WorldToScreenPoint(transform.position);
		switch (horizontalGuide)
		{
		case HORIZONTAL_GUIDE.LEFT: vScreen.x = Screen.width * horizontalPercentOffset; break;
		case HORIZONTAL_GUIDE.CENTER: vScreen.x = Screen.width * (0.5f + horizontalPercentOffset); break;
		case HORIZONTAL_GUIDE.RIGHT: vScreen.x = Screen.width * (1f + horizontalPercentOffset); break;
		}
		switch (verticalGuide)
		{
		case VERTICAL_GUIDE.TOP: vScreen.y = Screen.height * (1f + verticalPercentOffset); break;
		case VERTICAL_GUIDE.MIDDLE: vScreen.y = Screen.height * (0.5f + verticalPercentOffset); break;
		case VERTICAL_GUIDE.BOTTOM: vScreen.y = Screen.height * verticalPercentOffset; break;
		}
		transform.position = theCamera.ScreenToWorldPoint(vScreen);
	}
}
