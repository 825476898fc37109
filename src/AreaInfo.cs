using UnityEngine;
using System.Collections.Generic;

// For Deep Copy
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// All the levels in each area
/// </summary>
/// 
[System.Serializable]
public class AreaInfo : BasicClone
{
    /// <summary>
    /// Indices into the global level list. The order in this list is the order of levels within the
    /// area.
    /// </summary>
    public List<int> LevelIndices;	// Indices for each level in this area	
	public List<int> RoomIndices;	// Indices for each room in this area
};
