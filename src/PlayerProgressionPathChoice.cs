/*
 * Wraps one chosen ability code; PlayerEvolver stores "ATK", "SPD" or "DEF".
 */
using UnityEngine;

[System.Serializable]
public class PlayerProgressionPathChoice
{
    public string Choice;
    public PlayerProgressionPathChoice( string choice )
    {
        Choice = choice;
    }
}
