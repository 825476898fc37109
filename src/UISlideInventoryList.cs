/*
 * Writes each slide row's title and description text from the inventory entry at the same index,
 * then calls TouchColliderResize once all rows are filled.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inventory list. Row i shows the name and description of theInventory[i].
/// </summary>
public class UISlideInventoryList : UISlideContainer {
	public UISlideInventoryList( List<ConsumableDefaults> theInventory, SlideItems theSlideItems ) : base( theSlideItems )
	{
		for (int i = 0; i < theSlideItems.nNumElements; ++i)
		{
			// Rows without a txt_Title child are skipped. theInventory needs at least nNumElements
			// entries, or the indexing below throws.
			if (theSlideButtons[i].FindChild( "txt_Title" ))
			{
				theSlideButtons[i].FindChild( "txt_Title" ).GetComponent<TextMesh>().text = theInventory[i].sName;
				TextMesh theDescription = theSlideButtons[i].FindChild( "DescriptionInfo" ).FindChild( "txt_Description" ).GetComponent<TextMesh>();
				theDescription.text = HelperResize.TruncateAndInsertNewLine( theInventory[i].sDescription, 200, 80 );
			}
		}
		TouchColliderResize();
	}
}
