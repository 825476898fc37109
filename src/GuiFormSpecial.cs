/*
 * Runs the screen where the player picks a special progression path. The constructor loads the
 * form, hides the confirm window, clones the default special descriptions and reads each special
 * button's unlock state. It also pauses the game, and only the close button unpauses it. Clicking
 * a special button fills the confirm window through BringUpConfirmPrompt and records that path as
 * the pending choice. Yes then either saves the choice and moves to the evolve form or, when the
 * path is locked, opens the store menu; No only hides the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuiFormSpecial : GuiFormController
{
    const string sFormName = "Form_Special";
    const string sBtnClose = "Btn_Close";
    const string sBtnBlaster = "Btn_Blaster";
    const string sBtnFighter = "Btn_Fighter";
    const string sBtnKeeper = "Btn_Keeper";
    const string sBtnPiercer = "Btn_Piercer";
    const string sBtnReflector = "Btn_Reflector";
    const string sBtnRocker = "Btn_Rocker";
    const string sBtnSeer = "Btn_Seer";
    const string sBtnShocker = "Btn_Shocker";
    const string sBtnSneaker = "Btn_Sneaker";
    const string sBtnSniper = "Btn_Sniper";
    const string sBtnStinger = "Btn_Stinger";
    const string sBtnTank = "Btn_Tank";
    const string sBtnWall = "Btn_Wall";
    const string sConfirmWindow = "ConfirmContainer";
    const string sItemName = "Item_Title";
    const string sItemDescription = "Item_Description";
    const string sBtnNo = "Btn_No";
    const string sBtnYes = "Btn_Yes";
    const string sCloned = "(Clone)";

    //For adding new specials
    string[] sButtonSpecialNames =
        { sBtnBlaster, sBtnFighter, sBtnKeeper, sBtnPiercer,
            sBtnReflector, sBtnRocker, sBtnSeer, sBtnShocker,
            sBtnSneaker, sBtnSniper, sBtnStinger, sBtnTank, sBtnWall};

    TextMesh theCurrentDescp;
    /// <summary>
    /// Path shown in the confirm window; starts as NoSpecial and is what Yes saves when the clicked
    /// button is unlocked.
    /// </summary>
    PlayerProgressionPath.PlayerProgressionPathType theType;

    /// <summary>
    /// Private clones of the global default descriptions, searched by type for the text and cost of
    /// a path.
    /// </summary>
    List<SpecialDescription> theSpecialDescriptions;
    /// <summary>
    /// Components of the special buttons found on the form, in the order of sButtonSpecialNames
    /// with absent items skipped; BringUpConfirmPrompt searches it by path.
    /// </summary>
    List<SpecialButton> theButtonSpecialData;

    /// <summary>
    /// Button of the special last clicked; null until BringUpConfirmPrompt finds a match, and the
    /// Yes branch reads its unlock status.
    /// </summary>
    SpecialButton theCurrentButtonItemClicked;

    public GuiFormSpecial(GuiManager theManager, GuiFormController theForm)
    {
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;
        theCurrentForm = theForm.AccessCurrentForm;

        // The form has to be loaded before GetGuiItem can find the confirm window and the buttons
        // used below.
        ShowFormLoad(sFormName, true);
        SetupEvents();

        theType = PlayerProgressionPath.PlayerProgressionPathType.NoSpecial;
        // The confirm window starts hidden and opens only when a special button is clicked.
        GetGuiItem(sConfirmWindow).gameObject.SetActiveRecursively(false);

        theSpecialDescriptions = new List<SpecialDescription>();
        foreach (SpecialDescription spDesc in GlobalManager.GetDefaults().theSpecialDescriptions)
        {
            // Cloning keeps this form's list separate from the shared defaults.
            theSpecialDescriptions.Add((SpecialDescription)spDesc.Clone());
        }

        SetButtonStatuses();

        //Pause game
        GameManager.PauseGame();
    }

    protected override void SetupEvents()
    {
        base.SetupEvents();
    }

    public override void Update()
    {
        
    }

    public override void ClickUp(GameObject theObject, int nIndex)
    {
        bool bClicketSound = false;
        switch (theObject.name)
        {
            case sBtnClose:
                //unpause game becuz getting evolve sound cut out, quick hack
                GameManager.UnPauseGame();

                // The evolve flag is raised on the manager before this form is replaced by the
                // HUD.
                theGuiManager.ShouldPlayerEvolve = true;
                theGuiManager.GuiForm = new GuiFormPlayerHud(theGuiManager, this);
                Sound.PlayCloseBttnSound();
                break;
            case sBtnYes:
                // An unlocked path is saved as the player's choice and evolution starts; for a
                // locked path the prompt asked about the store, so Yes opens the store menu
                // instead.
                if (theCurrentButtonItemClicked.AccessUnLockStatus)
                {
                    Player.SavePathChoice(theType);
                    theGuiManager.GuiForm = new GuiFormEvolve(theGuiManager, this);
                }

                else
                {
                    theGuiManager.GuiForm = new GuiFormStoreMain(theGuiManager, this);
                }
                Sound.PlayOpenBttnSound();
                break;
            case sBtnNo:
                GetGuiItem(sConfirmWindow).gameObject.SetActiveRecursively(false);
                Sound.PlayCloseBttnSound();
                break;

            //DIFFERENT SPECIAL BUTTONS
            case sBtnBlaster:
                // Each special button only opens the prompt for its own path; the generic click
                // sound plays after the switch.
                BringUpConfirmPrompt(PlayerProgressionPath.PlayerProgressionPathType.Blaster);
                bClicketSound = true;
                break;
            case sBtnFighter:
                BringUpConfirmPrompt(PlayerProgressionPath.PlayerProgressionPathType.Fighter);
                bClicketSound = true;
                break;
            case sBtnKeeper:
                BringUpConfirmPrompt(PlayerProgressionPath.PlayerProgressionPathType.Keeper);
                bClicketSound = true;
                break;
            case sBtnPiercer:
                BringUpConfirmPrompt(PlayerProgressionPath.PlayerProgressionPathType.Piercer);
                bClicketSound = true;
                break;
            case sBtnReflector:
                BringUpConfirmPrompt(PlayerProgressionPath.PlayerProgressionPathType.Reflector);
                bClicketSound = true;
                break;
            case sBtnRocker:
                BringUpConfirmPrompt(PlayerProgressionPath.PlayerProgressionPathType.Rocker);
                bClicketSound = true;
                break;
            case sBtnSeer:
                BringUpConfirmPrompt(PlayerProgressionPath.PlayerProgressionPathType.Seer);
                bClicketSound = true;
                break;
            case sBtnShocker:
                BringUpConfirmPrompt(PlayerProgressionPath.PlayerProgressionPathType.Shocker);
                bClicketSound = true;
                break;
            case sBtnSneaker:
                BringUpConfirmPrompt(PlayerProgressionPath.PlayerProgressionPathType.Sneaker);
                bClicketSound = true;
                break;
            case sBtnSniper:
                BringUpConfirmPrompt(PlayerProgressionPath.PlayerProgressionPathType.Sniper);
                bClicketSound = true;
                break;
            case sBtnStinger:
                BringUpConfirmPrompt(PlayerProgressionPath.PlayerProgressionPathType.Stinger);
                bClicketSound = true;
                break;
            case sBtnTank:
                BringUpConfirmPrompt(PlayerProgressionPath.PlayerProgressionPathType.Tank);
                bClicketSound = true;
                break;
            case sBtnWall:
                BringUpConfirmPrompt(PlayerProgressionPath.PlayerProgressionPathType.Wall);
                bClicketSound = true;
                break;
        }
        if (bClicketSound)
        {
            Sound.PlayGenericBttnSound();
        }
    }

    public override void ClickDown(GameObject theObject, int nIndex)
    {
    }

    public override void ClickExit(GameObject theObject, int nIndex)
    {
    }

    void BringUpConfirmPrompt(PlayerProgressionPath.PlayerProgressionPathType theChoiceType)
    {
        // Linear search for the button whose path matches; if none matches, the previously clicked
        // button stays current.
        foreach (SpecialButton b in theButtonSpecialData)
        {
            if (b.thePath == theChoiceType)
            {
                theCurrentButtonItemClicked = b;
                break;
            }
        }

        theType = theChoiceType;
        TextMesh theTitle = GetGuiItem(sItemName).GetComponent<TextMesh>();
        TextMesh theDesc = GetGuiItem(sItemDescription).GetComponent<TextMesh>();

        // The title is the enum name, except Piercer, which is shown as Bouncer.
        theTitle.text = theType.ToString();
        if (theType.ToString() == "Piercer")
        {
            theTitle.text = "Bouncer";
        }
        theDesc.text = ReturnTheDescription(theType);

        // The resize helper runs before the store question is appended, so that question is never
        // altered by it.
        theDesc.text = HelperResize.TruncateAndInsertNewLine(theDesc.text, 500, 35);

        // Locked paths get a question appended asking whether to go to the store.
        if (!theCurrentButtonItemClicked.AccessUnLockStatus)
        {
            theDesc.text += "\n\nDo you want to go to the store \nand buy me?";
        }
            
        GetGuiItem(sConfirmWindow).gameObject.SetActiveRecursively(true);
    }

    string ReturnTheDescription(PlayerProgressionPath.PlayerProgressionPathType theType)
    {
        // Returns the first matching description, or an empty string when the list is null or has
        // no entry for the type.
        if (theSpecialDescriptions != null)
        {
            for (int i = 0; i < theSpecialDescriptions.Count; i++)
            {
                if (theSpecialDescriptions[i].theType == theType)
                {
                    return theSpecialDescriptions[i].Description;
                }
            }
        }
        return string.Empty;
    }

    int ReturnCost(PlayerProgressionPath.PlayerProgressionPathType theType)
    {
        // Same lookup as ReturnTheDescription but for EvolutionStarCost; returns 0 when the list
        // is null or no entry matches.
        if (theSpecialDescriptions != null)
        {
            for (int i = 0; i < theSpecialDescriptions.Count; i++)
            {
                if (theSpecialDescriptions[i].theType == theType)
                {
                    return theSpecialDescriptions[i].EvolutionStarCost;
                }
            }
        }

        return 0;
    }

    private void SetButtonStatuses()
    {
        // The list is rebuilt from scratch, so a second call does not duplicate entries.
        theButtonSpecialData = new List<SpecialButton>();

        //For adding new specials
        foreach (string s in sButtonSpecialNames)
        {
            Transform theButton = GetGuiItem(s);
            // Named items absent from the form are skipped, so nothing null is added.
            if (theButton)
            {
                theButtonSpecialData.Add(theButton.GetComponent<SpecialButton>());
                // Index of the entry just added.
                int nButtonNum = theButtonSpecialData.Count - 1;

                Transform theIcon = theButtonSpecialData[nButtonNum].LockedIcon;
                // Only buttons with a locked icon get their unlock status from SpecialSaves; other
                // buttons keep whatever status their component already holds.
                if (theIcon)
                {
                    theButtonSpecialData[nButtonNum].AccessUnLockStatus = SpecialSaves.Instance.GetUnlockStatus(theButtonSpecialData[nButtonNum].thePath);
                    bool bStatus = theButtonSpecialData[nButtonNum].AccessUnLockStatus;
                    // The locked icon is hidden for unlocked paths and shown for locked ones.
                    if (bStatus)
                    {
                        theButtonSpecialData[nButtonNum].LockedIcon.gameObject.SetActiveRecursively(false);
                    }
                    else
                    {
                        theButtonSpecialData[nButtonNum].LockedIcon.gameObject.SetActiveRecursively(true);
                    }
                }
            }
        }
    }
}
