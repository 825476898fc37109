/*
 * Component holding only a reference to a Player, for code that finds it on this object.
 */
using UnityEngine;

public class PlayerCellDetecter : MonoBehaviour
{
    public Player MyPlayer;
}
