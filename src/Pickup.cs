/*
 * A marker base class. BasicItem.OnTriggerEnter treats an item as a pickup only when Pickup is its
 * direct base type.
 */
using UnityEngine;

public class Pickup : BasicItem
{
}
