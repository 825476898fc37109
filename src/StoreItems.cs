using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the store and the rewards hand out: consumables into the player's inventory and special
/// path unlocks.
/// </summary>
public class StoreItems
{
	static StoreItems theInstance = null;

	public static StoreItems Instance
	{
		get
		{
			if( null == theInstance )
				theInstance = new StoreItems();
			return theInstance;
		}
	}

	// The consumables on sale, in a fixed order that GiveItemToPlayer's index refers to.
	public List<ConsumableDefaults> GetStoreConsumableList
	{
		get
		{
			List<ConsumableDefaults> theList = new List<ConsumableDefaults>();
			theList.Add(Chemo.GetConsumableDefaults());
			theList.Add(Mitosis.GetConsumableDefaults());
			theList.Add(Catalyzer.GetConsumableDefaults());
			theList.Add(AutoEvo.GetConsumableDefaults());
			theList.Add(Regenerator.GetConsumableDefaults());
			theList.Add(Chemotaxis.GetConsumableDefaults());
			theList.Add(Devolution.GetConsumableDefaults());
			return theList;
		}
	}

	public void GiveItemToPlayer( int nIndex )
	{
		GiveItemToPlayerReward( GetStoreConsumableList[nIndex].PrefabResourcesPath );
	}

	/// <summary>
	/// Makes the consumable from its prefab and hands it to the player, who puts it in the inventory.
	/// </summary>
	public void GiveItemToPlayerReward( string sPrefabResourcesPath )
	{
		Consumable theItem = (Consumable)Object.Instantiate( Resources.Load( sPrefabResourcesPath, typeof(BasicItem) ) );
		// Hidden as a picked-up item is, so it can't be picked up again.
		theItem.Show( false );
		Player.GiveItem( theItem );
	}

	public void UnlockItem( PlayerProgressionPath.PlayerProgressionPathType thePath )
	{
		SpecialSaves.Instance.UnlockSpecial( thePath );
	}
}
