/*
 * Shows the start form and hands off to the safe form once the player first moves. The first
 * constructor builds from a bare form container and shows the loading text; the second replaces
 * another form and hides that text. Both unpause the game, and while the form is up each Update
 * refreshes the player's arrows.
 */
using UnityEngine;

public class GuiFormStartScreen : GuiFormController
{
    const string sFormName = "Form_Start";
    const string sLoadingName = "Loading...";
    Vector3 vPlayerStartPosition;
    ///***** CONSTRUCTOR ******///
    public GuiFormStartScreen(Transform theFormContainer, GuiManager theManager)
    {
        theGuiManager = theManager;
        this.theFormContainer = theFormContainer;

        ShowFormLoad(sFormName, true);
        SetupEvents();

        GetGuiItem(sLoadingName).gameObject.SetActiveRecursively(true); 

        GameManager.UnPauseGame();
    }

    public GuiFormStartScreen(GuiManager theManager, GuiFormController theForm)
    {
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;
        theCurrentForm = theForm.AccessCurrentForm;

        ShowFormLoad(sFormName, true);

        Debug.Log(theCurrentForm);

        SetupEvents();

        GetGuiItem(sLoadingName).gameObject.SetActiveRecursively(false);

        GameManager.UnPauseGame();
    }

    protected override void SetupEvents()
    {
        base.SetupEvents();

        // GoIntoGame runs on the listener's player-moved event and swaps in GuiFormSafe.
        GuiListener.Instance.evnt_PlayerMoved += new GuiListener.GuiEventHandlerNoParameters(GoIntoGame);
    }

    public override void Update()
    {
        Player.SetArrowsByPlayer();
    }

    public override void ClickUp(GameObject theObject, int nIndex)
    {
    }

    public override void ClickDown(GameObject theObject, int nIndex)
    {
    }

    public override void ClickExit(GameObject theObject, int nIndex)
    {
    }

	//Initiate the game
	public void GoIntoGame()
	{
        theGuiManager.GuiForm = new GuiFormSafe(theGuiManager, this);
	}
}
