using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base class for inventory items. It is picked up on trigger, later activated with UseMe, and
/// destroyed in FinishUseMe.
/// </summary>
public class BasicItem : MonoBehaviour
{
	protected GameManager			MyManager;
	public GameObject				MyMesh;
	public BasicItemDefaults		Defaults;
	
	public	bool	IsAlive;
	protected bool	bCanPickup = true;
	
	#region MonoBehaviour overrides
	void Start()
	{
		MyManager = GameManager.FindMe();
		Init();
	}
	#endregion

	#region Init and UseMe
	public	virtual void Init()
	{
		IsAlive = true;
	}
	/// <summary>
	/// Subclasses call this base to count the use for missions. Pickups that override it without
	/// calling base are not counted.
	/// </summary>
	public		virtual void UseMe()
	{
		// Update stat for mission for minion collecting 5 items
		int slotNum = PlayerGameData.GetSaveSlotNumber(Player.GetCurrentSaveID());	
		MissionManager.Instance.PlayerUsedItem(slotNum);
	}
	public		virtual void FinishUseMe()
	{
		Die();
	}
	#endregion
	#region PlayerTookDamage
	public			virtual bool PlayerTookDamage(int damage)
	{
		// returning true means staying alive
		return false;
	}
	#endregion
	public virtual void Show(bool show)
	{
		// Hiding also disables the collider, so a hidden item cannot be picked up again.
		MyMesh.SetActiveRecursively(show);
		gameObject.collider.enabled = show;
	}
	public virtual void Die()
	{
		Destroy (gameObject);
	}
	#region OnTriggerEnter
	void OnTriggerEnter(Collider collider)
	{
		PlayerDefender player = collider.GetComponent<PlayerDefender>();
		if (player && bCanPickup)
		{
			// Only direct subclasses match. A class deriving from a Consumable subclass would not
			// be recognized here.
			if (this.GetType().BaseType == typeof(Consumable))
			{
				player.MyPlayer.GetConsumable((Consumable)this);
				// VFX
				Instantiate(Resources.Load("Prefabs/Forms_Elements/PickupConsumable", typeof(GameObject)), Vector3.zero, player.transform.localRotation);
				
				// Spit Out Tutorial Form (but only the first time)
				ShowItemTutorial();
				
			}
			else if (this.GetType().BaseType == typeof(Pickup))
			{
				player.MyPlayer.GetPickup((Pickup)this);	
				// Update Mission Ability - Double PickUp
				MissionManager.Instance.CheckPickUpCount();
			}
			// The item is hidden, not destroyed, because it stays alive as inventory until it is
			// used.
			Show (false);
			
			// notify GUI that it should update the inventory
			GuiListener.Instance.PlayerGotItem(this);
			
			// Update mission for collecting items
			MissionManager.Instance.GeneralItemCount();
		}
	}
	#endregion
	
	// This will show the tutorial the first time you collect an item
	private void ShowItemTutorial()
	{
		PlayerGameData pgd = Player.GetGameData();
		string status = pgd.GetTutorialStatus(PlayerGameData.eTutorial.Item);	
		
		// The status is compared as a string, and only "Off" shows the popup.
		if(status == "Off")
		{
			List<GuiFormPopUp.FormImportItem> import = new List<GuiFormPopUp.FormImportItem>();
			// Change the import arrow
			Vector3 pos = new Vector3(7.5f, -6.25f);
			GuiFormPopUp.FormImportItem it = new GuiFormPopUp.FormImportItem( (Material)Resources.Load("Materials/ArrowDown", typeof(Material)), pos);
			import.Add(it);
			GuiListener.Instance.OpenGenericPopUpWindowMessage("You Picked up an item. Click the tab at bottom to open inventory.", GuiFormPopUp.eFormBG.Small, import);
			
			// Set Status to Complete
			pgd.CompletedTutorial(PlayerGameData.eTutorial.Item);
		}
	}
	
}
