/*
 * Fills each store button that has a title child with an in-app purchase level. The title shows
 * the evolution points and price, and the description is wrapped by HelperResize. The picture uses
 * the shared evolution-point material. Afterwards the base class resizes the touch collider.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISlideStoreIAPList : UISlideContainer {
	public UISlideStoreIAPList( List<IAPPurchaseLevels> theIAPLevels, SlideItems theSlideItems ) : base( theSlideItems )
	{
		for (int i = 0; i < theSlideItems.nNumElements; ++i)
		{
			if (theSlideButtons[i].transform.FindChild( "txt_Title" ))
			{
				TextMesh theTitle = theSlideButtons[i].transform.FindChild( "txt_Title" ).GetComponent<TextMesh>();
				theTitle.text = theIAPLevels[i].EvolutionStarCost + " Evo Points\nPrice: $" + theIAPLevels[i].Price.ToString ();
				
				TextMesh theDescription = theSlideButtons[i].transform.FindChild( "DescriptionInfo" ).FindChild( "txt_Description" ).GetComponent<TextMesh>();
				theDescription.text = HelperResize.TruncateAndInsertNewLine( theIAPLevels[i].Description, 200, 80 );
				
				Transform theTransform = theSlideButtons[i].transform.FindChild( "StorePicture" );
				theTransform.renderer.material = (Material)Resources.Load ("Materials/EvolutionPoint", typeof (Material));
			}
		}
		TouchColliderResize();
	}

}
