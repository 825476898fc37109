/*
 * A lazily created singleton that relays notifications between the code that raises them and
 * whatever GUI forms subscribe. Each public method checks whether its event has subscribers and,
 * if so, invokes them with its arguments; with no subscribers nothing happens. Methods that need a
 * value back return a default when no one listens. The single instance keeps its subscriber lists
 * until BaseCleanup clears them, or until CleanClosePopWindow clears the popup event alone.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuiListener
{
	/// <summary>
	/// Held in a static field, so the instance and every subscription on it persist until
	/// explicitly cleared.
	/// </summary>
	private static GuiListener theInstance;
	
	public static GuiListener Instance
	{
		get
		{
			// Created on first access; later calls return the same object.
			if(theInstance == null)
			{
				theInstance = new GuiListener();
			}
			return theInstance;
		}
	}
	
	/// <summary>
	/// Private, so Instance is the only way to obtain an object.
	/// </summary>
	private GuiListener()
	{
		// Starts every event with no subscribers.
		evnt_PlayerDied = null;
		evnt_PlayerHeathChange = null;
		evnt_ReachedNewLevel = null;
		evnt_UpdateScore = null;
		// these three are the same
		evnt_ButtonDown = null;
		evnt_ButtonUp = null;
		evnt_ButtonExit = null;
		
		
		evnt_PlayerMoved = null;
		evnt_PlayerMovedToLeftRoom = null;
		evnt_PlayerMovedToNonLeftRoom = null;
		evnt_PlayerEvolved = null;
		evnt_AddItem = null;
		evnt_ToggleHelp = null;
		evnt_GetInventoryButtons = null;
		evnt_SetupHelpMenu = null;
		
		
		evnt_GotAnItem = null;
		evnt_ClosePopupWindow = null;
		evnt_OpenGenericPopUpWindow = null;
		evnt_DisplayBossHealth = null;
		evnt_UpdateBosssHealth = null;
		evnt_CloseBossHealthMeter = null;
		evnt_ChangeColorOnItemBar = null;
		
		
		evnt_EndGame = null;
		evnt_ReturnListButtons = null;
		evnt_ToggleHelpInventory = null;
		evnt_CloseLeftInputButton = null;
		evnt_CloseRightInputButton = null;
		
		evnt_KillGenericPopUp = null;
		evnt_KillAllCurrentHelpInfo = null;
		evnt_ShowContinueText = null;
		
		evnt_MoveGuiItemsRelativeToPlayer = null;
	}
	
	/// <summary>
	/// Drops the subscribers of every event, including ClosePopupWindow, so later raises cannot
	/// reach handlers on objects that no longer exist.
	/// </summary>
	public void BaseCleanup ()
	{
		evnt_PlayerDied = null;
		evnt_PlayerHeathChange = null;
		evnt_ReachedNewLevel = null;
		evnt_UpdateScore = null;
		
		
		evnt_PlayerMoved = null;
		evnt_PlayerMovedToLeftRoom = null;
		evnt_PlayerMovedToNonLeftRoom = null;
		evnt_PlayerEvolved = null;
		// these three are the same
		evnt_ButtonDown = null;
		evnt_ButtonUp = null;
		evnt_ButtonExit = null;
		evnt_AddItem = null;
		evnt_ToggleHelp = null;
		evnt_GetInventoryButtons = null;
		evnt_SetupHelpMenu = null;
		
		
		evnt_GotAnItem = null;
		evnt_ClosePopupWindow = null;
		evnt_OpenGenericPopUpWindow = null;
		evnt_DisplayBossHealth = null;
		evnt_UpdateBosssHealth = null;
		evnt_CloseBossHealthMeter = null;
		evnt_ChangeColorOnItemBar = null;
		
		
		
		
		evnt_EndGame = null;
		evnt_ReturnListButtons = null;
		evnt_ToggleHelpInventory = null;
		evnt_CloseLeftInputButton = null;
		evnt_CloseRightInputButton = null;
		
		evnt_KillGenericPopUp = null;
		evnt_KillAllCurrentHelpInfo = null;
		evnt_ShowContinueText = null;
		
		evnt_MoveGuiItemsRelativeToPlayer = null;
	}
		
	/// <summary>
	/// Cleans up the close popup window.
	/// Each scene opens their own objects, however we do not destroy them all the time
	/// instead we ok the objects to hide and then destroy them seperate from this bunch of clean up
	/// </summary>
	public void CleanClosePopWindow ()
	{
		// Leaves the subscribers of every other event in place.
		evnt_ClosePopupWindow = null;
	}
	
	#region eventstuff
	#region Events
	/// <summary>
	/// Because these are events, outside code can only add or remove handlers; only this class can
	/// invoke or clear them.
	/// </summary>
	public event GuiEventHandlerNoParameters evnt_PlayerDied;
	public event GuiEventHandlerNoParameters evnt_ReachedNewLevel;
	/// <summary>
	/// Raised by PlayerHealthChange with health, maximum, tier and the green flag, in that order.
	/// </summary>
	public event GuiEventHandlerThreeIntParameterAndBool evnt_PlayerHeathChange;
	public event GuiEventHandlerOneIntParameter evnt_UpdateScore;
	
	/// <summary>
	/// The int is the list index from an ObderexUIListButton, or -1 for other objects, as
	/// GuiItemContainer fills it in.
	/// </summary>
	public event GuiEventHandlerOneGameObjectOneInt evnt_ButtonDown;
	public event GuiEventHandlerOneGameObjectOneInt evnt_ButtonUp;
	public event GuiEventHandlerOneGameObjectOneInt evnt_ButtonExit;
	
	public event GuiEventHandlerNoParameters evnt_PlayerMoved;
	public event GuiEventHandlerNoParameters evnt_PlayerMovedToLeftRoom;
	public event GuiEventHandlerNoParameters evnt_PlayerMovedToNonLeftRoom;
	public event GuiEventHandlerOnePlayerOneInt evnt_PlayerEvolved;
	public event GuiEventHandlerNoParameters evnt_AddItem;
	
	public event GuiEventHandlerNoParameters evnt_ToggleHelp;
	/// <summary>
	/// For events that return a value, a raise yields only the last subscriber's result.
	/// </summary>
	public event GuiEventHandlerReturnTransform evnt_GetInventoryButtons;
	public event GuiEventHandlerOneTypeReturnBool evnt_SetupHelpMenu;
		
	public event GuiEventHandlerOneItem evnt_GotAnItem;
	public event GuiEventHandlerNoParameters evnt_ClosePopupWindow;
	public event GuiEventHandlerOneStringOneBGOneItemList evnt_OpenGenericPopUpWindow;
	public event GuiEventHandlerNoParameters evnt_DisplayBossHealth;
	/// <summary>
	/// Raised by UpdateBossHealthMeter with current health, maximum and a colour.
	/// </summary>
	public event GuiEventHandlerTwoIntsOneColor  evnt_UpdateBosssHealth;
	public event GuiEventHandlerNoParameters evnt_CloseBossHealthMeter;
	public event GuiEventHandlerNoParameters evnt_ChangeColorOnItemBar;
	
	public event GuiEventHandlerNoParameters evnt_EndGame;
	public event GuiEventHandlerReturnListButtons evnt_ReturnListButtons;
	/// <summary>
	/// Carries the bool from ToggleInventoryHelp.
	/// </summary>
	public event GuiEventHandlerOneBool evnt_ToggleHelpInventory;
	
	public event GuiEventHandlerNoParameters evnt_CloseLeftInputButton;
	public event GuiEventHandlerNoParameters evnt_CloseRightInputButton;
	
	/// <summary>
	/// Raised by OffsetGuiItemRelativeToPlayer.
	/// </summary>
	public event GuiEventHandlerOneVector3 evnt_MoveGuiItemsRelativeToPlayer;
	public event GuiEventHandlerNoParameters evnt_KillGenericPopUp;
	
	public event GuiEventHandlerNoParameters evnt_KillAllCurrentHelpInfo;
	
	public event GuiEventHandlerNoParameters evnt_ShowContinueText;

	#endregion
	#region Event Delegates
	/// <summary>
	/// Nested, so code elsewhere refers to them through GuiListener.
	/// </summary>
	public delegate void GuiEventHandlerNoParameters();
	public delegate void GuiEventHandlerOneBool(bool bBoolean);
	public delegate void GuiEventHandlerOneGameObject(GameObject theObject);
	public delegate void GuiEventHandlerOneGameObjectOneInt(GameObject theObject, int nNum);
	public delegate void GuiEventHandlerOneIntParameter(int nNumber);
	public delegate void GuiEventHandlerOneItem(BasicItem theItem);
	public delegate void GuiEventHandlerOnePlayerOneInt(Player thePlayer, int nNum);
	public delegate void GuiEventHandlerOneString(string sString);
	public delegate void GuiEventHandlerOneStringOneBGOneItemList(string sString, GuiFormPopUp.eFormBG theBGType, List<GuiFormPopUp.FormImportItem> theListOfItems);
	public delegate bool GuiEventHandlerOneTypeReturnBool(System.Type theType);
	public delegate void GuiEventHandlerOneVector3(Vector3 vPlayerPos);
	public delegate List<ObderexUIListButton> GuiEventHandlerReturnListButtons();
	public delegate List<Transform> GuiEventHandlerReturnTransform();
	public delegate void GuiEventHandlerThreeIntParameterAndBool(int nNumber1, int nNumber2, int nNumber, bool bBool);
	public delegate void GuiEventHandlerTwoIntParameter(int nNumber1, int nNumber2);
	public delegate void GuiEventHandlerTwoIntsOneColor(int nNum, int nNum2, Color theColor);
	#endregion
	
	/// <summary>
	/// Every void method below follows this pattern: the null check avoids invoking an event with
	/// no subscribers, which would throw; otherwise handlers run in the order they were added.
	/// </summary>
	public void PlayerDied()
	{
		if(evnt_PlayerDied != null)
		{
			evnt_PlayerDied();
		}
	}
	public void PlayerMoved()
	{
		if(evnt_PlayerMoved != null)
		{
			evnt_PlayerMoved();
		}
	}
	
	public void PlayerHealthChange(int nHealth, int nMaxHealth, int nTierLevel, bool bIsGreen)
	{
		if(evnt_PlayerHeathChange != null)
		{
			evnt_PlayerHeathChange(nHealth, nMaxHealth, nTierLevel, bIsGreen);
		}
	}
	
	public void UpdateScore(int nScore)
	{
		if(evnt_UpdateScore != null)
		{
			evnt_UpdateScore(nScore);
		}
	}
	
	public void ReachedNewLevel()
	{
		if(evnt_ReachedNewLevel != null)
		{
			evnt_ReachedNewLevel();
		}
	}
	
	/// <summary>
	/// Up, down and exit each raise only their own event.
	/// </summary>
	public void ButtonUp(GameObject theObject, int nIndex)
	{
		if(evnt_ButtonUp != null)
		{
			evnt_ButtonUp(theObject, nIndex);
		}
	}
	
	public void ButtonDown(GameObject theObject, int nIndex)
	{
		if(evnt_ButtonDown != null)
		{
			evnt_ButtonDown(theObject, nIndex);
		}
	}
	
	public void ButtonExit(GameObject theObject, int nIndex)
	{
		if(evnt_ButtonExit != null)
		{
			evnt_ButtonExit(theObject, nIndex);
		}
	}
	
	public void PlayerMovedToLeftRoom()
	{
		if(evnt_PlayerMovedToLeftRoom != null)
		{
			evnt_PlayerMovedToLeftRoom();
		}
	}
	public void PlayerMovedtoNonLeftRoom()
	{
		if(evnt_PlayerMovedToNonLeftRoom != null)
		{
			evnt_PlayerMovedToNonLeftRoom();
		}
	}
	public void PlayerEvolved(Player thePlayer, int nPlayerTier)
	{
		
		if(evnt_PlayerEvolved != null)
		{
			evnt_PlayerEvolved(thePlayer, nPlayerTier);
		}
	}
	/// <summary>
	/// Raises AddItem first, with no arguments, then GotAnItem with the item; either may lack
	/// subscribers independently.
	/// </summary>
	public void PlayerGotItem(BasicItem theItem)
	{
		if(evnt_AddItem != null)
		{
			evnt_AddItem();
		}
		if(evnt_GotAnItem != null)
		{
			evnt_GotAnItem(theItem);
		}
	}
	
	public void ToggleHelpScreenItem()
	{
		if(evnt_ToggleHelp != null)
		{
			evnt_ToggleHelp();
		}
	}
	
	/// <summary>
	/// The subscribers are kept after raising; CleanClosePopWindow is what removes them.
	/// </summary>
	public void ClosePopupWindow()
	{
		if(evnt_ClosePopupWindow != null)
		{
			evnt_ClosePopupWindow();
		}
	}
	
	/// <summary>
	/// The list reference is handed on, so subscribers see the caller's own list object.
	/// </summary>
	public void OpenGenericPopUpWindowMessage(string sMessage, GuiFormPopUp.eFormBG theBG, List<GuiFormPopUp.FormImportItem> theListItems)
	{
		if(evnt_OpenGenericPopUpWindow != null)
		{
			evnt_OpenGenericPopUpWindow(sMessage, theBG, theListItems);
		}
	}
	
	public void DisplayBossHealthMeter()
	{
		if(evnt_DisplayBossHealth != null)
		{
			evnt_DisplayBossHealth();
		}
	}
	
	public void UpdateBossHealthMeter(int nCurrentHealth, int nMaxHealth, Color theColor)
	{
		if(evnt_UpdateBosssHealth != null)
		{
			evnt_UpdateBosssHealth(nCurrentHealth, nMaxHealth, theColor);
		}
	}
	
	public void CloseBossMeter ()
	{
		if(evnt_CloseBossHealthMeter != null)
		{
			evnt_CloseBossHealthMeter();
		}
	}
	
	/// <summary>
	/// GotItem calls this when its animation stops, just before destroying its parent.
	/// </summary>
	public void ChangeColorOnItemBar ()
	{
		if(evnt_ChangeColorOnItemBar != null)
		{
			evnt_ChangeColorOnItemBar();
		}
		
	}
	
	public void EndofGame()
	{
		
		if(evnt_EndGame != null)
		{
			evnt_EndGame();
		}
	}
	
	/// <summary>
	/// The bool is forwarded as given, so subscribers decide what on and off mean.
	/// </summary>
	public void ToggleInventoryHelp(bool bToggle)
	{
		if(evnt_ToggleHelpInventory != null)
		{
			evnt_ToggleHelpInventory(bToggle);
		}
	}
	
	/// <summary>
	/// Left and right buttons have separate events, so closing one does not close the other.
	/// </summary>
	public void CloseLeftTouchButton()
	{
		
		if(evnt_CloseLeftInputButton != null)
		{
			evnt_CloseLeftInputButton();
		}
	}
	
	public void CloseRightTouchButton()
	{
		if(evnt_CloseRightInputButton != null)
		{
			evnt_CloseRightInputButton();
		}
	}
	
	/// <summary>
	/// Despite the parameter name, the whole Vector3 is forwarded, not only x.
	/// </summary>
	public void OffsetGuiItemRelativeToPlayer(Vector3 vPlayerXPos)
	{
		if(evnt_MoveGuiItemsRelativeToPlayer != null)
		{
			evnt_MoveGuiItemsRelativeToPlayer(vPlayerXPos);
		}
	}
	
	public void KillTheGenericPopUp()
	{
	
		if(evnt_KillGenericPopUp != null)
		{
			evnt_KillGenericPopUp();
		}
	}
	
	public void KillAllCurrentHelpInfo()
	{
		
		if(evnt_KillAllCurrentHelpInfo != null)
		{
			evnt_KillAllCurrentHelpInfo();
		}
	}

	/// <summary>
	/// Raises ShowContinueText; the method and event names differ.
	/// </summary>
	public void ToBeContinued()
	{
		if(evnt_ShowContinueText != null)
		{
			evnt_ShowContinueText();
		}
	}
	
	/// <summary>
	/// With several subscribers only the last one's bool comes back; false when none is subscribed.
	/// </summary>
	public bool SetupHelpMenu(System.Type theType)
	{
		if(evnt_SetupHelpMenu != null)
		{
			return evnt_SetupHelpMenu(theType);
		}
		return false;
	}
	
	/// <summary>
	/// Same last-subscriber rule; with none, it logs a warning and returns a new empty list rather
	/// than null.
	/// </summary>
	public List<Transform> GetInventoryButtons()
	{		
		if(evnt_GetInventoryButtons != null)
		{
			return evnt_GetInventoryButtons();
		}
		Debug.LogWarning("No items to fill inventory screen");
		return new List<Transform>();
	}
	
	/// <summary>
	/// Like GetInventoryButtons but without the warning.
	/// </summary>
	public List<ObderexUIListButton> GetListButtons()
	{
		if(evnt_ReturnListButtons != null)
		{
			return evnt_ReturnListButtons();
		}
		
		return new List<ObderexUIListButton>();
	}
	
	/// <summary>
	/// True when PlayerMoved has at least one subscriber.
	/// </summary>
	public bool CheckStatusOfPlayerMovedEvent()
	{
		return !(null == evnt_PlayerMoved);
	}
	#endregion
}
