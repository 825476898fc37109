using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rewards form where the collected stars are traded for items
/// </summary>
public class GuiFormRewards : GuiFormController
{
    /// <summary>
    /// local strings used in switches
    /// </summary>
    private const string sFormName = "Form_Rewards";
    private const string sBtnClose = "Btn_Close";
    private const string sScrollList = "ScrollList";

    private const string sBtnYes = "Btn_Yes";
    private const string sBtnNo = "Btn_No";

    private const string sConfirmContainer = "ConfirmContainer";
    private const string sTotalStars = "TotalStarDescrip";

    private const string sBtnUse = "RewardSlotItem";
    private const string sCloned = "(Clone)";

    /// <summary>
    /// Used to determine which to activate
    /// </summary>
    private int nItemNumber = -1;

    /// <summary>
    /// confirmation screen for using a reward
    /// </summary>
    private Transform theConfirmContainer;

    /// <summary>
    /// what the player has reached
    /// </summary>
    private TextMesh theStarTotal;

    /// <summary>
    /// the reward list items and the slide buttons made from them
    /// </summary>
    private List<RewardsData> theRewardsListItems;
    private UISlideRewardList theRewardButtons;

    /// <summary>
    /// Class for the rewards window
    /// </summary>
    /// <param name='theManager'>
    /// </param>
    /// <param name='theForm'>
    /// </param>
    public GuiFormRewards(GuiManager theManager, GuiFormController theForm)
    {
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;   // moving forms to the top forms container
        theCurrentForm = theForm.AccessCurrentForm;       // pass this to other form

        ShowFormLoad(sFormName, true);
        SetupEvents();
        SetUpStoreSlideItems();

        // disable confirmation screen
        theConfirmContainer = GetGuiItem(sConfirmContainer);
        theStarTotal = GetGuiItem(sTotalStars).GetComponent<TextMesh>();

        // Starts hidden; it is shown only after a reward slot is tapped, which also records
        // nItemNumber.
        theConfirmContainer.gameObject.SetActiveRecursively(false);
        if (theStarTotal)
        {
            // Star count is read once at open and is not refreshed after a reward is given.
            theStarTotal.text = "Total Stars: " + MissionManager.Instance.GetStarCount();
        }

        GameManager.PauseGame();
    }

    /// <summary>
    /// no need now
    /// </summary>
    protected override void SetupEvents()
    {
        // mandatory
        base.SetupEvents();
    }

    /// <summary>
    /// update functions
    /// </summary>
    public override void Update()
    {
        StateChange();
    }

    /// <summary>
    /// All state changing functions go in here manue controller will not get choice
    /// </summary>
    private void StateChange()
    {
    }

    //=============================================================
    // OVERIDE THESE FUNCTIONS
    //------------------------------

    /// <summary>
    /// Adds mouse click events up status
    /// </summary>
    /// <param name="theObject"></param>
    /// <param name="nIndex"></param>
    public override void ClickUp(GameObject theObject, int nIndex)
    {
        switch (theObject.name)
        {
            case sBtnClose:
                theGuiManager.GuiForm = new GuiFormMainMenu(theGuiManager, this);
                Sound.PlayCloseBttnSound();
                break;

            // Slot buttons are instantiated clones, so their names carry the "(Clone)" suffix.
            case sBtnUse + sCloned:
                theConfirmContainer.gameObject.SetActiveRecursively(true);
                nItemNumber = nIndex;
                Sound.PlayGenericBttnSound();
                break;

            case sBtnNo:
                theConfirmContainer.gameObject.SetActiveRecursively(false);
                Sound.PlayCloseBttnSound();
                break;

            case sBtnYes:

                // Guards Yes when no slot was tapped yet; nItemNumber keeps the last slot after No
                // or Yes, so a later Yes without a new tap reuses it.
                if (nItemNumber > -1)
                {
                    GiveRewardItem(nItemNumber);
                    theRewardButtons.SetItemStatus(nItemNumber);
                }

                theConfirmContainer.gameObject.SetActiveRecursively(false);
                Sound.PlayOpenBttnSound();
                break;
        }
    }

    /// <summary>
    /// adds mouse clicks move status
    /// </summary>
    /// <param name="theObject"></param>
    /// <param name="nIndex"></param>
    public override void ClickDown(GameObject theObject, int nIndex)
    {
    }

    /// <summary>
    /// adds mouse clicks exit status
    /// </summary>
    /// <param name="theObject"></param>
    /// <param name="nIndex"></param>
    public override void ClickExit(GameObject theObject, int nIndex)
    {
    }

    /// <summary>
    /// This is for the slider top get the reward list to display
    /// </summary>
    private void SetUpStoreSlideItems()
    {
        // only create list is current objetc is valid
        Transform theParentObject = GetGuiItem(sScrollList);
        // Without the scroll list object, theRewardsListItems and theRewardButtons stay null and a
        // later Yes would throw.
        if (null != theParentObject)
        {
            theRewardsListItems = RewardManager.Instance().GetRewardList();

            ObderexUIListButton thePrefab = Resources.Load("Prefabs/Forms_Elements/RewardSlotItem", typeof(ObderexUIListButton)) as ObderexUIListButton;

            SlideItems theSlideParms = new SlideItems();
            theSlideParms.theSlideBar = theParentObject;
            theSlideParms.thePrefabButton = thePrefab;
            theSlideParms.theForm = theCurrentForm.GetComponent<GuiItemContainer>();
            theSlideParms.nNumElements = theRewardsListItems.Count;
            theSlideParms.eDirection = SlideItems.eSlideDirection.Vertical;
            // Gap between slot buttons in the vertical list.
            theSlideParms.fDistance = 0.05f;

            theRewardButtons = new UISlideRewardList(theRewardsListItems, theSlideParms);
        }
    }

    private void GiveRewardItem(int nIndex)
    {
        // nIndex comes from the tapped slot and must be within theRewardsListItems.
        RewardsData theItem = theRewardsListItems[nIndex];

        // Checked in order: consumable first, then path unlock; an item with both only gets the
        // consumable.
        if (null != theItem.theConsumableReward)
        {
            string sLoadPath = GetConsumbleLoadPath(theItem);

            Debug.Log(sLoadPath);
            // Called twice, so one consumable reward gives two of that item to the player.
            StoreItems.Instance.GiveItemToPlayerReward(sLoadPath);
            StoreItems.Instance.GiveItemToPlayerReward(sLoadPath);
        }
        else if (theItem.thePathReward != PlayerProgressionPath.PlayerProgressionPathType.NoSpecial)
        {
            StoreItems.Instance.UnlockItem(theItem.thePathReward);
        }
        else if (theItem.IsMasterBadge)
        {
        }
    }

    private string GetConsumbleLoadPath(RewardsData theItem)
    {
        // Matches the exact runtime type, so a subclass of any listed type falls through to an
        // empty path.
        System.Type theTypeToCheck = theItem.theConsumableReward.GetType();
        string sNewPath = string.Empty;

        if (theTypeToCheck == typeof(AutoEvo))
        {
            sNewPath = (string)GlobalManager.GetDefaults().consumables.autoEvoConsumableDefaults.PrefabResourcesPath.Clone();
        }
        else if (theTypeToCheck == typeof(Catalyzer))
        {
            sNewPath = (string)GlobalManager.GetDefaults().consumables.catalyzerConsumableDefaults.PrefabResourcesPath.Clone();
        }
        else if (theTypeToCheck == typeof(Chemo))
        {
            sNewPath = (string)GlobalManager.GetDefaults().consumables.chemoConsumableDefaults.PrefabResourcesPath.Clone();
        }
        else if (theTypeToCheck == typeof(Chemotaxis))
        {
            sNewPath = (string)GlobalManager.GetDefaults().consumables.chemotaxisConsumableDefaults.PrefabResourcesPath.Clone();
        }
        else if (theTypeToCheck == typeof(Devolution))
        {
            sNewPath = (string)GlobalManager.GetDefaults().consumables.devolutionConsumableDefaults.PrefabResourcesPath.Clone();
        }
        else if (theTypeToCheck == typeof(Mitosis))
        {
            sNewPath = (string)GlobalManager.GetDefaults().consumables.mitosisConsumableDefaults.PrefabResourcesPath.Clone();
        }
        else if (theTypeToCheck == typeof(Regenerator))
        {
            sNewPath = (string)GlobalManager.GetDefaults().consumables.regeneratorConsumableDefaults.PrefabResourcesPath.Clone();
        }

        // Empty when the type is not one of the listed consumables.
        return sNewPath;
    }
};
