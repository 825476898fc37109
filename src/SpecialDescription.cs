using UnityEngine;

// For Deep Copy
using System.Runtime.Serialization.Formatters.Binary;


/// <summary>
/// Descriptions of Evolution specials and star cost to unlock
/// </summary>
///


[System.Serializable]
public class SpecialDescription : BasicClone
{
    public PlayerProgressionPath.PlayerProgressionPathType theType;
    public string Description;
    /// <summary>
    /// Evolution stars spent to unlock this special.
    /// </summary>
    public int EvolutionStarCost;
};
