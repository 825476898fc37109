/*
 * Help overlay that is added without clearing other forms. The help toggle event shows a helper
 * icon on each inventory button, pauses the game and lets the listener's help-menu query fill a
 * description window for a chosen item type. Toggling again, or the kill-all event, hides
 * everything and unpauses. Separately, when the player picks up an item and pop-ups are enabled in
 * PlayerPrefs, a pop-up window shows that item type's pop-up description from the global defaults.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Form that shows help info for the inventory items and popups for picked up items
/// </summary>
public class GuiFormHelp : GuiFormController
{

    #region VARIABLES

    #region Constants

    /// <summary>
    /// Item names are resolved through GetGuiItem, so they must match GameObject names in the
    /// Form_Help prefab.
    /// </summary>
    private const string sFormName          = "Form_Help";
	private const string sHelpMenu          = "Info";
    private const string sDesp              = "Description";
    private const string sHelpClose         = "BtnHelpClose";
    private const string sPopupWindow       = "Popup";
    private const string sPopupText         = "PopupText";
    /// <summary>
    /// PlayerPrefs key that holds the pop-up on/off setting as an int; it is public so other code
    /// can use the same key.
    /// </summary>
    public const string sPopUpSetting       = "PopupSetting";

    #endregion

    #region Private

	/// <summary>
	/// Replaced in the constructor by the listener's inventory buttons.
	/// </summary>
	List<Transform>             theInventoryList    = new List<Transform>();
	/// <summary>
	/// Helper icons, one per inventory button in the same order; ToggleItems shows or hides them
	/// together.
	/// </summary>
	List<GameObject>            theHelperButtons    = new List<GameObject>();
	/// <summary>
	/// Scratch text for the current pickup pop-up; empty means no matching description was found.
	/// </summary>
	private string              sPopUpTempText      = string.Empty;
	/// <summary>
	/// True while help mode is on; it decides which branch ToggleHelpButtons takes and whether
	/// SetHelpWindow fills the window.
	/// </summary>
	private bool                bHelp               = false;
	/// <summary>
	/// Loaded from PlayerPrefs once, in the constructor; this instance does not read later changes
	/// to the stored setting.
	/// </summary>
	private bool                bPopupOnOff         = true;

    private Transform           theHelpWindow;
	private Transform           thePopupWindow;
	private TextMesh            theHelpText;
	private TextMesh            thePopupText;

    #endregion

    #endregion

    #region MAIN_METHODS

    /// <summary>
    /// Constructor
    /// </summary>
	public GuiFormHelp(GuiManager theManager, GuiFormController theForm)
	{
        //Init vars
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;
        theCurrentForm = theForm.AccessCurrentForm;

        //Setup up base
        ShowFormLoad(sFormName,false);
        SetupEvents();

		//Get info
		bPopupOnOff = Convert.ToBoolean(PlayerPrefs.GetInt(sPopUpSetting, 1));
		theInventoryList = GuiListener.Instance.GetInventoryButtons();
		// Item lookups come after SetupEvents, which builds the name table that GetGuiItem reads.
		theHelpWindow = GetGuiItem(sHelpMenu);
		thePopupWindow = GetGuiItem(sPopupWindow);
		// Both windows start hidden; the help window opens only through SetHelpWindow and the
		// pop-up only through PlayerGotAnItem.
		theHelpWindow.gameObject.SetActiveRecursively(false);
		thePopupWindow.gameObject.SetActiveRecursively(false);
		theHelpText = GetGuiItem(sDesp).GetComponent<TextMesh>();
		thePopupText = GetGuiItem(sPopupText).GetComponent<TextMesh>();

		//Set up Helper Icons
		foreach (Transform tempItem in theInventoryList)
		{
			// One icon per inventory button, parented at the button's origin and hidden until help
			// mode is switched on.
			GameObject help = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Forms/Items/HelperIcon"));
			help.transform.parent = tempItem;
			help.transform.localPosition = Vector3.zero;
			help.gameObject.SetActiveRecursively(false); 
			theHelperButtons.Add(help);
		}
		
	}

    #region Setup

    /// <summary>
    /// Set up for the switch between form
    /// </summary>
    protected override void SetupEvents()
    {
        base.SetupEvents();
        GuiListener.Instance.evnt_ToggleHelp += ToggleHelpButtons;
        GuiListener.Instance.evnt_GotAnItem += PlayerGotAnItem;
        GuiListener.Instance.evnt_ToggleHelpInventory += ToggleItems;
        GuiListener.Instance.evnt_KillAllCurrentHelpInfo += CleanUpCloseOfHelp;
    }
    #endregion

    #region Updates
    /// <summary>
    /// Update form
    /// </summary>
    public override void Update()
    {

    }
    /// <summary>
    /// Handle the button click up processing
    /// </summary>
    public override void ClickUp(GameObject theObject, int nIndex)
    {
        switch (theObject.name)
        {
            case sHelpClose:
                {
                    Sound.PlayCloseBttnSound();
                    theHelpWindow.gameObject.SetActiveRecursively(false);
                }
            break;
        }
        
    }
    public override void ClickDown(GameObject theObject, int nIndex){}
    public override void ClickExit(GameObject theObject, int nIndex) { }

    #endregion  
    #region Cloaks

    /// <summary>
    /// Player got an item
    /// </summary>
    private void PlayerGotAnItem(BasicItem theItem)
    {
        if (bPopupOnOff)
        {
			// The close handler is attached only when pop-ups are on; ClosePopupWindow hides the
			// window again.
			GuiListener.Instance.evnt_ClosePopupWindow += ClosePopupWindow;
			Player.PlayerStartPopUp(5);
			// The text is cleared first because SetOtherText does not reset it. The window opens
			// only when one of the two methods found a description.
			sPopUpTempText = string.Empty;
			SetConsumableText(theItem);
			SetOtherText(theItem);
			
			if (string.Empty != sPopUpTempText)
			{
				thePopupWindow.gameObject.SetActiveRecursively(true);
				// Pop-ups wrap with 32 as the last argument, while the help window uses 20, or 25
				// for Regenerator.
				thePopupText.text = HelperResize.TruncateAndInsertNewLine(sPopUpTempText, 300, 32);
			}
			
        }
    }

    /// <summary>
    /// Gets setup for consumables
    /// </summary>
    private void SetConsumableText(BasicItem theItem)
    {
		// The comparison is by exact runtime type, so a subclass of a listed item gets no text
		// here.
		System.Type theType = theItem.GetType();
		
		if (typeof(Chemo) == theType)
		{
			// String.Clone returns the same instance, so the cast only types the result as string.
			sPopUpTempText = (string)GlobalManager.GetDefaults().consumables.chemoConsumableDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(Chemotaxis) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().consumables.chemotaxisConsumableDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(Mitosis) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().consumables.mitosisConsumableDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(AutoEvo) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().consumables.autoEvoConsumableDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(Devolution) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().consumables.devolutionConsumableDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(Catalyzer) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().consumables.catalyzerConsumableDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(Regenerator) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().consumables.regeneratorConsumableDefaults.sPopUpDescription.Clone();
        }
    }

    /// <summary>
    /// Set popup for thngs other other
    /// </summary>
    private void SetOtherText(BasicItem theItem)
    {

        // Checked after SetConsumableText; the two lists of types do not overlap, so at most one
        // method writes the text.
        System.Type theType = theItem.GetType();
		if (typeof(Stunner) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().pickups.stunnerPickupDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(Shell) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().pickups.shellPickupDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(Fence) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().pickups.fencePickupDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(RedCell) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().pickups.redCellPickupDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(WhiteCell) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().pickups.whiteCellPickupDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(StemCell) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().pickups.stemCellPickupDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(Shield) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().pickups.shieldPickupDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(Caffeine) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().pickups.caffeinePickupDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(BlastWave) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().pickups.blastWavePickupDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(SpeedMutation) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().pickups.speedMutationPickupDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(GrowthHormone) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().pickups.growthHormonePickupDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(Absorber) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().pickups.absorberPickupDefaults.sPopUpDescription.Clone();
		}
		else if (typeof(ViralAssimilation) == theType)
		{
			sPopUpTempText = (string)GlobalManager.GetDefaults().pickups.viralAssimilationPickupDefaults.sPopUpDescription.Clone();
		}

       
    }


    /// <summary>
    /// Toggles the help buttons
    /// </summary>
    private void ToggleHelpButtons()
    {
        // Turning help off hides the window and icons, detaches SetHelpWindow and unpauses.
        // Turning it on shows the icons, attaches SetHelpWindow and pauses. Pairing attach and
        // detach with bHelp keeps the subscription to a single one.
        if (bHelp)
        {
            theHelpWindow.gameObject.SetActiveRecursively(false);
            bHelp = false;
			ToggleItems(bHelp);
			GuiListener.Instance.evnt_SetupHelpMenu -= SetHelpWindow;
			GameManager.UnPauseGame();
        }
        else
        {
			// The window stays hidden until an item type is chosen through SetHelpWindow.
			theHelpWindow.gameObject.SetActiveRecursively(false);
			bHelp = true;
			ToggleItems(bHelp);
			GuiListener.Instance.evnt_SetupHelpMenu += SetHelpWindow;
            GameManager.PauseGame();
        }

    }

    /// <summary>
    /// Turns helps off and on
    /// </summary>
	private void ToggleItems(bool bToggle)
	{
		foreach (GameObject item in theHelperButtons)
		{
			item.gameObject.SetActiveRecursively(bToggle);
		}
	}

    /// <summary>
    /// Set Help up
    /// </summary>
    private bool SetHelpWindow(System.Type theType)
    {
        // Returns true whenever help mode is on, even for a type with no branch below, in which
        // case the window is not opened. False tells the caller that help mode is off.
        if (bHelp)
        {

            if (typeof(Chemo) == theType)
            {
                theHelpWindow.gameObject.SetActiveRecursively(true);
                // The text is the type's full name, two newlines and the description from the
                // global defaults, then wrapped by HelperResize.
                theHelpText.text = typeof(Chemo).FullName + "\n\n" + (string)GlobalManager.GetDefaults().consumables.chemoConsumableDefaults.sDescription.Clone();
                theHelpText.text = HelperResize.TruncateAndInsertNewLine(theHelpText.text,300,20);
			}
			else if (typeof(Chemotaxis) == theType)
			{
				theHelpWindow.gameObject.SetActiveRecursively(true);
				theHelpText.text = typeof(Chemotaxis).FullName + "\n\n" + (string)GlobalManager.GetDefaults().consumables.chemotaxisConsumableDefaults.sDescription.Clone();
				theHelpText.text = HelperResize.TruncateAndInsertNewLine(theHelpText.text, 300, 20);
			}
			else if (typeof(Mitosis) == theType)
			{
				theHelpWindow.gameObject.SetActiveRecursively(true);
				theHelpText.text = typeof(Mitosis).FullName + "\n\n" + (string)GlobalManager.GetDefaults().consumables.mitosisConsumableDefaults.sDescription.Clone();
				theHelpText.text = HelperResize.TruncateAndInsertNewLine(theHelpText.text, 300, 20);
			}
			else if (typeof(AutoEvo) == theType)
			{
				theHelpWindow.gameObject.SetActiveRecursively(true);
				theHelpText.text = typeof(AutoEvo).FullName + "\n\n" + (string)GlobalManager.GetDefaults().consumables.autoEvoConsumableDefaults.sDescription.Clone();
				theHelpText.text = HelperResize.TruncateAndInsertNewLine(theHelpText.text, 300, 20);
			}
			else if (typeof(Devolution) == theType)
			{
				theHelpWindow.gameObject.SetActiveRecursively(true);
				theHelpText.text = typeof(Devolution).FullName + "\n\n" + (string)GlobalManager.GetDefaults().consumables.devolutionConsumableDefaults.sDescription.Clone();
				theHelpText.text = HelperResize.TruncateAndInsertNewLine(theHelpText.text, 300, 20);
			}
			else if (typeof(Catalyzer) == theType)
			{
				theHelpWindow.gameObject.SetActiveRecursively(true);
				theHelpText.text = typeof(Catalyzer).FullName + "\n\n" + (string)GlobalManager.GetDefaults().consumables.catalyzerConsumableDefaults.sDescription.Clone();
				theHelpText.text = HelperResize.TruncateAndInsertNewLine(theHelpText.text, 300, 20);
			}
			else if (typeof(Regenerator) == theType)
			{
				theHelpWindow.gameObject.SetActiveRecursively(true);
				theHelpText.text = typeof(Regenerator).FullName + "\n\n" + (string)GlobalManager.GetDefaults().consumables.regeneratorConsumableDefaults.sDescription.Clone();
				theHelpText.text = HelperResize.TruncateAndInsertNewLine(theHelpText.text, 300, 25);
			}
			return true;
        }
        return false;
    }

    /// <summary>
    /// Hides the pop-up, then lets the listener finish its own closing work.
    /// </summary>
    private void ClosePopupWindow()
	{
		thePopupWindow.gameObject.SetActiveRecursively(false);
		GuiListener.Instance.CleanClosePopWindow();
        
	}

	private void CleanUpCloseOfHelp()
	{
		// Forcing bHelp to true makes ToggleHelpButtons take its turn-off branch, so help is shut
		// and the game unpaused even if help mode was already off. Removing a handler that is not
		// attached does nothing in C#.
		bHelp = true;
		ToggleHelpButtons();
	}

    #endregion

    #endregion
}
