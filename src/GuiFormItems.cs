/*
 * Runs an inventory bar of seven consumable item buttons inside a slide-out container. The
 * constructor loads the form, subscribes to listener events, caches each button transform and
 * parks the container below its start position. SetUpInventory counts the player's consumables by
 * concrete type, enables buttons that have stock, writes each count into the button's Text child
 * and hides the bar again. ClickUp routes button releases: tapping the container toggles it open
 * or closed, and tapping an item either opens help for that type or uses one and recounts. While
 * bMoveUp is set, Update keeps the container at its open position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

/// <summary>
/// Provides us a way to display the Items GUI and grab Values.
/// </summary>
public class GuiFormItems : GuiFormController
{
    #region Constants
    /// <summary>
    /// Names of scene objects that GetGuiItem looks up or that ClickUp compares against
    /// theObject.name; they must stay const to be used as switch case labels.
    /// </summary>
    private const string sFormName          = "Form_Items";
    private const string sItem              = "Item_Display";
    private const string sItemName          = "Item_Name";
    private const string sBtnClose          = "Btn_Close";
    private const string sBtnUse            = "InventorySlotItem";
    private const string sItemDescrip       = "Item_Description";
    private const string sItemTitle         = "Item_Title";
    private const string sScrollList        = "ScrollList";
    private const string sBtnAutoEvo        = "Btn_AutoEvo";
    private const string sBtnCatalyzer      = "Btn_Catalyzer";
    private const string sBtnChemo          = "Btn_Chemo";
    private const string sBtnChemotaxis     = "Btn_Chemotaxis";
    private const string sBtnDevolution     = "Btn_Devolution";
    private const string sBtnMitosis        = "Btn_Mitosis";
    private const string sBtnRegenerator    = "Btn_Regenerator";
    private const string sItemContainer     = "Items";
    private const string sBtnHelp           = "HelpButton";
    private const string sEnumeratorWait    = "TimePeriodForItemScreen";
    private const string sCloned            = "(Clone)";
    #endregion

    #region Change This
    public delegate void GuiEventHandlerNoParameter();
    #endregion
    
    #region PrivateMemberVariables
    /// <summary>
    /// Button transforms cached once in the constructor and reused by SetUpInventory and
    /// ReturnListofInventoryItems.
    /// </summary>
    Transform theBtnAutoEvo;
    Transform theBtnCatalyzer;
    Transform theBtnChemo;
    Transform theBtnChemotaxis;
    Transform theBtnDevolution;
    Transform theBtnMitosis;
    Transform theBtnRegenerator;
    Transform theItemContainer;
    
    /// <summary>
    /// The start position is where the container sits when open; the hide position is the same
    /// point moved down along y.
    /// </summary>
    Vector3 vStartPositionOfItems;
    Vector3 vHidePositionOfItems;
    
    /// <summary>
    /// True while the bar is open; Update reads it every frame and SetUpInventory resets it to
    /// false.
    /// </summary>
    bool bMoveUp = false;
    
    /// <summary>
    /// Filled once, in a fixed order that SetUpInventory relies on: index 0 AutoEvo, 1 Catalyzer, 2
    /// Chemo, 3 Chemotaxis, 4 Mitosis, 5 Regenerator, 6 Devolution, matching the slots of its count
    /// array.
    /// </summary>
    private List<ObderexUIButton> theListofInventory = new List<ObderexUIButton>();
    #endregion

    #region Methods Constructor
    /// <summary>
    /// Shares the container and current form of the given controller, loads the items form, and
    /// then looks up the buttons inside it.
    /// </summary>
    public GuiFormItems(GuiManager theManager, GuiFormController theForm)
    {
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;
        theCurrentForm = theForm.AccessCurrentForm;
        ShowFormLoad(sFormName, false);
		SetupEvents();
		
		#region Setup ButtonName Var
        theBtnAutoEvo = GetGuiItem(sBtnAutoEvo);
        theBtnCatalyzer = GetGuiItem(sBtnCatalyzer);
        theBtnChemo = GetGuiItem(sBtnChemo);
        theBtnChemotaxis = GetGuiItem(sBtnChemotaxis);
        theBtnDevolution = GetGuiItem(sBtnDevolution);
        theBtnMitosis = GetGuiItem(sBtnMitosis);
        theBtnRegenerator = GetGuiItem(sBtnRegenerator);
        theItemContainer = GetGuiItem(sItemContainer);
        #endregion
        
        vStartPositionOfItems = theItemContainer.localPosition;
        vHidePositionOfItems = vStartPositionOfItems;
        // The drop scales with the container's own y scale; for example a localScale.y of 2 moves
        // it 4.5 units below the start position.
        vHidePositionOfItems.y -= theItemContainer.localScale.y * 2.25f;
        theItemContainer.localPosition = vHidePositionOfItems;
        
        // Must run after the button lookups and the hide position are set, because SetUpInventory
        // reads both.
        SetUpInventory();
        
        // Registers a help form that takes this form as its parent controller.
        theGuiManager.GuiMultipleForm.Add(new GuiFormHelp(theGuiManager, this));
    }
	
    /// <summary>
    /// Each call adds handlers to the listener singleton, so the listener keeps a reference to this
    /// form and calls these methods on it when the events fire.
    /// </summary>
    protected override void SetupEvents()
    {
        base.SetupEvents();
		//Current We are Registering an Evolve Event for the Player Item Consumables.
        GuiListener.Instance.evnt_PlayerEvolved += new GuiListener.GuiEventHandlerOnePlayerOneInt(SetButton);
        GuiListener.Instance.evnt_AddItem += new GuiListener.GuiEventHandlerNoParameters(SetUpInventory);
        GuiListener.Instance.evnt_GetInventoryButtons += new GuiListener.GuiEventHandlerReturnTransform(ReturnListofInventoryItems);
        GuiListener.Instance.evnt_ChangeColorOnItemBar += new GuiListener.GuiEventHandlerNoParameters(ChageColor);
    }
    #endregion

    #region Methods General
    /// <summary>
    /// Put Update Code here. Code here reacts per frame.
    /// Be careful when using Vector3, Transform, and Instantiated Objects.
    /// </summary>
    public override void Update()
    {
        // Rewrites the position every frame while open, so any other movement of the container is
        // overridden until the bar closes.
        if (bMoveUp)
        {
            theItemContainer.localPosition = vStartPositionOfItems;
        }
    }

    /// <summary>
    /// Put your Menu Controls Here
    /// </summary>
    /// <param name="theObject"></param>
    /// <param name="nIndex"></param>
    public override void ClickUp(GameObject theObject, int nIndex)
    {
        // Routing depends on exact GameObject names, so renaming a scene object stops its case
        // from matching.
        switch (theObject.name)
        {
            // Allows us to Close This Form.
            case sBtnClose:
                Sound.PlayCloseBttnSound();
                break;

            case sBtnAutoEvo:
                Sound.PlayGenericBttnSound();
                // When SetupHelpMenu returns false, one item of this type is used and
                // SetUpInventory recounts, which also closes the bar. The six cases below follow
                // the same pattern.
                if (GuiListener.Instance.SetupHelpMenu(typeof(AutoEvo)) == false)
                {
                    Player.PlayerUseItem(AutoEvo.GetConsumableDefaults());
                    SetUpInventory();
                }
                break;

            case sBtnCatalyzer:
                Sound.PlayGenericBttnSound();
                if (GuiListener.Instance.SetupHelpMenu(typeof(Catalyzer)) == false)
                {
                    Player.PlayerUseItem(Catalyzer.GetConsumableDefaults());
                    SetUpInventory();
                }
                break;

            case sBtnChemo:
                Sound.PlayGenericBttnSound();
                if (GuiListener.Instance.SetupHelpMenu(typeof(Chemo)) == false)
                {
                    Player.PlayerUseItem(Chemo.GetConsumableDefaults());
                    SetUpInventory();
                }
                break;

            case sBtnChemotaxis:
                Sound.PlayGenericBttnSound();
                if (GuiListener.Instance.SetupHelpMenu(typeof(Chemotaxis)) == false)
                {
                    Player.PlayerUseItem(Chemotaxis.GetConsumableDefaults());
                    SetUpInventory();
                }
                break;

            case sBtnDevolution:
                Sound.PlayGenericBttnSound();
                if(GuiListener.Instance.SetupHelpMenu(typeof(Devolution)) == false)
                {
                    Player.PlayerUseItem(Devolution.GetConsumableDefaults());
                    SetUpInventory();
                }
                break;

            case sBtnMitosis:
                Sound.PlayGenericBttnSound();
                if (GuiListener.Instance.SetupHelpMenu(typeof(Mitosis)) == false)
                {
                    Player.PlayerUseItem(Mitosis.GetConsumableDefaults());
                    SetUpInventory();
                }
                break;

            case sBtnRegenerator:
                Sound.PlayGenericBttnSound();
                if (GuiListener.Instance.SetupHelpMenu(typeof(Regenerator)) == false)
                {
                    Player.PlayerUseItem(Regenerator.GetConsumableDefaults());
                    SetUpInventory();
                }
                break;

            case sItemContainer:
                // Opening calls SetUpInventory first, which moves the bar to the hide position and
                // clears bMoveUp. Setting bMoveUp afterwards lets Update move it to the open
                // position on the next frame.
                if (!bMoveUp)
                {
                    Sound.PlaySound(Sound.eSoundID.eItemSlideOpen, 0.4f, false, Sound.eChannels.eFX);
                    SetUpInventory();
                    bMoveUp = true;
                    GameManager.UnPauseGame();
                }
                else
                {
                    // Closing moves the bar down directly. Both branches unpause the game, and
                    // only this branch clears any help info that is showing.
                    Sound.PlaySound(Sound.eSoundID.eItemSlideClose, 0.4f, false, Sound.eChannels.eFX);
                    theItemContainer.localPosition = vHidePositionOfItems;
                    bMoveUp = false;
                    GameManager.UnPauseGame();
                    GuiListener.Instance.KillAllCurrentHelpInfo();
                }
                break;

			case sBtnHelp:
			    Sound.PlayGenericBttnSound();
				GuiListener.Instance.ToggleHelpScreenItem();
				break;
        }    
    }

    /// <summary>
    /// Put your Menu Code Here
    /// </summary>
    /// <param name="theObject"></param>
    /// <param name="nIndex"></param>
    public override void ClickDown(GameObject theObject, int nIndex)
    {

    }


    public override void ClickExit(GameObject theObject, int nIndex)
    {

    }

    /// <summary>
    /// In order to Set up any button properties we need, we
    /// are going to pass in or throw in a GameObject that represents
    /// the parent of the object that we are going to manipulate.
    /// </summary>
    public void SetButton(Player thePlayer, int nTierLevel)
    {
        theGuiManager.ShouldPlayerEvolve = true;
        theGuiManager.Evolver = PlayerEvolver.Instance(thePlayer);
    }
    
    public void UseItem(int nIndex)
    {
        
    }
    #endregion

    /// <summary>
    /// Rebuilds the bar from the player's current consumables: it resets every button, counts items
    /// per slot, enables slots that have stock, writes the counts into the labels and finally hides
    /// the bar.
    /// </summary>
    private void SetUpInventory()
    {
        // One counter per slot, using the same index order as theListofInventory.
        int[] aInventory = new int[7];
        List<ConsumableDefaults> inventory = Player.ReturnConsumbleList();
        // The button list is filled only on the first call; later calls reuse it.
        if(theListofInventory.Count == 0)
        {
            theListofInventory.Add(theBtnAutoEvo.GetComponent<ObderexUIButton>());
            theListofInventory.Add(theBtnCatalyzer.GetComponent<ObderexUIButton>());
            theListofInventory.Add(theBtnChemo.GetComponent<ObderexUIButton>());
            theListofInventory.Add(theBtnChemotaxis.GetComponent<ObderexUIButton>());
            theListofInventory.Add(theBtnMitosis.GetComponent<ObderexUIButton>());
            theListofInventory.Add(theBtnRegenerator.GetComponent<ObderexUIButton>());
            theListofInventory.Add(theBtnDevolution.GetComponent<ObderexUIButton>());
        }
        // Every button starts in the Custom state, so a slot with no items stays Custom while
        // stocked slots are switched to Normal below.
        foreach (ObderexUIButton button in theListofInventory)
        {
            button.SetState(ObderexUIButton.eState.Custom);
        }
        foreach (ConsumableDefaults cd in inventory)
        {
            // Compares the exact runtime type, so a subclass of one of these defaults types is not
            // counted in any slot.
            Type type = cd.GetType();
            if (type == typeof(AutoEvoConsumableDefaults))
            {
                aInventory[0]++;
                theListofInventory[0].SetState(ObderexUIButton.eState.Normal);
            }
            else if (type == typeof(CatalyzerConsumableDefaults))
            {
                aInventory[1]++;
                theListofInventory[1].SetState(ObderexUIButton.eState.Normal);
            }
            else if (type == typeof(ChemoConsumableDefaults))
            {
                aInventory[2]++;
                theListofInventory[2].SetState(ObderexUIButton.eState.Normal);
            }
            else if (type == typeof(ChemotaxisConsumableDefaults))
            {
                aInventory[3]++;
                theListofInventory[3].SetState(ObderexUIButton.eState.Normal);
            }
            else if (type == typeof(MitosisConsumableDefaults))
            {
                aInventory[4]++;
                theListofInventory[4].SetState(ObderexUIButton.eState.Normal);
            }
            else if (type == typeof(RegeneratorConsumableDefaults))
            {
                aInventory[5]++;
                theListofInventory[5].SetState(ObderexUIButton.eState.Normal);
            }
            else if (type == typeof(DevolutionConsumableDefaults))
            {
                aInventory[6]++;
                theListofInventory[6].SetState(ObderexUIButton.eState.Normal);
            }
        }
        // Labels show counts only for stocked slots; for example two Chemo and one Mitosis give
        // slot 2 the text "2", slot 4 the text "1", and empty text everywhere else.
        for (int i = 0; i < theListofInventory.Count; i++)
        {
            var text = (theListofInventory[i].transform.FindChild("Text")).GetComponent<TextMesh>();
            text.text = aInventory[i].ToString();
            if (aInventory[i] == 0)
            {
                text.text = string.Empty;
            }
        }        

        if (inventory.Count == 0)
        {
            for (int i = 0; i < theListofInventory.Count; i++)
            {
                var text = (theListofInventory[i].transform.FindChild("Text")).GetComponent<TextMesh>();
                text.text = string.Empty;
            }
        }
        // Every refresh leaves the bar closed, including the refresh that follows using an item.
        theItemContainer.localPosition = vHidePositionOfItems;
        bMoveUp = false;
    }

    /// <summary>
    /// Builds a new list on each call. Its order places Devolution before Mitosis, unlike the index
    /// order of theListofInventory.
    /// </summary>
    public List<Transform> ReturnListofInventoryItems()
    {
        List<Transform> inventory = new List<Transform>();
        inventory.Add(theBtnAutoEvo);
        inventory.Add(theBtnCatalyzer);
        inventory.Add(theBtnChemo);
        inventory.Add(theBtnChemotaxis);
        inventory.Add(theBtnDevolution);
        inventory.Add(theBtnMitosis);
        inventory.Add(theBtnRegenerator);
        return inventory;
    }

    /// <summary>
    /// Looks up the container again and plays its Animation component's default clip.
    /// </summary>
    private void ChageColor()
    {
        theItemContainer = GetGuiItem(sItemContainer);
        Animation anim = theItemContainer.GetComponent<Animation>();
        anim.Play();
    }
    
    /// <summary>
    /// Writes the item count into the title; for example 0 gives "No Items in Inventory", 1 gives
    /// "1 Item in Inventory" and 3 gives "3 Items in Inventory".
    /// </summary>
    private void DisplayTitle(int nAmount)
    {
        int nNumForItems = nAmount;
        Transform title = GetGuiItem(sItemTitle);
        if (nNumForItems == 0)
        {
            Debug.Log(title);
            title.GetComponent<TextMesh>().text = "No Items in Inventory";
        }
        else if (nNumForItems == 1)
        {
            title.GetComponent<TextMesh>().text = nNumForItems.ToString() + " Item in Inventory";
        }
        else
        {
            title.GetComponent<TextMesh>().text = nNumForItems.ToString() + " Items in Inventory";
        }
    }
	
	/// <summary>
	/// Does nothing unless a ScrollList object is found. Otherwise it builds a scrolling list of
	/// the player's consumables from a loaded button prefab and updates the title with the item
	/// count.
	/// </summary>
	private void SetUpSlideItems()
	{
        Transform slideBar = GetGuiItem(sScrollList);
        if (null != slideBar)
        {
            List<ConsumableDefaults> inventory = Player.ReturnConsumbleList();
				
            ObderexUIListButton theBtnUse = (ObderexUIListButton)Resources.Load("Prefabs/Forms_Elements/InventorySlotItem", typeof(ObderexUIListButton));
            SlideItems slideItem = new SlideItems();
            slideItem.theSlideBar = slideBar;
            slideItem.thePrefabButton = theBtnUse;
            slideItem.theForm = theCurrentForm.GetComponent<GuiItemContainer>();
            // One list element per consumable, spaced 2 units apart.
            slideItem.nNumElements = inventory.Count;
            slideItem.fDistance = 2f;
			
            new UISlideInventoryList(inventory, slideItem);
			DisplayTitle(inventory.Count);			
        }
	}
}
