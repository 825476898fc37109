/*
 * Fills each store button that has a title child with a consumable item. The title shows the
 * item's name and evolution-star cost, and the description is wrapped by HelperResize. The picture
 * is a material loaded from Resources by item type. Afterwards the base class resizes the touch
 * collider.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISlideStoreList : UISlideContainer {
	public UISlideStoreList( List<ConsumableDefaults> theInventoryItem, SlideItems theSlideItems ) : base( theSlideItems )
	{
		for (int i = 0; i < theSlideItems.nNumElements; ++i)
		{
			if (theSlideButtons[i].transform.FindChild( "txt_Title" ))
			{
				TextMesh theTitle = theSlideButtons[i].transform.FindChild( "txt_Title" ).GetComponent<TextMesh>();
				theTitle.text = theInventoryItem[i].sName + "\nCost: " + theInventoryItem[i].EvolutionStarCost.ToString ();
				
				TextMesh theDescription = theSlideButtons[i].transform.FindChild( "DescriptionInfo" ).FindChild( "txt_Description" ).GetComponent<TextMesh>();
				theDescription.text = HelperResize.TruncateAndInsertNewLine( theInventoryItem[i].sDescription, 200, 80 );
				
				Transform theTransform = theSlideButtons[i].transform.FindChild( "StorePicture" );
				// Resources.Load returns null when no material exists at the path, and that null
				// is then assigned as the picture's material.
				theTransform.renderer.material = (Material)Resources.Load (GetItemImagePath(theInventoryItem[i]), typeof (Material));
			}
		}
		TouchColliderResize();
	}
	
	private string GetItemImagePath( ConsumableDefaults theDefault )
	{
		// Builds a Resources path such as Materials/Icon_Mitosis for the Mitosis type; any type
		// not listed leaves the bare Materials/Icon_ prefix.
		string strPath = "Materials/Icon_";
		switch (theDefault.Type)
		{
		case BasicItemDefaults.BasicItemType.AutoEvo: strPath += "AutoEvo"; break;
		case BasicItemDefaults.BasicItemType.Catalyzer: strPath += "Catalyzer"; break;
		case BasicItemDefaults.BasicItemType.Chemo: strPath += "Chemo"; break;
		case BasicItemDefaults.BasicItemType.Chemotaxis: strPath += "Chemotaxis"; break;
		case BasicItemDefaults.BasicItemType.Devolution: strPath += "Devolution"; break;
		case BasicItemDefaults.BasicItemType.Mitosis: strPath += "Mitosis"; break;
		case BasicItemDefaults.BasicItemType.Regenerator: strPath += "Regenerator"; break;
		}
		return strPath;
	}
}
