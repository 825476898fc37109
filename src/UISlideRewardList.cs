/*
 * Fills a scrolling list of reward buttons, one per reward. A button shows the reward if the
 * player's stars meet its requirement. Otherwise it shows the stars needed, is darkened and loses
 * its collider so it cannot be tapped. Rewards already recorded as used get a USED line and also
 * lose their collider. Finally the container's touch collider is stretched along the scroll
 * direction.
 */
using UnityEngine;
using System.Collections.Generic;
public class UISlideRewardList : UISlideContainer {

	/// <summary>
	/// -1 means the star count has not been fetched yet; CheckDataLevel reads it once and reuses it
	/// for every item.
	/// </summary>
	private int nCurrentStarCount = -1;
	public UISlideRewardList( List<RewardsData> theRewardItems, SlideItems theSlideItems ) : base( theSlideItems )
	{
		for (int i = 0; i < theSlideItems.nNumElements; ++i)
		{
			if (theSlideButtons[i].transform.FindChild( "txt_Title" ))
			{
				TextMesh theTitle = theSlideButtons[i].transform.FindChild( "txt_Title" ).GetComponent<TextMesh>();
				if (CheckDataLevel( theRewardItems[i] ))
				{
					theTitle.text = ReturnReward( theRewardItems[i] );
					string RewardTitle = "Reward " + (i+1).ToString () + " :  ";
					theTitle.text = RewardTitle + theTitle.text;
				}
				else
				{
					string RewardTitle = "Reward " + (i+1).ToString () + " :  ";
					string NeedToReach = "Need " + theRewardItems[i].StarRequirement.ToString () + " Stars";
					theTitle.text = RewardTitle + NeedToReach;
					MeshRenderer theMesh = theSlideButtons[i].transform.FindChild ("Normal").GetComponent<MeshRenderer>();
					theMesh.material.SetColor("_Color", Color.black);
					BoxCollider theCollider = theSlideButtons[i].GetComponent<BoxCollider>();
					Destroy (theCollider);
				}
				WasItemUsedBefore( i );
			}
		}
		// Horizontal lists make the collider 25 times wider and 1.25 times taller; vertical lists
		// do the reverse.
		if (UISlideContainer.Directions.HORIZONTAL == theDirection)
			theBoxCollider.size = new Vector3( theBoxCollider.size.x * 25, theBoxCollider.size.y * 1.25f, theBoxCollider.size.z );
		else
			theBoxCollider.size = new Vector3( theBoxCollider.size.x * 1.25f, theBoxCollider.size.y * 25, theBoxCollider.size.z );
	}

	private string ReturnReward( RewardsData theData )
	{
		string sType = string.Empty;
		// Priority is consumable, then special path, then master badge; with none of these the
		// title shows only the reward number prefix.
		if (null != theData.theConsumableReward)
			sType = theData.theConsumableReward.GetType().FullName;
		else if (theData.thePathReward != PlayerProgressionPath.PlayerProgressionPathType.NoSpecial)
			sType = theData.thePathReward.ToString();
		else if (theData.IsMasterBadge)
			sType = "Master Badge";
		return sType;
	}

	private bool CheckDataLevel( RewardsData theData )
	{
		if (nCurrentStarCount == -1)
			nCurrentStarCount = MissionManager.Instance.GetStarCount ();
		if (nCurrentStarCount >= theData.StarRequirement )
			return true;
		return false;
	}


	public void SetItemStatus( int nIndex )
	{
		// Marks the reward at this index as used, then updates its button the same way
		// WasItemUsedBefore does.
		RewardManager.Instance().SaveReward( nIndex );
		Debug.Log (theSlideButtons.Count+" : "+nIndex);
		TextMesh theTitle = theSlideButtons[nIndex].transform.FindChild( "txt_Title" ).GetComponent<TextMesh>();
		theTitle.text += "\nUSED";
		Destroy (theSlideButtons[nIndex].GetComponent<BoxCollider>());
	}

	private void WasItemUsedBefore( int nIndex )
	{
		if (RewardManager.Instance ().CheckRewardStatus( nIndex ))
		{
			RewardManager.Instance().SaveReward( nIndex );
			TextMesh theTitle = theSlideButtons[nIndex].transform.FindChild( "txt_Title" ).GetComponent<TextMesh>();
			theTitle.text += "\nUSED";
			Destroy (theSlideButtons[nIndex].GetComponent<BoxCollider>());
		}
	}
}
