using UnityEngine;

/// <summary>
/// Boss health
/// </summary>
public class GuiFormBoss : GuiFormController
{
    private const string sFormName = "Form_Boss";

    private const string sHealthBar = "HealthContainerBoss";
    private Transform theHealthBarTrans;
    private MeshRenderer theHealthRenderer;

    //
    // Setup the Forms
    //
    public GuiFormBoss(GuiManager theManager, GuiFormController theForm)
    {
        theGuiManager = theManager;
        theFormContainer = theForm.AccessFormContainer;
        theCurrentForm = theForm.AccessCurrentForm;

        // Unlike the accounts form, this form is loaded with false as its second argument.
        ShowFormLoad(sFormName, false);
        SetupEvents();

        // Setup MeshRenderer
        theHealthBarTrans = GetGuiItem(sHealthBar);
        // Expects the bar renderer to be the first child of the health container.
        theHealthRenderer = theHealthBarTrans.transform.GetChild(0).GetComponent<MeshRenderer>();

        // Make the healthbar green at the outset
        if (null != theHealthBarTrans)
            theHealthRenderer.material.SetColor("_Color", Color.green);
    }

    protected override void SetupEvents()
    {
        base.SetupEvents();

        // When the player dies or is devolved
        GuiListener.Instance.evnt_PlayerDied += DestroyBossHealth;

        // Event to close off boss health meter
        GuiListener.Instance.evnt_CloseBossHealthMeter += DestroyBossHealth;

        // Updating the Boss's Health
        GuiListener.Instance.evnt_UpdateBosssHealth += HealthChange;
    }

    //
    // Update
    //
    public override void Update()
    {
    }

    //
    // Mouse Events that don't happen 
    public override void ClickUp(GameObject theObject, int nIndex)
    {
    }

    //
    // ClickDown
    //
    public override void ClickDown(GameObject theObject, int nIndex)
    {
    }

    //
    // ClickExit
    //
    public override void ClickExit(GameObject theObject, int nIndex)
    {
    }

    //
    // Destroy the Boss's Healh
    //
    private void DestroyBossHealth()
    {
        // Don't listen anymore
        GuiListener.Instance.evnt_PlayerDied -= DestroyBossHealth;
        GuiListener.Instance.evnt_CloseBossHealthMeter -= DestroyBossHealth;
        GuiListener.Instance.evnt_UpdateBosssHealth -= HealthChange;
        // All three handlers are removed before the form is removed, so later boss events no
        // longer reach this form.
        FindFormAndRemove(typeof(GuiFormBoss));
    }

    // Update the Health of the Boss
    public void HealthChange(int nCurrentHealth, int nMaxHealth, Color theColor)
    {
        // Get current health
        float fCurrent = (float)nCurrentHealth / (float)nMaxHealth;

        // Calculate current damage pulled
        float fRegCurrentHealth = 1f - fCurrent;

        // Apply scaling to current health
        Vector2 theV2 = theHealthRenderer.material.GetTextureOffset("_MainTex");
        // The texture is scrolled by the fraction of health lost. Example: 30 of 120 health gives
        // 0.25 remaining, so the offset is 0.75.
        theV2.x = fRegCurrentHealth;
        theHealthRenderer.material.SetTextureOffset("_MainTex", theV2);
        theHealthRenderer.material.SetColor("_Color", theColor);
    }
}
