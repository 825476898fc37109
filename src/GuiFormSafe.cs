using UnityEngine;

/// <summary>
/// Start up the hud for the main game play
/// </summary>
public class GuiFormSafe : GuiFormController
{
    /// <summary>
    /// local strings used in switches
    /// </summary>
    private const string sFormName = "Form_Safe";

    private const string sBtnAccounts = "Btn_AccountsSafe";
    private const string sBtnForum = "Btn_ForumSafe";
    private const string sBtnSettings = "Btn_SettingsSafe";
    private const string sBtnMissions = "Btn_RewardsSafe";
    private const string sBtnStore = "Btn_StoreSafe";
    private const string sBtnHighScores = "Btn_HighScoresSafe";
    private const string sLeftMove = "Btn_Move";
    private const string sRightMove = "Btn_Shoot";
    private const string sSplash = "SplashScreen";
    private const string sCenterButton = "CenterButtonsSafe";
    private const string sBtnMoreGames = "Btn_MoreGames";

    /// <summary>
    /// Passed as the Tapjoy currency id for the free offers wall.
    /// </summary>
    private const string sDummyCurrencyID = "YOUR_TAPJOY_CURRENCY_ID";

    /// <summary>
    /// Player start postion for this game
    /// </summary>
    private Vector3 vPlayerStartPosition;

    private Vector3 fPlayerOriginalPos = Vector3.zero;
    private Vector3 vLastShift = Vector3.zero;
    private Transform theLeftSide;
    private Transform theRightSide;

    //toggle the popup info
    private bool bPopupOnOff;

    private Vector3 theOffsetSplash;
    private Vector3 theOffsetButtons;
    private Vector3 theOffsetLeft;
    private Vector3 theOffsetRight;

    /// <summary>
    /// Class for single player hud window
    /// </summary>
    /// <param name='theManager'>
    /// </param>
    /// <param name='theForm'>
    /// </param>
    public GuiFormSafe(GuiManager theManager, GuiFormController theForm)
    {
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;   // moving forms to the top forms container
        theCurrentForm = theForm.AccessCurrentForm;       // pass this to other form

        ShowFormLoad(sFormName, true);
        SetupEvents();
        // Resetting the player pauses the game, so the unpause below must come after it.
        GameManager.PlayerReset();

        // PLayer gets paused from reset, unpause it to get safe form working
        GameManager.UnPauseGame();

        // set stuff up
        // for showing and hiding popup
        bPopupOnOff = System.Convert.ToBoolean(PlayerPrefs.GetInt("PopupSetting", 1));
        theLeftSide = GetGuiItem(sLeftMove);
        theRightSide = GetGuiItem(sRightMove);

        // change size on mentory ipad 3
        if (FormHudInput.IsScaleNob())
        {
            Vector3 theScale = theLeftSide.localScale;
            theScale.x *= FormHudInput.LARGE_SCREEN_CONTROLLER_MOD;
            theScale.y *= FormHudInput.LARGE_SCREEN_CONTROLLER_MOD;
            theLeftSide.localScale = theScale;

            theScale = theRightSide.localScale;
            theScale.x *= FormHudInput.LARGE_SCREEN_CONTROLLER_MOD;
            theScale.y *= FormHudInput.LARGE_SCREEN_CONTROLLER_MOD;
            theRightSide.localScale = theScale;
        }

        // Baseline for OffsetGuiItem: GUI shifts are measured from the player x position at form
        // load.
        fPlayerOriginalPos = Player.PlayerXPos();

        // Captured after scaling but before any shift, so offsets always apply to the starting
        // layout, not to the last shifted one.
        theOffsetSplash = GetGuiItem(sSplash).localPosition;
        theOffsetButtons = GetGuiItem(sCenterButton).localPosition;
        theOffsetLeft = GetGuiItem(sLeftMove).localPosition;
        theOffsetRight = GetGuiItem(sRightMove).localPosition;

        //set startin popup status
        if (bPopupOnOff)
        {
            theLeftSide.gameObject.SetActiveRecursively(true);
            theRightSide.gameObject.SetActiveRecursively(true);
        }
        else
        {
            theLeftSide.gameObject.SetActiveRecursively(false);
            theRightSide.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// This requires adding specific events
    /// </summary>
    protected override void SetupEvents()
    {
        // mandatory
        base.SetupEvents();

        // Setup specific events for gui here
        GuiListener.Instance.evnt_PlayerMovedToLeftRoom += GoIntoGame;
        GuiListener.Instance.evnt_PlayerMovedToNonLeftRoom += GoIntoGame;
        GuiListener.Instance.evnt_CloseLeftInputButton += LeftClosed;
        GuiListener.Instance.evnt_CloseRightInputButton += RightClosed;
        GuiListener.Instance.evnt_MoveGuiItemsRelativeToPlayer += OffsetGuiItem;
    }

    /// <summary>
    /// Update this form code
    /// </summary>
    public override void Update()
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
            case sBtnAccounts:
                Sound.PlayGenericBttnSound();
                theGuiManager.GuiForm = new GuiFormAccounts(theGuiManager, this);
                break;

            case sBtnForum:
                Sound.PlayGenericBttnSound();
                GeneralPlugins.LoadWebPage(GlobalManager.GetDefaults().theLink.sForumLink);
                AppControllerFlurryBinding.Flurry_trackEvent("VisitedForum");
                break;

            case sBtnMoreGames:
                Sound.PlayGenericBttnSound();
                // Opens the Tapjoy offer wall; no form change happens, so the hub stays active.
                TapJoyPlugInManager.Instance.ShowOffersFree(sDummyCurrencyID);
                break;

            case sBtnSettings:
                Sound.PlayGenericBttnSound();
                theGuiManager.GuiForm = new GuiFormSettings(theGuiManager, this);
                break;

            case sBtnMissions:
                Sound.PlayGenericBttnSound();
                theGuiManager.GuiForm = new GuiFormRewards(theGuiManager, this);
                break;

            case sBtnHighScores:
                Sound.PlayGenericBttnSound();
                theGuiManager.GuiForm = new GuiFormHighScoresMain(theGuiManager, this);
                break;

            case sBtnStore:
                Sound.PlayGenericBttnSound();
                AppControllerFlurryBinding.Flurry_trackEvent("VisitedStore");
                theGuiManager.GuiForm = new GuiFormStoreMain(theGuiManager, this);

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
    /// Referenced when player input calls gui web page functions
    /// The purpose is to remove the left and right inputs,
    /// and go into game fullscreen.
    ///
    /// Icons will appear underneath the input area
    /// </summary>
    public void GoIntoGame()
    {
        theGuiManager.GuiForm = new GuiFormPlayerHud(theGuiManager, this);
    }

    /// <summary>
    /// Referenced when player input calls gui web page functions
    /// The purpose is to remove the left and right inputs,
    /// and go into the purchases section
    /// </summary>
    public void OpenStore()
    {
        theGuiManager.GuiForm = new GuiFormStoreMain(theGuiManager, this);
    }

    /// <summary>
    /// listener for popup on off
    /// </summary>
    private void LeftClosed()
    {
        theLeftSide.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// listener for popup on off
    /// </summary>
    private void RightClosed()
    {
        theRightSide.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// listener for when the player moves so gui is locked on the screen
    /// </summary>
    private void OffsetGuiItem(Vector3 nShift)
    {
        // Skips repositioning when the shift equals the last one seen.
        if (vLastShift != nShift)
        {
            Vector3 theSP = theOffsetSplash;
            Vector3 theB = theOffsetButtons;

            Vector3 theL = theOffsetLeft;
            Vector3 theR = theOffsetRight;

            // Moves items opposite to the player's move from its start; e.g. start x 2 and player
            // at 5 gives −3, so each item shifts 3 left.
            nShift.x = fPlayerOriginalPos.x - nShift.x;
            theSP.x += nShift.x;
            theB.x += nShift.x;

            theL.x += nShift.x;
            theR.x += nShift.x;

            nShift.y = fPlayerOriginalPos.y - nShift.y;
            theSP.y += nShift.y;
            theB.y += nShift.y;

            theL.y += nShift.y;
            theR.y += nShift.y;

            GetGuiItem(sSplash).localPosition = theSP;
            GetGuiItem(sCenterButton).localPosition = theB;
            GetGuiItem(sLeftMove).localPosition = theL;
            GetGuiItem(sRightMove).localPosition = theR;
        }
        // Stores the converted delta rather than the raw input, so the equality test above
        // compares unlike values and usually repositions each time.
        vLastShift = nShift;
    }
};
