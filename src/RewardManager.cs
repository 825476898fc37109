using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The star rewards from GameData. Each reward is claimed once; the claim is kept in PlayerPrefs
/// under "Reward" plus the reward's index.
/// </summary>
public class RewardManager
{
	const string sRewardKey = "Reward";

	static RewardManager theInstance = null;

	public static RewardManager Instance()
	{
		if( null == theInstance )
			theInstance = new RewardManager();
		return theInstance;
	}

	public List<RewardsData> GetRewardList()
	{
		return GlobalManager.GetDefaults().RewardList;
	}

	public void SaveReward( int nIndex )
	{
		PlayerPrefs.SetInt( sRewardKey + nIndex, 1 );
	}

	// True once the reward has been claimed.
	public bool CheckRewardStatus( int nIndex )
	{
		return 1 == PlayerPrefs.GetInt( sRewardKey + nIndex, 0 );
	}
}
