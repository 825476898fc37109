/*
 * Shows the store's main menu. Each filter button records its choice in the manager's eFilterSet
 * and opens GuiFormStore, whose constructor reads that value to pick its first tab. The game is
 * paused on entry and unpaused only by the close button, which returns to the HUD. The offers
 * button opens free offers and stays on this form.
 */
using UnityEngine;

public class GuiFormStoreMain : GuiFormController
{
    const string sFormName = "Form_StoreMain";
    public const string sBtnClose = "Btn_Close";
    public const string sBtnItem = "Btn_FilterConsumble";
    public const string sBtnPath = "Btn_FilterPath";
    public const string sBtnIAP = "Btn_FilterIAP";
    public const string sEvoPoints = "EvoPoints";
    public const string sBtnTJ = "Btn_FilterTJ";
    public const string sEvoPointString = "YOUR_TAPJOY_CURRENCY_ID"; 
    const string sEvoPointsTitle = "Evolution Points\n";
    TextMesh theEvoPoints;

    /// <summary>
    /// Local enum; the buttons below switch using GuiManager.eFilter instead.
    /// </summary>
    enum eFilter { Consumables, Paths, IAP};

    ///***** CONSTRUCTOR ******///
    public GuiFormStoreMain(GuiManager theManager, GuiFormController theForm)
    {
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;
        theCurrentForm = theForm.AccessCurrentForm;

        // The game is paused before the menu is loaded, so it is already stopped when the menu
        // appears.
        GameManager.PauseGame();
        ShowFormLoad(sFormName, true);
        SetupEvents();

        theEvoPoints = GetGuiItem(sEvoPoints).GetComponent<TextMesh>();

        // Shows the current point count under its title.
        theEvoPoints.text = sEvoPointsTitle + MissionManager.Instance.GetEvolutionPointCount().ToString();
    }

    protected override void SetupEvents()
    {
        base.SetupEvents();
    }

    public override void Update()
    {
        StateChange();
    }

    void StateChange()
    {
      
    }

    public override void ClickUp(GameObject theObject, int nIndex)
    {
        bool bClicketSound = false;
        switch (theObject.name)
        {
            case sBtnClose:
                GameManager.UnPauseGame();
                theGuiManager.GuiForm = new GuiFormPlayerHud(theGuiManager, this);
                Sound.PlayCloseBttnSound();
                break;
            case sBtnItem:
                // The filter has to be set before GuiFormStore is constructed, because its
                // constructor reads it to build the first tab.
                theGuiManager.eFilterSet = GuiManager.eFilter.Consumables;
                theGuiManager.GuiForm = new GuiFormStore(theGuiManager, this);
                bClicketSound = true;
                break;
            case sBtnPath:
                theGuiManager.eFilterSet = GuiManager.eFilter.Paths;
                theGuiManager.GuiForm = new GuiFormStore(theGuiManager, this);
                bClicketSound = true;
                break;
            case sBtnIAP:
                theGuiManager.eFilterSet = GuiManager.eFilter.IAP;
                theGuiManager.GuiForm = new GuiFormStore(theGuiManager, this);
                bClicketSound = true;
                break;
            case sBtnTJ:
                // Uses the same currency id constant as this class; no click sound plays for this
                // button.
                TapJoyPlugInManager.Instance.ShowOffersFree(sEvoPointString);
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
}
