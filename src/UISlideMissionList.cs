using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mission list. Row i shows theMissions[i] as the main menu shows a mission: name, status, the
/// Done mark and the description.
/// </summary>
public class UISlideMissionList : UISlideContainer {
	public UISlideMissionList( List<BaseMission> theMissions, SlideItems theSlideItems ) : base( theSlideItems )
	{
		for (int i = 0; i < theSlideItems.nNumElements; ++i)
		{
			// Rows without a txt_Title child are left untouched.
			if (theSlideButtons[i].FindChild( "txt_Title" ))
			{
				theSlideButtons[i].FindChild( "txt_Title" ).GetComponent<TextMesh>().text = theMissions[i].GetName + ":";
				theSlideButtons[i].FindChild( "txt_Status" ).GetComponent<TextMesh>().text = theMissions[i].ReturnStatus();
				theSlideButtons[i].FindChild( "txt_Description" ).GetComponent<TextMesh>().text = HelperResize.TruncateAndInsertNewLine( theMissions[i].GetDescription, 300, 30 );
				theSlideButtons[i].FindChild( "Done" ).gameObject.active = theMissions[i].GrabStatus;
			}
		}
		TouchColliderResize();
	}
}
