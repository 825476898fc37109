/*
 * Runs the store screen with three tabs: consumable items, unlockable paths and evolution point
 * purchases. The manager's eFilterSet chooses the opening tab, and MoveTapScreen rewrites it
 * whenever a tab is picked. Purchase code later reads it to know which list a slot index belongs
 * to. Each tab clears the scroll list and refills it from its own source list through
 * SetupSlideItems and a slide container. Clicking a slot stores its index and opens the confirm
 * window or, when points run short, the okay prompt. Yes then spends points, unlocks a path or
 * starts a platform purchase whose result arrives through IAPManager events.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuiFormStore : GuiFormController
{
    const string sFormName = "Form_Store";
    public const string sBtnClose = "Btn_Close";
    public const string sScrollList = "ScrollList";
    public const string sBtnYes = "Btn_Yes";
    public const string sBtnNo = "Btn_No";
    public const string sConfirmContainer = "ConfirmContainer";
    public const string sOkayPrompt = "OkayPrompt";
    public const string sBtnOK = "Btn_Okay";
    public const string sEvoPoints = "Txt_EvoPoint";
    public const string sTabEvolution = "TabEvolution";
    public const string sTabItems = "TabItems";
    public const string sTabTJ = "TabTapJoy";
    public const string sTabPathways = "TabPathways";
    public const string sIAPLoading = "LoadingIAP";
    public const string sBoughtAll = "Txt_BoughtAll";
    const string sBtnUse = "StoreSlotItem";
    const string sCloned = "(Clone)";
    const string sEvoPointsTitle = "Evolution Points\n";

    /// <summary>
    /// Tab identifiers used only by MoveTapScreen, which maps each one to the manager's own filter.
    /// </summary>
    enum eFilter { Items, Pathways, EvolutionPoint };

    Transform theConfirmContainer;
    Transform theOkayPrompt;
    TextMesh theEvoPoints;
    Transform theTransItems, theTransPathways, theTransIAPs, theTransTJ;
    Transform theLoadingIAP;
    Transform theBoughtAllText;
    Vector3 vOriginalPositon;

    /// <summary>
    /// Slide list of the active tab; replaced each time a tab is set up, and read by
    /// GetListOfButtons.
    /// </summary>
    UISlideContainer theSlideContainerObject;

    /// <summary>
    /// Index of the slot last clicked; while it is -1, DoConfirmPurchaseRequest runs no tab's
    /// purchase.
    /// </summary>
    int nItemNumber = -1;

    /// <summary>
    /// Source lists of the three tabs; a stored slot index points into whichever one matches
    /// eFilterSet.
    /// </summary>
    List<ConsumableDefaults> theConsumeList = new List<ConsumableDefaults>();
    List<SpecialDescription> theSpecialDescriptionList = new List<SpecialDescription>();
    List<IAPPurchaseLevels> theIAPLevel = new List<IAPPurchaseLevels>();

    public GuiFormStore(GuiManager theManager, GuiFormController theForm)
    {
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;
        theCurrentForm = theForm.AccessCurrentForm;

        ShowFormLoad(sFormName, true);
        SetupEvents();

        theTransItems = GetGuiItem(sTabItems);
        theTransIAPs = GetGuiItem(sTabEvolution);
        theTransPathways = GetGuiItem(sTabPathways);
        theTransTJ = GetGuiItem(sTabTJ);
        theLoadingIAP = GetGuiItem(sIAPLoading);
        theBoughtAllText = GetGuiItem(sBoughtAll);
        vOriginalPositon = theTransIAPs.localPosition;

        theBoughtAllText.gameObject.SetActiveRecursively(false);

        // The filter set before this form was created decides which list is built and which tab is
        // highlighted.
        switch (theGuiManager.eFilterSet)
        {
            case GuiManager.eFilter.Consumables:
                SetUpStoreSlideItemsConsumbles();
                MoveTapScreen(eFilter.Items);
                break;
            case GuiManager.eFilter.Paths:
                SetUpStoreSlideItemsPaths();
                MoveTapScreen(eFilter.Pathways);
                break;
            case GuiManager.eFilter.IAP:
                SetUpStoreSlideIAP();
                MoveTapScreen(eFilter.EvolutionPoint);
                break;
        }

        
        theConfirmContainer = GetGuiItem(sConfirmContainer);
        theOkayPrompt = GetGuiItem(sOkayPrompt);
        // The confirm, okay and loading prompts all start hidden; the points text shows the
        // current count under its title.
        theConfirmContainer.gameObject.SetActiveRecursively(false);
        theOkayPrompt.gameObject.SetActiveRecursively(false);
        theLoadingIAP.gameObject.SetActiveRecursively(false);
        theEvoPoints = GetGuiItem(sEvoPoints).GetComponent<TextMesh>();
        theEvoPoints.text = sEvoPointsTitle + MissionManager.Instance.GetEvolutionPointCount().ToString();
    }

    protected override void SetupEvents()
    {
        base.SetupEvents();
        // Lets the listener fetch the current slide buttons through GetListOfButtons.
        GuiListener.Instance.evnt_ReturnListButtons += new GuiListener.GuiEventHandlerReturnListButtons(GetListOfButtons);
    }

    public override void Update()
    {
        ShowHideSlideItems();
    }

    void ShowHideSlideItems()
    {
        if (theSlideContainerObject != null)
        {
            
        }
    }	

    public override void ClickUp(GameObject theObject, int nIndex)
    {
        bool bClicketSound = false;
        switch (theObject.name)
        {
            case sBtnClose:
                Sound.PlayCloseBttnSound();
                theGuiManager.GuiForm = new GuiFormPlayerHud(theGuiManager, this);
                break;
            // Slot instances carry the prefab name plus the clone suffix, so one case catches
            // every slot; nIndex is then used as the index into the active tab's list.
            case sBtnUse+sCloned:
                if (HaveEnoughPoints(nIndex))
                {
                    theConfirmContainer.gameObject.SetActiveRecursively(true);
                }

                else
                {
                    theOkayPrompt.gameObject.SetActiveRecursively(true);
                }
                // The index is stored in both branches for DoConfirmPurchaseRequest.
                nItemNumber = nIndex;
                bClicketSound = true;
                break;

            case sBtnNo:
                theConfirmContainer.gameObject.SetActiveRecursively(false);
                Sound.PlayCloseBttnSound();
                break;
            case sBtnYes:
                DoConfirmPurchaseRequest();
                theEvoPoints.text = sEvoPointsTitle + MissionManager.Instance.GetEvolutionPointCount().ToString();
                bClicketSound = true;
                break;
            case sBtnOK:
                theOkayPrompt.gameObject.SetActiveRecursively(false);
                bClicketSound = true;
                break;

            case sTabEvolution:
                SetUpStoreSlideIAP();
                MoveTapScreen(eFilter.EvolutionPoint);
                break;

            case sTabItems:
                SetUpStoreSlideItemsConsumbles();
                MoveTapScreen(eFilter.Items);
                break;

            case sTabPathways:
                SetUpStoreSlideItemsPaths();
                MoveTapScreen(eFilter.Pathways);
                break;

            case sTabTJ:
                // Opens free offers with a currency id; no sound plays and the tab filter is left
                // unchanged.
                TapJoyPlugInManager.Instance.ShowOffersFree("YOUR_TAPJOY_CURRENCY_ID");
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

    void SetUpStoreSlideItemsConsumbles()
    {
        // Hides the bought-all text, empties the list, then builds one slot per consumable from
        // StoreItems.
        theBoughtAllText.gameObject.SetActiveRecursively(false);
        ClearScrolList();
        Transform theScrolList = GetGuiItem(sScrollList);

        if (null != theScrolList)
        {
            theConsumeList = StoreItems.Instance.GetStoreConsumableList;

            SlideItems theSlideTemp = SetupSlideItems(theScrolList, theConsumeList.Count);
            theSlideContainerObject = new UISlideStoreList(theConsumeList, theSlideTemp);

            BoxCollider theBox = theSlideContainerObject.GetController.GetComponent<BoxCollider>();
            // The list controller's collider is widened ten times along x, keeping its height and
            // depth.
            theBox.size = new Vector3(theBox.size.x * 10, theBox.size.y, theBox.size.z);
        }
    }

    void SetUpStoreSlideIAP()
    {
        theBoughtAllText.gameObject.SetActiveRecursively(false);
        // Purchase events are reset here, before this tab adds its two handlers at the end of the
        // method.
        IAPManager.ResetPurchaseEvent();

        ClearScrolList();
        Transform theScrolList = GetGuiItem(sScrollList);

        if (null != theScrolList)
        {
            theIAPLevel = GlobalManager.GetDefaults().theIAPData;

            SlideItems theSlideTemp = SetupSlideItems(theScrolList, theIAPLevel.Count);
           
            theSlideContainerObject = new UISlideStoreIAPList(theIAPLevel, theSlideTemp);

          
            BoxCollider theBox = theSlideContainerObject.GetController.GetComponent<BoxCollider>();
            theBox.size = new Vector3(theBox.size.x * 10, theBox.size.y, theBox.size.z);
        }

        // PurchasedEvoPoints handles a reported purchase and Hide handles the close-waiting-prompt
        // event; both hide the loading item and reset the purchase events.
        IAPManager.evnt_CheckPurchase += new IAPManager.CheckPurchaseEventHandler(PurchasedEvoPoints);
        IAPManager.evnt_CloseWaitingPrompt += new IAPManager.CheckPurchaseEventHandler(Hide);
    }
   
    void SetUpStoreSlideItemsPaths()
    {
        theBoughtAllText.gameObject.SetActiveRecursively(false);
        ClearScrolList();
        Transform theScrolList = GetGuiItem(sScrollList);

        if (null != theScrolList)
        {
            // Fresh clones on every call, so the removals below leave the global defaults
            // untouched.
            theSpecialDescriptionList = new List<SpecialDescription>();
            foreach (SpecialDescription spDesc in GlobalManager.GetDefaults().theSpecialDescriptions)
            {
                theSpecialDescriptionList.Add((SpecialDescription)spDesc.Clone());
            }

            int nCount = theSpecialDescriptionList.Count;

            for (int i = 0; i < nCount; i++)
            {
                // Sneaker, Tank, Wall and already unlocked paths are dropped. After RemoveAt the
                // next entry moves into slot i, so i and nCount step back to recheck that slot:
                // with Tank then Blaster, Tank is removed at i 0, nCount becomes 1, i returns to 0
                // and Blaster is checked next.
                if(theSpecialDescriptionList[i].theType == PlayerProgressionPath.PlayerProgressionPathType.Sneaker  ||
                   theSpecialDescriptionList[i].theType == PlayerProgressionPath.PlayerProgressionPathType.Tank  ||
                    theSpecialDescriptionList[i].theType == PlayerProgressionPath.PlayerProgressionPathType.Wall  ||
                    SpecialSaves.Instance.GetUnlockStatus(theSpecialDescriptionList[i].theType))
                {
                    theSpecialDescriptionList.RemoveAt(i);
                    nCount--;
                    i--;
                }
            }

            SlideItems theSlideTemp = SetupSlideItems(theScrolList, theSpecialDescriptionList.Count);

            theSlideContainerObject = new UISlideStorePathList(theSpecialDescriptionList, theSlideTemp);

            // When no path is left in the list, the bought-all text is shown.
            if (theSlideContainerObject.GetSlideItems.Count == 0)
            {
                theBoughtAllText.gameObject.SetActiveRecursively(true);
            }

            BoxCollider theBox = theSlideContainerObject.GetController.GetComponent<BoxCollider>();
            theBox.size = new Vector3(theBox.size.x * 10, theBox.size.y, theBox.size.z);
        }
    }

    void ClearScrolList()
    {
        Transform theScrolList = GetGuiItem(sScrollList);

        if (null != theScrolList)
        {
            // The child count is read once before the loop; Object.Destroy takes effect only at
            // the end of the frame, so GetChild(i) still sees the original children.
            int nChildCount = theScrolList.childCount;
            for (int i = 0; i < nChildCount; i++)
            {
                Object.Destroy(theScrolList.GetChild(i).gameObject);
            }
        }
    }

    SlideItems SetupSlideItems(Transform theScrollContainer, int nNumberofElements)
    {
        // Every tab uses the same slot prefab from Resources; slots are laid out vertically 0.8
        // units apart.
        ObderexUIListButton thePrefab = (ObderexUIListButton)Resources.Load("Prefabs/Forms_Elements/StoreSlotItem", typeof(ObderexUIListButton));

        return new SlideItems()
        {
            theSlideBar = theScrollContainer,
            thePrefabButton = thePrefab,
            theForm = theCurrentForm.GetComponent<GuiItemContainer>(),
            nNumElements = nNumberofElements,
            eDirection = SlideItems.eSlideDirection.Vertical,
            fDistance = 0.8f
        };
    }

    void DoConfirmPurchaseRequest()
    {
        // Consumable purchase: the item is given first, then its cost from the stored list index
        // is removed.
        if ((int)theGuiManager.eFilterSet == (int)GuiManager.eFilter.Consumables  && nItemNumber > -1)
        {
            StoreItems.Instance.GiveItemToPlayer(nItemNumber);

            int nCost = theConsumeList[nItemNumber].EvolutionStarCost;
            MissionManager.Instance.RemoveEvolutionPoints(nCost);
        }

        // Path purchase: unlock, charge, then rebuild the path tab so paths that now report as
        // unlocked drop out of the list.
        if (theGuiManager.eFilterSet == GuiManager.eFilter.Paths && nItemNumber > -1)
        {
            StoreItems.Instance.UnlockItem(theSpecialDescriptionList[nItemNumber].theType);
            int nCount = theSpecialDescriptionList[nItemNumber].EvolutionStarCost;
            MissionManager.Instance.RemoveEvolutionPoints(nCount);

            SetUpStoreSlideItemsPaths();
        }

        // Starts the platform purchase with the Android id; points are granted later in
        // PurchasedEvoPoints, when a matching id comes back.
        if (theGuiManager.eFilterSet == GuiManager.eFilter.IAP && nItemNumber > -1 && theIAPLevel != null && IAPManager.theIAPInstance != null)
        {
            theLoadingIAP.gameObject.SetActiveRecursively(false);
            IAPManager.theIAPInstance.IAPPurchase(theIAPLevel[nItemNumber].IapStringAndroid);
        }
       
        // Whatever the tab, the confirm window closes and the points text is refreshed.
        theConfirmContainer.gameObject.SetActiveRecursively(false);
        theEvoPoints.text = sEvoPointsTitle + MissionManager.Instance.GetEvolutionPointCount().ToString();
    }

    bool HaveEnoughPoints(int nIndexNum)
    {
        // Returns whether the current count covers the cost at the index. For the purchase tab the
        // threshold is the count minus 20, so with 50 points it compares 50 with 30 and passes.
        int nCount = 0;
        switch (theGuiManager.eFilterSet)
        {
            case GuiManager.eFilter.Consumables:
                nCount = theConsumeList[nIndexNum].EvolutionStarCost;
                break;
            case GuiManager.eFilter.Paths:
                nCount = theSpecialDescriptionList[nIndexNum].EvolutionStarCost;
                break;
            default:
                nCount = MissionManager.Instance.GetEvolutionPointCount() - 20;
                break;
        }

        if (MissionManager.Instance.GetEvolutionPointCount() >= nCount)
        {
            return true;
        }
        return false;
    }

    public List<ObderexUIListButton> GetListOfButtons()
    {
        // Returns an empty list rather than null when no tab has been built yet.
        if (theSlideContainerObject != null)
        {
            return theSlideContainerObject.GetSlideItems;
        }
        return new List<ObderexUIListButton>();
    }

    void PurchasedEvoPoints(string sIAP)
    {
        // The returned id is checked against both platform ids of each level. A match grants that
        // level's EvolutionStarCost as points, refreshes the text and logs an analytics event.
        // Every level that does not match also hides the loading item, so it ends hidden whenever
        // the list has entries.
        foreach (IAPPurchaseLevels ip in theIAPLevel)
        {
            if (ip.IapStringiOS == sIAP || ip.IapStringAndroid == sIAP)
            {
                IAPManager.ResetPurchaseEvent();

                MissionManager.Instance.GiveEvolutionPoints(ip.EvolutionStarCost);
                theEvoPoints.text = sEvoPointsTitle + MissionManager.Instance.GetEvolutionPointCount().ToString();
                theLoadingIAP.gameObject.SetActiveRecursively(false);

                AppControllerFlurryBinding.Flurry_trackEvent("Purchased:" + sIAP);
            }

            else
            {
                 theLoadingIAP.gameObject.SetActiveRecursively(false); 
            }
        }
    }

    void Hide(string sMessage)
    {
        theLoadingIAP.gameObject.SetActiveRecursively(false);
        IAPManager.ResetPurchaseEvent();
    }

    void MoveTapScreen(eFilter theFilter)
    {

        // All three tab highlights are switched off; then only the chosen tab's first child
        // renderer is switched back on, and the manager's filter is set to match.
        theTransItems.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
        theTransPathways.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
        theTransIAPs.GetChild(0).GetComponent<MeshRenderer>().enabled = false;

        switch (theFilter)
        {
            case eFilter.Items:
                theTransItems.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
                theGuiManager.eFilterSet = GuiManager.eFilter.Consumables;
                break;
            case eFilter.Pathways:
                theTransPathways.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
                theGuiManager.eFilterSet = GuiManager.eFilter.Paths;
                break;
            case eFilter.EvolutionPoint:
                theTransIAPs.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
                theGuiManager.eFilterSet = GuiManager.eFilter.IAP;
                break;
        }
    }
}
