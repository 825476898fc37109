using UnityEngine;

// For Deep Copy
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Stores infomation about a level
/// </summary>
/// 

[System.Serializable]
public class LevelInfo
{
    public EnemyLevelInfo EnemyDefaults;            // data of default enemies
	/// <summary>
	/// Index into the global list of EnemyGroupSet entries.
	/// </summary>
	public int EnemyGroupSetIndex;
};
