using UnityEngine;

// For Deep Copy
using System.Runtime.Serialization.Formatters.Binary;


/// <summary>
/// Each level of store in-app purchases
/// </summary>
///


[System.Serializable]
public class IAPPurchaseLevels : BasicClone
{
    public int EvolutionStarCost;
    public float Price;
    public string Description;
    /// <summary>
    /// Product identifiers differ per store, so both must be filled in for builds on each platform.
    /// </summary>
    public string IapStringiOS;
    public string IapStringAndroid;
};
