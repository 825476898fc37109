/*
 * A settings screen lets the player mute or unmute three sound categories and switch popup info on
 * or off. The constructor loads the form, reads the saved popup flag and shows each button's
 * current state. It caches the three sound buttons' parts in static arrays and pauses the game.
 * ClickUp sends each button to a toggle: sound buttons pass a category index to
 * ToggleSettingsButton, and the popup button flips the flag and saves it. Close opens the main
 * menu form.
 */
using System;
using UnityEngine;

/// <summary>
/// Settings form for the sound categories and popups
/// </summary>
public class GuiFormSettings : GuiFormController
{
    /// <summary>
    /// local strings used in switches
    /// </summary>
    private const string sFormName = "Form_Settings";

    private const string sBtnClose = "Btn_Close";
    private const string sBtnMusic = "Btn_Music";
    private const string sBtnAmbient = "Btn_Ambient";
    private const string sBtnFX = "Btn_FX";
    private const string sBtnPopups = "Btn_PopupInfo";
    private const string sPopUpSetting = "PopupSetting";

    /// <summary>
    /// These arrays are static, so all instances share them; they are filled only when entry 0
    /// compares to null, and later forms reuse those references.
    /// </summary>
    private static TextMesh[] SettingsBtn = new TextMesh[3];
    private static Transform[] OnStateTexture = new Transform[3];
    private static Transform[] OffStateTexture = new Transform[3];
    /// <summary>
    /// The array order sets the category index used everywhere in this class: 0 Music, 1 FX, 2
    /// Ambient. The same index builds the button name ("Btn_" + "FX" gives sBtnFX) and is passed to
    /// Sound.
    /// </summary>
    private string[] Settings = new string[3] { "Music", "FX", "Ambient" };

    private bool bPopupOnOff = true;

    /// <summary>
    /// Class for the settings window
    /// </summary>
    /// <param name='theManager'>
    /// </param>
    /// <param name='theForm'>
    /// </param>
    public GuiFormSettings(GuiManager theManager, GuiFormController theForm)
    {
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;   // moving forms to the top forms container
        theCurrentForm = theForm.AccessCurrentForm;       // pass this to other form

        ShowFormLoad(sFormName, true);
        SetupEvents();

        // toggle for pop up warnings
        bPopupOnOff = System.Convert.ToBoolean(PlayerPrefs.GetInt(sPopUpSetting, 1));
        Debug.Log(bPopupOnOff);

        // set buttons off (tests)
        GetGuiItem(sBtnPopups).transform.FindChild("Normal").gameObject.SetActiveRecursively(false);
        GetGuiItem(sBtnAmbient).transform.FindChild("Normal").gameObject.SetActiveRecursively(false);
        GetGuiItem(sBtnFX).transform.FindChild("Normal").gameObject.SetActiveRecursively(false);
        GetGuiItem(sBtnMusic).transform.FindChild("Normal").gameObject.SetActiveRecursively(false);

        // The same three changes DecidePopupStatus makes when turning popups off, so the button
        // matches the saved flag.
        if (!bPopupOnOff)
        {
            GetGuiItem(sBtnPopups).transform.FindChild("Description").GetComponent<TextMesh>().text = "Popups Off";
            GetGuiItem(sBtnPopups).transform.FindChild("Normal").gameObject.SetActiveRecursively(true);
            GetGuiItem(sBtnPopups).transform.FindChild("Down").gameObject.SetActiveRecursively(false);
        }

        // This runs after ShowFormLoad because it finds the buttons with GameObject.Find, which
        // only returns active objects in the scene.
        UpdateSettingsButtonDisplay();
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

            case sBtnMusic:
                ToggleSettingsButton(0);
                Sound.PlayGenericBttnSound();
                break;

            case sBtnAmbient:
                // Ambient is index 2 and FX is index 1, following the Settings array order rather
                // than the order of these cases.
                ToggleSettingsButton(2);
                Sound.PlayGenericBttnSound();
                break;

            case sBtnFX:
                ToggleSettingsButton(1);
                Sound.PlayGenericBttnSound();
                break;

            case sBtnPopups:
                DecidePopupStatus();
                Sound.PlayGenericBttnSound();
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

    //=============================================================
    // FUNCTIONS INSIDE THIS CLASS
    //------------------------------

    /// <summary>
    /// Grab all the objects gui items
    /// </summary>
    private void UpdateSettingsButtonDisplay()
    {
        if (null == SettingsBtn[0])
        {
            for (int i = 0; i < Settings.Length; i++)
            {
                // Each button is found three times, once for its label, once for its "Down" child
                // and once for its "Normal" child.
                SettingsBtn[i] = GameObject.Find("Btn_" + Settings[i]).transform.FindChild("Description").GetComponent<TextMesh>();
                OnStateTexture[i] = GameObject.Find("Btn_" + Settings[i]).transform.FindChild("Down");
                OffStateTexture[i] = GameObject.Find("Btn_" + Settings[i]).transform.FindChild("Normal");
            }
        }

        for (int i = 0; i < Settings.Length; i++)
        {
            // Only muted categories are changed here. An unmuted button keeps its prefab label,
            // with "Down" still shown from the constructor.
            if (SettingsBtn[i] && Sound.IsMuted(i))
            {
                SettingsBtn[i].text = Settings[i] + " Off";
                OffStateTexture[i].gameObject.SetActiveRecursively(true);
                OnStateTexture[i].gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Toggle settings buttons
    /// </summary>
    /// <param name="nIndex"></param>
    private void ToggleSettingsButton(int nIndex)
    {
        // Indices outside 0 to 2 do nothing.
        if (0 <= nIndex && Settings.Length > nIndex)
        {
            if (SettingsBtn[nIndex])
            {
                // The current state is read from the label text. For example "Music On" contains
                // "On", so it becomes "Music Off", the "Normal" texture is shown, the category is
                // muted and 0 is saved. "Music Off" does not contain "On", so it goes the other
                // way and 1 is saved.
                bool bIsOn = SettingsBtn[nIndex].text.Contains("On");
                SettingsBtn[nIndex].text = (bIsOn == true) ? Settings[nIndex] + " Off" : Settings[nIndex] + " On";
                OffStateTexture[nIndex].gameObject.SetActiveRecursively((bIsOn == true) ? true : false);
                OnStateTexture[nIndex].gameObject.SetActiveRecursively((bIsOn == true) ? false : true);
                if (bIsOn)
                {
                    Sound.SetCategoryMute(nIndex, true);
                    Sound.UpdateSoundPlayerPrefs(nIndex, 0);
                }
                else
                {
                    Sound.SetCategoryMute(nIndex, false);
                    Sound.UpdateSoundPlayerPrefs(nIndex, 1);
                }
            }
        }
    }

    /// <summary>
    /// Toggle the popup info
    /// </summary>
    private void DecidePopupStatus()
    {
        if (bPopupOnOff)
        {
            GetGuiItem(sBtnPopups).transform.FindChild("Description").GetComponent<TextMesh>().text = "Popups Off";
            GetGuiItem(sBtnPopups).transform.FindChild("Normal").gameObject.SetActiveRecursively(true);
            GetGuiItem(sBtnPopups).transform.FindChild("Down").gameObject.SetActiveRecursively(false);
            bPopupOnOff = false;
        }
        else
        {
            GetGuiItem(sBtnPopups).transform.FindChild("Description").GetComponent<TextMesh>().text = "Popups On";
            GetGuiItem(sBtnPopups).transform.FindChild("Normal").gameObject.SetActiveRecursively(false);
            GetGuiItem(sBtnPopups).transform.FindChild("Down").gameObject.SetActiveRecursively(true);
            bPopupOnOff = true;
        }

        // True is stored as 1 and false as 0, under the same key the constructor reads and
        // GuiFormSafe reads.
        int nStatus = Convert.ToInt32(bPopupOnOff);
        PlayerPrefs.SetInt("PopupSetting", nStatus);
    }
};
