/*
 * Base class for UI forms built from prefabs in a Resources folder. A subclass constructor copies
 * the container and current form from the previous controller, calls ShowFormLoad to instantiate
 * and parent its own prefab, then calls SetupEvents to index that prefab's named items and hook
 * this instance onto the GuiListener singleton's events. GetGuiItem then finds items by GameObject
 * name. Pop-up and boss-bar requests that arrive through those events add extra controllers to the
 * GuiManager's GuiMultipleForm list, but only when none of that exact type is listed. The removal
 * helpers destroy a listed form's object and drop it from the list.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// For all UI that is shaped with our forms
/// </summary>
public abstract class GuiFormController
{
   
    #region VARIABLES

    #region Constants

	/// <summary>
	/// Resources path prefix for whole-form prefabs; FindFormLoad appends the form name, so
	/// Form_Credits loads Prefabs/Forms/Form_Credits.
	/// </summary>
	private const string sRootDirectory = "Prefabs/Forms/";
    /// <summary>
    /// Prefix for smaller prefabs placed inside forms; subclasses append a prefab name to it.
    /// </summary>
    protected const string sRootDirectortFormElements = "Prefabs/Forms_Elements/";
    #endregion
    #region Protected

    protected GuiManager    theGuiManager;
    protected Transform     theFormContainer;
    protected Transform     theCurrentForm;
    protected Queue         theFormsWaiting = new Queue();

    #endregion
    #region PrivateVariables

    private Transform           [] theRawFormItems;
    /// <summary>
    /// Named items keyed by GameObject name and filled by SetupEvents, so GetGuiItem depends on
    /// SetupEvents having run first.
    /// </summary>
    private Hashtable           theGuiElements;

    #endregion

    #endregion

    #region MAIN_METHODS

    /// <summary>
    /// Abstract methods 
    /// </summary>
    public abstract void Update();
    public abstract void ClickUp(GameObject theObject, int nIndex);
    public abstract void ClickDown(GameObject theObject, int nIndex);
    public abstract void ClickExit(GameObject theObject, int nIndex);

    #region Setup

    /// <summary>
    /// Sets up the form
    /// </summary>
    protected virtual void SetupEvents()
    {
        // Reads the item list from the GuiItemContainer on theCurrentForm, so ShowFormLoad must
        // already have set theCurrentForm to the new prefab.
        theRawFormItems = theCurrentForm.GetComponent<GuiItemContainer>().theGuiItems;
        theGuiElements  = new Hashtable(theRawFormItems.Length);
        if( null != theRawFormItems && theRawFormItems.Length > 0)
        {
            foreach(Transform item in theRawFormItems)
            {
                if(null != item)
                {
                    // Keys are GameObject names, and Hashtable.Add throws if two items share a
                    // name, so names within one form must be unique.
                    theGuiElements.Add(item.name, item);
                }
            }
        }
     
        // Each controller instance adds its own handlers to the shared listener, so a click
        // reaches every subscribed form, and each ClickUp shown filters by object name.
        GuiListener.Instance.evnt_ButtonUp  += ClickUp;
        GuiListener.Instance.evnt_ButtonDown+= ClickDown;
        GuiListener.Instance.evnt_ButtonExit += ClickExit;
        GuiListener.Instance.evnt_OpenGenericPopUpWindow += PopUpWindow;
        GuiListener.Instance.evnt_DisplayBossHealth += BossHealthBar;
        GuiListener.Instance.evnt_KillGenericPopUp +=KillPopUp;
    } 

    #endregion

    #region Getters

    /// <summary>
    /// gets access of the main container
    /// </summary>
    public Transform AccessFormContainer
    {
        get{ return theFormContainer;}
        set{ theFormContainer = value;}
    }

    /// <summary>
    /// Gets the access curent form object
    /// </summary>
    public Transform AccessCurrentForm
    {
        get{ return theCurrentForm;}
        set{ theCurrentForm = value;}
    }

    /// <summary>
    /// Gets an item
    /// </summary>
    public Transform GetGuiItem(string sItemName)
    {
        // Unknown names log a warning and return null, so callers that chain GetComponent on the
        // result need the item to exist in the prefab.
        if( theGuiElements.ContainsKey(sItemName))
        {
            return (Transform)theGuiElements[sItemName] ;
        }
        Debug.LogWarning(sItemName+"gui item not found");
        return null;

    }

    #endregion

    #region Cloaks

    /// <summary>
    /// sets up the form string
    /// </summary>
    private Transform FindFormLoad(string sFormName)
    {
        return (Transform) GameObject.Instantiate(Resources.Load(sRootDirectory + sFormName , typeof(Transform)));

    }

    /// <summary>
    /// When bDestroyForms is true, every child of the container is destroyed and the listener and
    /// the multi-form list are reset before the new prefab is added. When it is false, the new form
    /// is layered beside the existing ones.
    /// </summary>
    public void ShowFormLoad(string sFormName, bool bDestroyForms)
    {
        if (null != theFormContainer && bDestroyForms)
        {
            // Unity defers Destroy to the end of the frame, so childCount and the child indexes
            // stay stable during this loop.
            for (int i = 0; i < theFormContainer.childCount; i++)
            {
                GameObject.Destroy(theFormContainer.GetChild(i).gameObject);
            }
            GuiListener.Instance.BaseCleanup();
            theGuiManager.GuiMultipleForm = new List<GuiFormController>();
        }
        Transform newForm = FindFormLoad(sFormName);
        // Parenting first and then zeroing localPosition puts the new form at the container's
        // origin; the container itself is moved to z = 4 on every load.
        newForm.parent = theFormContainer;
        theCurrentForm = newForm;
        theCurrentForm.localPosition = new Vector3(0, 0, 0);
        theFormContainer.localPosition = new Vector3(0, 0, 4.0f);
    }

    #endregion
    #region Setup Methods

    private void PopUpWindow(string sMessage, GuiFormPopUp.eFormBG theBGType, List<GuiFormPopUp.FormImportItem> theFormItems)
    {
        bool bFound = false;
        // The comparison is by exact type, so a repeated pop-up request while a GuiFormPopUp is
        // listed is ignored.
        foreach (GuiFormController form in theGuiManager.GuiMultipleForm)
        {
            if (typeof(GuiFormPopUp) == form.GetType())
            {
                bFound = true;
            }
        }
        if (!bFound)
        {
            theGuiManager.GuiMultipleForm.Add(new GuiFormPopUp(theGuiManager, this, sMessage, theBGType, theFormItems));
        }
    }

    private void BossHealthBar()
    {
        bool bFound = false;
        // Same single-instance rule as PopUpWindow, applied to GuiFormBoss.
        foreach (GuiFormController form in theGuiManager.GuiMultipleForm)
        {
            if (typeof(GuiFormBoss) == form.GetType())
            {
                bFound = true;
            }
        }
        if (!bFound)
        {
            theGuiManager.GuiMultipleForm.Add(new GuiFormBoss(theGuiManager, this));
        }
    }

    /// <summary>
    /// Destroys the scene object of a listed controller whose runtime type equals theFormType and
    /// removes that entry from GuiMultipleForm.
    /// </summary>
    protected void FindFormAndRemove(Type theFormType)
    {
        for (int i = 0; i < theGuiManager.GuiMultipleForm.Count; i++)
        {
            if (theFormType == theGuiManager.GuiMultipleForm[i].GetType())
            {
                GameObject.Destroy(theGuiManager.GuiMultipleForm[i].AccessCurrentForm.gameObject);
                theGuiManager.GuiMultipleForm.RemoveAt(i);
            }

        }
    }

    /// <summary>
    /// Same removal as FindFormAndRemove with the type fixed to GuiFormPopUp, driven by the
    /// listener's kill event.
    /// </summary>
    private void KillPopUp()
    {
        for (int i = 0; i < theGuiManager.GuiMultipleForm.Count; i++)
        {
            if (typeof(GuiFormPopUp) == theGuiManager.GuiMultipleForm[i].GetType())
            {
                GameObject.Destroy(theGuiManager.GuiMultipleForm[i].AccessCurrentForm.gameObject);
                theGuiManager.GuiMultipleForm.RemoveAt(i);
            }

        }
    }
    #endregion
    #endregion
}
