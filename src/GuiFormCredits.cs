/*
 * Credits screen: loading it clears every other form and pauses the game, the close button returns
 * to the main menu, and the listener's end-game event switches to a GuiFormSafe.
 */
using UnityEngine;


/// <summary>
/// For the credits of the game 
/// </summary>
public class GuiFormCredits : GuiFormController
{

    #region VARIABLES

    #region Constants

    private const string sFormName = "Form_Credits";
    private const string sBtnClose = "Btn_Close";

    #endregion

    #endregion

    #region MAIN_METHODS

    /// <summary>
    /// Constructor
    /// </summary>
    public GuiFormCredits( GuiManager theManager ,GuiFormController theForm)
	{
		//Init vars
        theGuiManager = theManager;
        // Takes the container from the previous form so that ShowFormLoad parents the credits
        // prefab in the same place.
        theFormContainer= theForm.AccessFormContainer;
        theCurrentForm =  theForm.AccessCurrentForm;
        ShowFormLoad(sFormName,true);
        SetupEvents();
        GameManager.PauseGame();
	}

    #region Setup

    /// <summary>
    /// override
    /// </summary>
    protected override void SetupEvents()
    {
        base.SetupEvents();
        // Added after the base handlers; the end-game event then replaces this form with a
        // GuiFormSafe built from it.
        GuiListener.Instance.evnt_EndGame += ToStartScreen;
    }
    #endregion

    #region Updates

    /// <summary>
    /// Update
    /// </summary>
    public override void Update()
	{
		
	}

    /// <summary>
    /// Click an item
    /// </summary>
    public override void ClickUp(GameObject theObject, int nIndex)
    {
        switch (theObject.name)
        {
            case sBtnClose:
                {
                    // Forms switch by assigning a new controller to GuiForm; the main menu
                    // constructor receives this form so it can reuse its container.
                    theGuiManager.GuiForm = new GuiFormMainMenu(theGuiManager,this);
                    Sound.PlayCloseBttnSound();
                }
            break;
        }
        
    }
    public override void ClickDown(GameObject theObject, int nIndex)
    {
    }
    public override void ClickExit(GameObject theObject, int nIndex)
    {
    }

    #endregion
    #region Cloaks

    /// <summary>
    /// Start the game
    /// </summary>
    private void ToStartScreen()
    {
        theGuiManager.GuiForm = new GuiFormSafe(theGuiManager,this);
    }
    #endregion
    #endregion

}
