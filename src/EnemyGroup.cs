using UnityEngine;
using System.Collections.Generic;

// For Deep Copy
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Stores infomation about an enemy group
/// </summary>
/// 
[System.Serializable]
public class EnemyGroupSet : BasicClone
{
    public string name;	
	public List<int> EnemyGroupIndices;

	// return a list of enemy groups in the order of their indices
	public List<EnemyGroup> GetEnemyGroups()
	{
    	// Builds a new list on each call, so changing it does not alter EnemyGroupIndices.
    	List<EnemyGroup> enL = new List<EnemyGroup>();
		foreach(int enInd in EnemyGroupIndices)
		{
            // Each index must be valid for the default enemyGroups list, or the lookup throws. A
            // duplicated index adds the same group object twice.
            enL.Add( GlobalManager.GetDefaults().enemyGroups[enInd] );
		}
		return enL;
	}
};

/// <summary>
/// A single wave or cluster of enemy varieties, referenced by index from EnemyGroupSet.
/// </summary>
[System.Serializable]
public class EnemyGroup : BasicClone
{
    public List<EnemyContainer.EnemyVariety> enemies;
};
