using UnityEngine;

/// <summary>
/// this class simply is a child form which needs to activated from
/// another form
/// </summary>
public class GuiFormReset : GuiFormController
{
    private const string sFormName = "Form_Reset";
    private const string sBtnYes = "Btn_Yes";
    private const string sBtnNo = "Btn_No";

    /// <summary>
    /// cLASS OVERIDE
    /// </summary>
    /// <param name='theManager'>
    /// </param>
    /// <param name='theForm'>
    /// </param>
    public GuiFormReset(GuiManager theManager, GuiFormController theForm)
    {
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;   // moving forms to the top forms container
        theCurrentForm = theForm.AccessCurrentForm;       // pass this to other form

        // Pauses here because the reset screen can be entered mid-game; either answer leaves
        // through GuiFormSafe, whose constructor unpauses.
        ShowFormLoad(sFormName, true);
        SetupEvents();

        // pause the game if you back the hell out
        GameManager.PauseGame();

        // reset the first time in boss check --- Will Restart Boss Tutorial on Next Boss Battle
        MissionManager.Instance.FirstTimeInBossRoom = false;
    }

    /// <summary>
    /// Start event listeners, when communincating between controllers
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

    /// <summary>
    /// Adds mouse click events up status
    /// </summary>
    /// <param name="theObject"></param>
    /// <param name="nIndex"></param>
    public override void ClickUp(GameObject theObject, int nIndex)
    {
        switch (theObject.name)
        {
            // Yes and No both reset the player and return to the hub; they differ only in the
            // sound played.
            case sBtnYes:
                Player.PlayerReset();
                theGuiManager.GuiForm = new GuiFormSafe(theGuiManager, this);
                Sound.PlayOpenBttnSound();
                break;

            case sBtnNo:
                Player.PlayerReset();
                theGuiManager.GuiForm = new GuiFormSafe(theGuiManager, this);
                Sound.PlayCloseBttnSound();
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
    }

    /// <summary>
    /// adds mouse clicks exit status
    /// </summary>
    /// <param name="theObject"></param>
    /// <param name="nIndex"></param>
    public override void ClickExit(GameObject theObject, int nIndex)
    {
    }
};
