using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Saves and deletes user accounts
/// </summary>
public class GuiFormAccounts : GuiFormController
{
    private const string sFormName = "Form_Accounts";

    private const string sBtnClose = "Btn_Close";

    //
    // Save Slots
    //
    private const string sSave1 = "Btn_Save1";
    private const string sSave2 = "Btn_Save2";
    private const string sSave3 = "Btn_Save3";

    //
    // Delete Button Names
    //
    private const string sDelete1 = "Delete1";
    private const string sDelete2 = "Delete2";
    private const string sDelete3 = "Delete3";

    //
    // Buttons of the save slots
    //
    private List<ObderexUIButton> theSaves;

    /// <summary>
    /// Stays None until the constructor reads the active slot from Player. The delete handlers and
    /// button highlighting compare against this value.
    /// </summary>
    private PlayerGameData.eSaveSlot eCurrentSaveSlot = PlayerGameData.eSaveSlot.None;

    //
    // Setup the Forms
    //
    public GuiFormAccounts(GuiManager theManager, GuiFormController theForm)
    {
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;
        theCurrentForm = theForm.AccessCurrentForm;

        // The form must be loaded before GetGuiItem can find the slot buttons in SetupSaveSlots.
        ShowFormLoad(sFormName, true);
        SetupEvents();

        // Current Active Save Slot
        eCurrentSaveSlot = Player.GetCurrentSaveID();

        // Save those buttons!
        theSaves = new List<ObderexUIButton>();

        // Slot buttons are added to theSaves in this order. SetupSaveSlots reads the last added
        // entry, so each call depends on the previous one.
        SetupSaveSlots(sSave1, PlayerGameData.eSaveSlot.One, "Load\nSave 1");
        SetupSaveSlots(sSave2, PlayerGameData.eSaveSlot.Two, "Load\nSave 2");
        SetupSaveSlots(sSave3, PlayerGameData.eSaveSlot.Three, "Load\nSave 3");

        //
        //   GameManager.PauseGame() is used instead of Time.TimeScale = 0f;
        //   This is to stop the xml download from stalling due to the fact that WWW class requires
        //   the time to progress to move on.
        //   This method also takes into account resuming the SoundManager's music loop
        GameManager.PauseGame();
    }

    protected override void SetupEvents()
    {
        base.SetupEvents();
    }

    //
    // Update
    //
    public override void Update()
    {
    }

    //
    // ClickUp
    //
    public override void ClickUp(GameObject theObject, int nIndex)
    {
        bool isSave = false;
        bool isDelete = false;
        switch(theObject.name)
        {
            case sBtnClose:
                theGuiManager.GuiForm = new GuiFormMainMenu(theGuiManager, this);
                Sound.PlayCloseBttnSound();
                break;

            case sSave1:
                // Saves the current game and reloads the player using the chosen slot, then
                // switches to the safe form.
                Player.PlayerSaveAndReload(PlayerGameData.eSaveSlot.One); // This takes care of checking for whether or not it is null
                theGuiManager.GuiForm = new GuiFormSafe(theGuiManager, this);
                isSave = true;
                break;

            case sSave2:
                Player.PlayerSaveAndReload(PlayerGameData.eSaveSlot.Two);
                theGuiManager.GuiForm = new GuiFormSafe(theGuiManager, this);
                isSave = true;
                break;

            case sSave3:
                Player.PlayerSaveAndReload(PlayerGameData.eSaveSlot.Three);
                theGuiManager.GuiForm = new GuiFormSafe(theGuiManager, this);
                isSave = true;
                break;

            case sDelete1:
                PlayerGameData.DeleteSelectedSlot(PlayerGameData.eSaveSlot.One);
                // The slot's data is deleted before the state change. If the active slot was
                // deleted, the reload then starts from defaults.
                StateChangeBasedOnDeletion(PlayerGameData.eSaveSlot.One);
                isDelete = true;
                break;

            case sDelete2:
                PlayerGameData.DeleteSelectedSlot(PlayerGameData.eSaveSlot.Two);
                StateChangeBasedOnDeletion(PlayerGameData.eSaveSlot.Two);
                isDelete = true;
                break;

            case sDelete3:
                PlayerGameData.DeleteSelectedSlot(PlayerGameData.eSaveSlot.Three);
                StateChangeBasedOnDeletion(PlayerGameData.eSaveSlot.Three);
                isDelete = true;
                break;
        }

        // Only one sound plays per click. Close has already played its own sound inside the
        // switch.
        if (isSave)
        {
            Sound.PlayOpenBttnSound();
        }
        else if (isDelete)
        {
            Sound.PlayCloseBttnSound();
        }
    }

    //
    // The state manager for when the deletion of a data corresponds to the current save
    //
    public void StateChangeBasedOnDeletion(PlayerGameData.eSaveSlot theSlot)
    {
        // Deleting the active slot forces a reload with defaults. Deleting any other slot only
        // rebuilds this form to refresh the slot labels.
        if (theSlot == eCurrentSaveSlot)
        {
            // The Null check takes place in SaveData in the Player object
            Player.PlayerSaveAndReload(theSlot); // Save and reset the player with the defaults
            theGuiManager.GuiForm = new GuiFormSafe(theGuiManager, this); // Safe form should bring out the default buttons
        }
        else
        {
            // Another save game was deleted so set the state back to form accounts
            theGuiManager.GuiForm = new GuiFormAccounts(theGuiManager, this);
        }
    }

    //
    // ClickDown
    //
    public override void ClickDown(GameObject theObject, int nIndex)
    {
    }

    //
    // ClickExit
    //
    public override void ClickExit(GameObject theObject, int nIndex)
    {
    }

    // Setup ALL the save slots
    private void SetupSaveSlots(string sBtnName, PlayerGameData.eSaveSlot eSlot, string sNameofSave)
    {
        theSaves.Add(GetGuiItem(sBtnName).GetComponent<ObderexUIButton>());
        TextMesh theText = theSaves[theSaves.Count - 1].transform.FindChild("Text").GetComponent<TextMesh>();
        theText.text = PlayerGameData.GetSlotStatus(eSlot);
        // Keeps the "Empty" status text unchanged. Any other status is replaced with the slot's
        // load label.
        if ("Empty" != theText.text)
        {
            theText.text = (sNameofSave);
        }

        if (eCurrentSaveSlot == eSlot)
        {
            // Only the button for the active save slot shows its Active marker.
            GetGuiItem(sBtnName).FindChild("Active").gameObject.active = true;
        }
        else
        {
            GetGuiItem(sBtnName).FindChild("Active").gameObject.active = false;
        }
    }
}
