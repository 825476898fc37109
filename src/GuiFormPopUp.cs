using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// this class simply is a child form which needs to activated from
/// another form
/// </summary>
public class GuiFormPopUp : GuiFormController
{
    /// <summary>
    /// Different bg for form for popup
    /// </summary>
    public enum eFormBG
    {
        Small,
        Large,
        None
    }

    /// <summary>
    /// these names are for the finding objects in th scene and texts
    /// </summary>
    private const string sFormName = "Form_PopUp";

    public const string sPopUpCenterText = "PopUpCenterText";
    public const string sPopUpTopText = "PopupTopText";
    public const string sBtnPopUpClose = "BtnPopUpClose";

    /// <summary>
    /// changed mostly by the popup form
    /// </summary>
    public const string sPopUpCenter = "PopUpCenter";

    public const string sPopUpTop = "PopUpTop";
    public const string sPopUpPlacement = "PopUpPlacement";
    public const string sTutorialString1 = "You Picked up an item. Click the tab at bottom to open inventory.";

    /// <summary>
    /// This is a container which holds the current message
    /// to put up on the form
    /// </summary>
    private string sOneMessage = string.Empty;

    private eFormBG theFormType = eFormBG.None;

    private TextMesh thePopupCenterText;

    private TextMesh thePopupTopText;
    private Transform thePopUpTop;
    private Transform thePopUpCenter;
    private Transform thePopUpPlacement;

    /// <summary>
    /// Start after object is grabbed from the main form
    ///
    /// sMessage - popup message to display to user
    ///
    /// theBG - the type of pop up to display, full window, top only, or close only
    ///
    /// theItemsToShow - these items are for the StoreMore purchaes before
    ///                  going back to store form
    /// </summary>
    /// <param name='theManager'>
    /// </param>
    /// <param name='theForm'>
    /// </param>
    public GuiFormPopUp(GuiManager theManager, GuiFormController theForm, string sMessage, eFormBG theBG, List<FormImportItem> theItemsToShow)
    {
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;   // moving forms to the top forms container
        theCurrentForm = theForm.AccessCurrentForm;       // pass this to other form

        // The form must be loaded before SetupEvents and before any GetGuiItem lookup, since the
        // lookups search the loaded form.
        ShowFormLoad(sFormName, false);
        SetupEvents();

        // get the popup btn text
        sOneMessage = sMessage;
        theFormType = theBG;

        // main placement
        thePopUpPlacement = GetGuiItem(sPopUpPlacement);

        // Must run before PlaceGuiItems, which writes to thePopupCenterText fetched here; Small
        // also reads sOneMessage, so that field is set first.
        SetUpBackground(theBG);
        PlaceGuiItems(sOneMessage, theBG, theItemsToShow);
    }

    protected override void SetupEvents()
    {
        // mandatory
        base.SetupEvents();
    }

    public override void Update()
    {
    }

    /// <summary>
    /// Activate the form
    /// </summary>
    /// <param name="eTheBG">The type of background.</param>
    private void SetUpBackground(eFormBG eTheBG)
    {
        thePopUpCenter = GetGuiItem(sPopUpCenter);
        thePopUpTop = GetGuiItem(sPopUpTop);
        thePopupTopText = GetGuiItem(sPopUpTopText).GetComponent<TextMesh>();
        thePopupCenterText = GetGuiItem(sPopUpCenterText).GetComponent<TextMesh>();

        // Only Large pauses the game; Small and None leave it running, yet both close handlers
        // unpause, so closing a Small or None popup also unpauses a game paused elsewhere.
        switch (eTheBG)
        {
            // Large shows only the center panel and loads no item icons in PlaceGuiItems.
            case eFormBG.Large:
                // activate the BG only
                GameManager.PauseGame();
                thePopUpCenter.gameObject.SetActiveRecursively(true);
                thePopUpTop.gameObject.SetActiveRecursively(false);
                break;

            // Small shows the top strip and closes itself on the ClosePopupWindow event rather
            // than needing the close button.
            case eFormBG.Small:
                // close the BG
                thePopUpCenter.gameObject.SetActiveRecursively(false);
                thePopUpTop.gameObject.SetActiveRecursively(true);
                SetUpTimedPopUp();
                break;

            case eFormBG.None:
                // close the BG
                thePopUpCenter.gameObject.SetActiveRecursively(false);
                thePopUpTop.gameObject.SetActiveRecursively(false);
                break;
        }
    }

    /// <summary>
    /// creates object and sets the position and texture
    /// </summary>
    /// <param name="sButtonMessage">String message to set to the center popup</param>
    private void PlaceGuiItems(string sButtonMessage, eFormBG theBG, List<FormImportItem> theGuiItems)
    {
        // create item
        if (null != theGuiItems)
        {
            // Icons are created only for Small and None; a Large popup ignores theItemsToShow. A
            // null list is allowed and just skips icon creation.
            if (theBG == eFormBG.Small)
            {
                foreach (FormImportItem items in theGuiItems)
                {
                    CreateTempPopUpObject(items);
                }
            }
            else if (theBG == eFormBG.None)
            {
                foreach (FormImportItem items in theGuiItems)
                {
                    CreateTempPopUpObject(items);
                }
            }
        }

        // set button messages
        thePopupCenterText.text = sButtonMessage;
    }

    /// <summary>
    /// This function is for temp objects in form that aren't managed by gui item container
    /// Prefab uses alignment script.
    /// Destroyed when leaving form
    /// </summary>
    /// <param name="theItem"></param>
    private void CreateTempPopUpObject(FormImportItem theItem)
    {
        // The item is first zeroed under the placement so that only x and y come from thePosition;
        // z stays at the parent's plane.
        GameObject tempObject = (GameObject)  GameObject.Instantiate(Resources.Load("Prefabs/Forms/Items/PopUpItem", typeof(GameObject)));
                    tempObject.transform.parent = thePopUpPlacement;
                    tempObject.transform.localPosition = Vector3.zero;
                    Vector3 v = tempObject.transform.localPosition;
                    v.x = theItem.thePosition.x;
                    v.y = theItem.thePosition.y;
                    tempObject.transform.localPosition = v;
                    // Assigning material creates a per-object instance from the item's material.
                    tempObject.renderer.material = theItem.theMaterial;
        // testing alignment use
        if (theItem.IsUsingAlignmentScript)
        {
            // The prefab is expected to carry AlignedObject; without it this line yields null and
            // the next line throws.
            AlignedObject theObject = tempObject.GetComponent<AlignedObject>();
            theObject.relativeTo = tempObject.transform.parent;
            theObject.horizontalGuide = theItem.theHorizontalGuide;
            theObject.verticalGuide = theItem.theVerticalGuide;

            theObject.horizontalPercentOffset = theItem.fHorizontalPercent;
            theObject.verticalPercentOffset = theItem.fVerticalPercent;
            theObject.Align();
            // Align may move z, so z is forced back to 0 to keep the icon on the popup plane.
            theObject.transform.localPosition = new Vector3(theObject.transform.localPosition.x, theObject.transform.localPosition.y, 0.0f);
        }
    }

    /// <summary>
    /// Sets gui item for pop up window only
    /// </summary>
    private void SetUpTimedPopUp()
    {
        // Subscribes on every Small popup; ClosePopUp unsubscribes it, and a popup already removed
        // does not close the one shown then.
        GuiListener.Instance.evnt_ClosePopupWindow += new GuiListener.GuiEventHandlerNoParameters(ClosePopUp);
        Player.PlayerStartPopUp(7);

        if (null != thePopupTopText)
        {
            // Wraps the message for the top strip, passing 300 and 25 to TruncateAndInsertNewLine.
            thePopupTopText.text = HelperResize.TruncateAndInsertNewLine(sOneMessage, 300, 25);
        }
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
            case sBtnPopUpClose:
                GameManager.UnPauseGame();
                FindFormAndRemove(this.GetType());
                break;
        }
    }

    /// <summary>
    /// Adds mouse click events down status
    /// </summary>
    /// <param name="theObject"></param>
    /// <param name="nIndex"></param>
    public override void ClickDown(GameObject theObject, int nIndex)
    {
        // Only None popups close on press-down; other types wait for ClickUp, so a None popup
        // handles the close button on both down and up.
        if (theFormType == eFormBG.None)
        {
            switch (theObject.name)
            {
                case sBtnPopUpClose:
                    GameManager.UnPauseGame();
                    FindFormAndRemove(this.GetType());
                    break;
            }
        }
    }

    /// <summary>
    /// Only way to get out is the close button
    /// </summary>
    /// <param name="theObject"></param>
    /// <param name="nIndex"></param>
    public override void ClickExit(GameObject theObject, int nIndex)
    {
    }

    /// <summary>
    /// Clians out the popup
    /// </summary>
    private void ClosePopUp()
    {
        GuiListener.Instance.evnt_ClosePopupWindow -= ClosePopUp;
        if (theGuiManager.GuiMultipleForm.Contains(this))
        {
            FindFormAndRemove(this.GetType());
        }
    }

    //=============================================================
    // ADD MORE FORM FUNCTIONS B
    //====================================

    /// <summary>
    /// Loads prefab items into the form
    /// </summary>
    /// <param name="sMessage"></param>
    private void LoadIconsForFirstTutorial(string sMessage)
    {
        // Icons appear only when the message matches this exact tutorial string; any wording
        // change to sTutorialString1 must match callers.
        if (sMessage == sTutorialString1)
        {
            // Positions are world coordinates, not local to the form, since parenting happens
            // after instantiation.
            GameObject item = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Forms/Items/GenericConsumable", typeof(GameObject)), new Vector3(3.6f, -2.8f, -7), theCurrentForm.localRotation);
            item.transform.parent = theCurrentForm;

            GameObject item2 = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Forms/Items/GenericPickup", typeof(GameObject)), new Vector3(-3.6f, -2.8f, -7), theCurrentForm.localRotation);
            item2.transform.parent = theCurrentForm;
        }
    }

    //============================================
    //      Custom classes for popups
    //==========================================

    public class FormImportItem
    {
        public Vector3 thePosition;
        public float fHorizontalPercent;
        public float fVerticalPercent;
        private bool bIsUsingAlignmentScript;
        public HORIZONTAL_GUIDE theHorizontalGuide = HORIZONTAL_GUIDE.CENTER;
        public VERTICAL_GUIDE theVerticalGuide = VERTICAL_GUIDE.MIDDLE;
        public Material theMaterial;

        /// <summary>
        /// Plain placement: only x and y of theVec are used, and alignment is off.
        /// </summary>
        public FormImportItem(Material theMat, Vector3 theVec)
        {
            this.theMaterial = theMat;
            this.thePosition = theVec;
            bIsUsingAlignmentScript = false;
        }

        /// <summary>
        /// Aligned placement: the guides and percents drive AlignedObject; theVec is still applied
        /// first as the starting position.
        /// </summary>
        public FormImportItem(Material theMat, Vector3 theVec, HORIZONTAL_GUIDE theHorGuide, float fHorizontalPercent, VERTICAL_GUIDE theVertGuide, float fVerticalPercent)
        {
            this.theMaterial = theMat;
            this.thePosition = theVec;
            this.theHorizontalGuide = theHorGuide;
            this.fHorizontalPercent = fHorizontalPercent;
            this.theVerticalGuide = theVertGuide;
            this.fVerticalPercent = fVerticalPercent;
            bIsUsingAlignmentScript = true;
        }

        public bool IsUsingAlignmentScript
        {
            get { return bIsUsingAlignmentScript; }
        }
    }
};
