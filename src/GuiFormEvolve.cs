/*
 * Evolve screen where the player spends evolve points on attack, defense or speed. The constructor
 * falls back to the player HUD when the GuiManager has no evolver. Otherwise it clears other
 * forms, loads its prefab, fills the stats and points text, shows a title and a model chosen from
 * the player's progression path, and pauses the game. Each use button calls the evolver and then
 * RefreshCurrentPoints. That method rewrites the text, hides a stat's button once the stat passes
 * the level cap, and unpauses and hands control back to the HUD when no points remain.
 */
using UnityEngine;


/// <summary>
/// For evolving the player
/// </summary>
public class GuiFormEvolve : GuiFormController
{
    #region VARIABLES

    #region Constants
    /// <summary>
    /// Item names are looked up in the prefab through GetGuiItem, so they must match GameObject
    /// names there.
    /// </summary>
    private const string sFormName = "Form_Evolve";
    private const string sItem = "Item_Display";
    private const string sItemName = "Item_Name";
    private const string sItemDescrip = "Item_Description";
    private const string sBtnClose = "Btn_Close";
    private const string sItemTitle = "Item_Title";
    private const string sCurrentEvo = "Evo_Current";
    private const string sBtnItemLeftUse = "Btn_ItemLeftUse";
    private const string sBtnItemRightUse = "Btn_ItemRightUse";
    private const string sBtnItemMiddleUse = "Btn_ItemMiddleUse";
    private const string sCurrentEvolvePoints = "EvolvePoints";
    private const string sSpawnLocation = "TheGuySpawn";

    /// <summary>
    /// Parents of the use buttons, which RefreshCurrentPoints hides once a stat exceeds nLevelCap.
    /// </summary>
    private const string sLeftButton = "LeftEvolve";
    private const string sMiddleButton = "MiddleEvolve";
    private const string sRightButton = "RightEvolve";

    private const string sCloned = "(Clone)";
    /// <summary>
    /// Levels above this value count as maxed: the stat's button is hidden and GetLevelStatus shows
    /// 20.
    /// </summary>
    private const int nLevelCap = 19;
    #endregion

    #region Private

    /// <summary>
    /// Stats line and points line, cached after SetupEvents so RefreshCurrentPoints can rewrite
    /// them.
    /// </summary>
    TextMesh theCurrentDescp;
    TextMesh theCurrentEvolvePointText;

    #endregion

    #endregion

    #region MAIN_METHODS

    /// <summary>
    /// Constructor
    /// </summary>
    public GuiFormEvolve(GuiManager theManager, GuiFormController theForm)
    {
        //Init vars
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;
        theCurrentForm = theForm.AccessCurrentForm;
        
        //IF not stop code and do error
        if (null == theGuiManager.Evolver)
        {
            // Without an evolver nothing is loaded: the game is unpaused and the HUD takes over,
            // built from the previous form rather than from this one.
            GameManager.UnPauseGame();
            Debug.LogWarning("No reference to the evolver switching back to hud");
            theGuiManager.GuiForm = new GuiFormPlayerHud(theGuiManager, theForm);
            return;
        }

        //Setup up base
        ShowFormLoad(sFormName, true);
        SetupEvents();
        
        // Both text meshes must be cached before RefreshCurrentPoints runs, because it writes to
        // them.
        theCurrentDescp = GetGuiItem(sCurrentEvo).GetComponent<TextMesh>();
        theCurrentEvolvePointText = GetGuiItem(sCurrentEvolvePoints).GetComponent<TextMesh>();
        // Refreshing already switches to the HUD when no evolve points remain; the title, model and
        // pause are then left out.
        RefreshCurrentPoints();
        if (theGuiManager.Evolver.GetCurrentEvolvePoints() <= 0)
        {
            return;
        }
        theCurrentEvolvePointText.text = "Current Evolve Points: " + theGuiManager.Evolver.GetCurrentEvolvePoints().ToString();

        Transform theTitle= GetGuiItem(sItemTitle);
        Transform theSpawn          = GetGuiItem(sSpawnLocation);
        // Uses Unity's bool conversion on Transform: the title and model are set only when both
        // items exist in the prefab.
        if (theTitle && theSpawn)
        {
            string sPath = Player.GetCurrentPath();
            // The Piercer path is titled Bouncer, matching the Form_Amoeba_Bouncer model that
            // GetAmoeba picks for it.
            if (sPath == PlayerProgressionPath.PlayerProgressionPathType.Piercer.ToString())
            {
                sPath = "Bouncer";
            }
            theTitle.GetComponent<TextMesh>().text = "Evolve\n" + sPath;
            GameObject theAmoeba = GetAmoeba();
            Vector3 theSpawnLocation = Vector3.zero;
            // The model sits at the spawn item's origin, offset by -0.2 on local z.
            theSpawnLocation.z = -.2f;
            theAmoeba.transform.parent = theSpawn;
            theAmoeba.transform.localPosition = theSpawnLocation;
        }
        // Pausing comes after the zero-points return above, so a form that closes itself at once
        // does not leave the game paused.
        GameManager.PauseGame();
    }

    #region Setup

    /// <summary>
    /// Setup form events
    /// </summary>
    protected override void SetupEvents()
    {
        base.SetupEvents();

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
    /// Select an item
    /// </summary>
    public override void ClickUp(GameObject theObject, int nIndex)
    {
        switch (theObject.name)
        {
            case sBtnClose:
                {
                    // Closing keeps ShouldPlayerEvolve set, unlike the zero-points path in
                    // RefreshCurrentPoints, which clears it.
                    theGuiManager.ShouldPlayerEvolve = true;
                    theGuiManager.GuiForm = new GuiFormPlayerHud(theGuiManager, this);
                }
                break;

            case sBtnItemLeftUse:
                {
                    Sound.PlayGenericBttnSound();
                    // Left is attack, right is defense and middle is speed. Each spend is followed
                    // by a refresh, so the text, the button visibility and the zero-points exit
                    // follow the new state.
                    theGuiManager.Evolver.Evolve(PlayerEvolver.eChoice.ATK);
                    RefreshCurrentPoints();
                }
                break;

            case sBtnItemRightUse:
                {
                    Sound.PlayGenericBttnSound();
                    theGuiManager.Evolver.Evolve(PlayerEvolver.eChoice.DEF);
                    RefreshCurrentPoints();
                }
                break;

            case sBtnItemMiddleUse:
                {
                    Sound.PlayGenericBttnSound();
                    theGuiManager.Evolver.Evolve(PlayerEvolver.eChoice.SPD);
                    RefreshCurrentPoints();
                }
                break;
        }

    }
    public override void ClickDown(GameObject theObject, int nIndex){}
    public override void ClickExit(GameObject theObject, int nIndex) { }

    #endregion  

    #region Cloaks

    /// <summary>
    /// Refresh that Current EvolvePoints
    /// </summary>
    private void RefreshCurrentPoints()
    {
        PlayerEvolver evolver = theGuiManager.Evolver;
        theCurrentEvolvePointText.text = "Current Evolve Points: " + evolver.GetCurrentEvolvePoints().ToString();
        theCurrentDescp.text = "Current Stats\nAttack: " + GetLevelStatus(evolver.GetPlayersCurrentAttackLevel(), nLevelCap) + "   Speed: " + GetLevelStatus(evolver.GetPlayersCurrentSpeedLevel(), nLevelCap) + "   Defense: " + GetLevelStatus(evolver.GetPlayersCurrentDefenseLevel(), nLevelCap);
        // At zero points the HUD replaces this form, but the cap checks below still run on this
        // form's items.
        if (theGuiManager.Evolver.GetCurrentEvolvePoints() <= 0)
        {
            GameManager.UnPauseGame();       
            theGuiManager.ShouldPlayerEvolve = false;
            theGuiManager.GuiForm = new GuiFormPlayerHud(theGuiManager, this);
             
        }
        // Example: with nLevelCap 19, an attack level of 20 passes the check and the left button's
        // object is deactivated along with its children; level 19 keeps it.
        if (evolver.GetPlayersCurrentAttackLevel() > nLevelCap)
        {
            GetGuiItem(sLeftButton).gameObject.SetActiveRecursively(false);
        }
        if (evolver.GetPlayersCurrentDefenseLevel() > nLevelCap)
        {
            GetGuiItem(sRightButton).gameObject.SetActiveRecursively(false);
        }
        if (evolver.GetPlayersCurrentSpeedLevel() > nLevelCap)
        {
            GetGuiItem(sMiddleButton).gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Gets the cap
    /// </summary>
    private string GetLevelStatus(int nCurrentLevel,int nMaxLevel)
    {
        // Example: nCurrentLevel 21 with nMaxLevel 19 shows "20", while 15 shows "15"; the "" +
        // int concatenation turns the number into text.
        if (nCurrentLevel > nMaxLevel)
        {
            return "20";
        }
        return "" + nCurrentLevel;
    }

    /// <summary>
    /// Returns a one-line label for the choice, or an empty string for values not listed.
    /// </summary>
    private string GetLevelUpgradeInfo(PlayerEvolver.eChoice theChoice)
    {
        string tempString = string.Empty;
        switch (theChoice)
        {
            case PlayerEvolver.eChoice.SPD:
                tempString = "Speed +1\n";
                break;

            case PlayerEvolver.eChoice.ATK:
                tempString = "Attack +1\n";
                break;

            case PlayerEvolver.eChoice.DEF:
                tempString = "Defense +1\n";
                break;
        }
        return tempString;
    }

    /// <summary>
    /// Gets The amoeba
    /// </summary>
    private GameObject GetAmoeba()
    {
        //Find model to use
        string sPathName = Player.GetCurrentPath();
        // Maps the path name from Player.GetCurrentPath to a model prefab under the form-elements
        // folder by comparing it with each enum value's name. Unknown names fall back to
        // Form_Amoeba_Basic, the same prefab used for NoSpecial.
        string sRoot = sRootDirectortFormElements;
        if (sPathName == PlayerProgressionPath.PlayerProgressionPathType.Blaster.ToString())
        {
            sRoot += "Form_Amoeba_Blaster";
        }
        else if (sPathName == PlayerProgressionPath.PlayerProgressionPathType.Fighter.ToString())
        {
            sRoot += "Form_Amoeba_Fighter";
        }
        else if (sPathName == PlayerProgressionPath.PlayerProgressionPathType.Keeper.ToString())
        {
            sRoot += "Form_Amoeba_Keeper";
        }
        else if (sPathName == PlayerProgressionPath.PlayerProgressionPathType.NoSpecial.ToString())
        {
            sRoot += "Form_Amoeba_Basic";
        }
        else if (sPathName == PlayerProgressionPath.PlayerProgressionPathType.Piercer.ToString())
        {
            sRoot += "Form_Amoeba_Bouncer";
        }
        else if (sPathName == PlayerProgressionPath.PlayerProgressionPathType.Reflector.ToString())
        {
            sRoot += "Form_Amoeba_Reflector";
        }
        else if (sPathName == PlayerProgressionPath.PlayerProgressionPathType.Rocker.ToString())
        {
            sRoot += "Form_Amoeba_Rocker";
        }
        else if (sPathName == PlayerProgressionPath.PlayerProgressionPathType.Seer.ToString())
        {
            sRoot += "Form_Amoeba_Seer";
        }
        else if (sPathName == PlayerProgressionPath.PlayerProgressionPathType.Shocker.ToString())
        {
            sRoot += "Form_Amoeba_Shocker";
        }
        else if (sPathName == PlayerProgressionPath.PlayerProgressionPathType.Sneaker.ToString())
        {
            sRoot += "Form_Amoeba_Sneaker";
        }
        else if (sPathName == PlayerProgressionPath.PlayerProgressionPathType.Sniper.ToString())
        {
            sRoot += "Form_Amoeba_Sniper";
        }
        else if (sPathName == PlayerProgressionPath.PlayerProgressionPathType.Stinger.ToString())
        {
            sRoot += "Form_Amoeba_Stinger";
        }
        else if (sPathName == PlayerProgressionPath.PlayerProgressionPathType.Tank.ToString())
        {
            sRoot += "Form_Amoeba_Tank";
        }
        else if (sPathName == PlayerProgressionPath.PlayerProgressionPathType.Wall.ToString())
        {
            sRoot += "Form_Amoeba_Wall";
        }
        else
        {
            sRoot += "Form_Amoeba_Basic";
        }
        
        
        // The clone is returned unparented; the constructor attaches it to the spawn item.
        return (GameObject)GameObject.Instantiate(Resources.Load(sRoot, typeof(GameObject)));
    }

    #endregion
    #endregion
}
