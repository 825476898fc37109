using UnityEngine;
using System.Collections.Generic;
using Obderex.HighScores;

/// <summary>
/// High-score list. Row i shows the rank, name and value of theScores[i], in the server's order.
/// </summary>
public class UISlideHighScoreList : UISlideContainer {
	public UISlideHighScoreList( List<ScoreData> theScores, SlideItems theSlideItems ) : base( theSlideItems )
	{
		for (int i = 0; i < theSlideItems.nNumElements; ++i)
		{
			if (theSlideButtons[i].FindChild( "txt_Title" ))
			{
				TextMesh theTitle = theSlideButtons[i].FindChild( "txt_Title" ).GetComponent<TextMesh>();
				theTitle.text = (i+1).ToString() + ". " + theScores[i].username + ": " + theScores[i].value.ToString();
			}
		}
		TouchColliderResize();
	}
}
