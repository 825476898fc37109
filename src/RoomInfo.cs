using UnityEngine;

// For Deep Copy
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Stores infomation about a room
/// </summary>
/// 

[System.Serializable]
public class RoomInfo : BasicClone
{
    // Intentionally left blank
}
