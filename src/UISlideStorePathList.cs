/*
 * Fills each store button that has a title child with a special progression path. The title shows
 * the path's name and cost, and the description is wrapped by HelperResize. The icon material is
 * chosen by path type. Afterwards the base class resizes the touch collider.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISlideStorePathList : UISlideContainer {
	public UISlideStorePathList( List<SpecialDescription> theSpecialItems, SlideItems theSlideItems ) : base( theSlideItems )
	{
		for (int i = 0; i < theSlideItems.nNumElements; ++i)
		{
			if (theSlideButtons[i].transform.FindChild( "txt_Title" ))
			{
				TextMesh theTitle = theSlideButtons[i].transform.FindChild( "txt_Title" ).GetComponent<TextMesh>();
				// The Piercer type is titled Bouncer, yet its icon is still looked up as
				// Icon_Piercer below.
				if (theSpecialItems[i].theType == PlayerProgressionPath.PlayerProgressionPathType.Piercer)
					theTitle.text = "Bouncer\nCost: " + theSpecialItems[i].EvolutionStarCost.ToString();
				else
					theTitle.text = theSpecialItems[i].theType.ToString () + "\nCost: " + theSpecialItems[i].EvolutionStarCost.ToString ();

				TextMesh theDescription = theSlideButtons[i].transform.FindChild( "DescriptionInfo" ).FindChild( "txt_Description" ).GetComponent<TextMesh>();
				// Descriptions use the same truncation arguments as the other store lists.
				theDescription.text = HelperResize.TruncateAndInsertNewLine( theSpecialItems[i].Description, 200, 80 );
				
				Transform theTransform = theSlideButtons[i].transform.FindChild( "StorePicture" );
				theTransform.renderer.material = (Material)Resources.Load (GetItemImagePath(theSpecialItems[i]), typeof (Material));
			}
		}
		TouchColliderResize();
	}

	private string GetItemImagePath( SpecialDescription theDefault )
	{
		// Maps each path type to Materials/Icon_ plus its name; a type without a case, such as
		// NoSpecial, returns the bare prefix.
		string strPath = "Materials/Icon_";
		switch (theDefault.theType)
		{
		case PlayerProgressionPath.PlayerProgressionPathType.Blaster: strPath += "Blaster"; break;
		case PlayerProgressionPath.PlayerProgressionPathType.Fighter: strPath += "Fighter"; break;
		case PlayerProgressionPath.PlayerProgressionPathType.Keeper: strPath += "Keeper"; break;
		case PlayerProgressionPath.PlayerProgressionPathType.Piercer: strPath += "Piercer"; break;
		case PlayerProgressionPath.PlayerProgressionPathType.Reflector: strPath += "Reflector"; break;
		case PlayerProgressionPath.PlayerProgressionPathType.Rocker: strPath += "Rocker"; break;
		case PlayerProgressionPath.PlayerProgressionPathType.Seer: strPath += "Seer"; break;
		case PlayerProgressionPath.PlayerProgressionPathType.Shocker: strPath += "Shocker"; break;
		case PlayerProgressionPath.PlayerProgressionPathType.Sneaker: strPath += "Sneaker"; break;
		case PlayerProgressionPath.PlayerProgressionPathType.Sniper: strPath += "Sniper"; break;
		case PlayerProgressionPath.PlayerProgressionPathType.Stinger: strPath += "Stinger"; break;
		case PlayerProgressionPath.PlayerProgressionPathType.Tank: strPath += "Tank"; break;
		case PlayerProgressionPath.PlayerProgressionPathType.Wall: strPath += "Wall"; break;
		}
		return strPath;
	}
}
