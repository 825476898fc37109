/*
 * Shows the closing form and handles the listener's end-game event in two steps: the first event
 * reveals the end message, and the next one moves to the credits form.
 */
using UnityEngine;

public class GuiFormToBeContinued : GuiFormController
{
    const string sFormName = "Form_ToBeContinued";
    public const string sTransEnd = "ToBeOrNotToBe";

    ///***** CONSTRUCTOR ******///
    public GuiFormToBeContinued(GuiManager theManager, GuiFormController theForm)
    {
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;
        theCurrentForm = theForm.AccessCurrentForm;

        ShowFormLoad(sFormName, true);
        SetupEvents();

        // The end message starts hidden until the first end-game event.
        GetGuiItem(sTransEnd).gameObject.SetActiveRecursively(false);
        GameManager.UnPauseGame();
    }

    protected override void SetupEvents()
    {
        base.SetupEvents();
        GuiListener.Instance.evnt_EndGame += new GuiListener.GuiEventHandlerNoParameters(ShowMessage);
    }

    public override void Update()
    {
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

    private void ShowMessage()
    {
        GetGuiItem(sTransEnd).gameObject.SetActiveRecursively(true);
        // Removing with a new delegate works because delegates compare by target and method; after
        // this swap, the next end-game event calls ToCredits instead of showing the message again.
        GuiListener.Instance.evnt_EndGame -= new GuiListener.GuiEventHandlerNoParameters(ShowMessage);
        GuiListener.Instance.evnt_EndGame += new GuiListener.GuiEventHandlerNoParameters(ToCredits);
    }

    private void ToCredits()
    {
        theGuiManager.GuiForm = new GuiFormCredits(theGuiManager, this);
    }
}
