/*
 * Owns the GUI's current form plus a list of extra forms, and starts on a GuiFormStartScreen built
 * from the given container. Every Update it ticks the current form and then each extra one. Its
 * properties let forms read and replace shared state: the filter, the global manager, the evolve
 * flag and the evolver. Setting GuiForm changes which form gets the main update.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuiManager
{
	public enum eFilter
	{
		Consumables = 0,
		Paths = 1,
		IAP = 2,
	}
	
	private GuiFormController theGuiState;
	private List<GuiFormController> theExtraGuiStates;
	
	private GlobalManager theGlobalManager;
	
	private bool bShouldPlayerEvolve;
	private PlayerEvolver theEvolver;
	
	private GuiListener theEvents;
	
	private eFilter theFilterSet;
	
	public eFilter eFilterSet
	{
		
		get
		{
			return theFilterSet;
		}
		set
		{
			theFilterSet = value;
		}
	}
	
	
	public GuiFormController GuiForm
	{
		get
		{
			return theGuiState;
		}
		set 
		{
			theGuiState = value;
		}
	}
	
	public List<GuiFormController> GuiMultipleForm
	{
		get
		{
			return theExtraGuiStates;
		}
		set
		{
			theExtraGuiStates = value;
		}
	}

	public GlobalManager GlobalManager
	{
		get
		{
			return theGlobalManager;
		}
		set 
		{
			theGlobalManager = value;
		}
	}
	
	public bool ShouldPlayerEvolve
	{
		get
		{
			return bShouldPlayerEvolve;
		}
		set
		{
			bShouldPlayerEvolve = value;
		}
	}
	
	public PlayerEvolver Evolver
	{
		get
		{
			return theEvolver;
		}
		set
		{
			theEvolver = value;
		}
	}
	
	
	public GuiManager(Transform theFormContainer, GlobalManager theGlobalManager)
	{
		
		theExtraGuiStates = new List<GuiFormController>();
		
		// The start screen gets a reference to this manager.
		theGuiState = new GuiFormStartScreen(theFormContainer, this);
	
		this.theGlobalManager = theGlobalManager;
		
	}
	
	public void Update()
	{
		theGuiState.Update();
		// Extra forms update after the main one, in list order; changing this list from inside one
		// of these updates throws, because it is being enumerated.
		foreach(GuiFormController gui in theExtraGuiStates)
		{
			gui.Update();
		}
		
		ClearAllData();
	}
	
	/// <summary>
	/// In a debug build, releasing P at any time wipes all PlayerPrefs, including saved progress.
	/// </summary>
	private void ClearAllData()
	{
		if(Debug.isDebugBuild && Input.GetKeyUp(KeyCode.P))
		{
			Debug.Log("Deleting Data");
			PlayerPrefs.DeleteAll();
		}
	}
}
