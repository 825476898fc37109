/*
 * The base for consumables. InstantiateConsumable spawns the prefab found at the defaults'
 * resource path and casts the result to Consumable.
 */
using UnityEngine;

public class Consumable : BasicItem
{
	#region InstantiateConsumable
	public static Consumable InstantiateConsumable(ConsumableDefaults spawner)
	{
		BasicItem item = (BasicItem)Instantiate(Resources.Load(spawner.PrefabResourcesPath, typeof(BasicItem)));
		return (Consumable)item;
	}
	#endregion
}
