using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lists purchasable Evo Point packs. Every row uses the same EvolutionPoint material.
/// </summary>
public class UISlideStoreIAPList : UISlideContainer {
	public UISlideStoreIAPList( List<IAPPurchaseLevels> theSpecialItems, SlideItems theSlideItems ) : base( theSlideItems )
	{
		for (int i = 0; i < theSlideItems.nNumElements; ++i)
		{
			// Rows without a txt_Title child are skipped. The others must also have
			// DescriptionInfo/txt_Description and StorePicture children.
			if (theSlideButtons[i].transform.FindChild( "txt_Title" ))
			{
				TextMesh theTitle = theSlideButtons[i].transform.FindChild( "txt_Title" ).GetComponent<TextMesh>();
				theTitle.text = theSpecialItems[i].EvolutionStarCost + " Evo Points\nPrice: $" + theSpecialItems[i].Price.ToString ();
				
				TextMesh theDescription = theSlideButtons[i].transform.FindChild( "DescriptionInfo" ).FindChild( "txt_Description" ).GetComponent<TextMesh>();
				theDescription.text = HelperResize.TruncateAndInsertNewLine( theSpecialItems[i].Description, 200, 80 );
				
				Transform theTransform = theSlideButtons[i].transform.FindChild( "StorePicture" );
				theTransform.renderer.material = (Material)Resources.Load ("Materials/EvolutionPoint", typeof (Material));
			}
		}
		TouchColliderResize();
	}

}
