/*
 * Switches a three-tab depot panel between its skills, combat and shop lists. Awake finds the tab
 * buttons, their images and labels, the scroll view and the three content objects by name, then
 * selects the Skills tab. Setting State first restyles all three buttons through
 * ChangeButtonsGraphic, then shows only the matching content and points the ScrollRect at it.
 * Clicks routed to OnProcessUI set State from the clicked object's name. The two static tuning
 * values are not held by the panel; they are read and written through the shared RootBase.GP.Depot
 * data.
 */
using UnityEngine;
using UnityEngine.UI;

public class Depo : BaseBehaviour
{
    /// <summary>
    /// Tabs of the panel; each value has its own button, pair of sprites and scroll content object.
    /// </summary>
    public enum Estate
    {
        Skills,
        Combat,
        Shop
    };

    Estate mState;

    /// <summary>
    /// Sprites set in the Inspector, one pair per tab: the Enabled sprite marks the selected tab
    /// and the Disabled one marks the others. ChangeButtonsGraphic puts the chosen sprite both into
    /// the button's Image and into its SpriteState.
    /// </summary>
    public Sprite skillEnabledSpr = null;
    public Sprite skillDisabledSpr = null;
    public Sprite combatEnabledSpr = null;
    public Sprite combatDisabledSpr = null;
    public Sprite shopEnabledSpr = null;
    public Sprite shopDisabledSpr = null;

    /// <summary>
    /// Awake fills these by name lookup. ChangeButtonsGraphic uses all of them, so State can only
    /// be set once Awake has run these lookups.
    /// </summary>
    GameObject uiSkillGo = null;
    GameObject uiCombatGo = null;
    GameObject uiShopGo = null;
    Button uiSkillBtn = null;
    Button uiCombatBtn = null;
    Button uiShopBtn = null;
    Image uiSkillImg = null;
    Image uiCombatImg = null;
    Image uiShopImg = null;
    Text uiSkillTxt = null;
    Text uiCombatTxt = null;
    Text uiShopTxt = null;

    /// <summary>
    /// Label colors for the selected and unselected tabs, parsed from hex strings in Awake.
    /// </summary>
    Color32 enabledTxtColor;
    Color32 disabledTxtColor;

    ScrollRect scrollRect;
    /// <summary>
    /// These are public, but Awake overwrites all three with the objects found by name under this
    /// panel.
    /// </summary>
    public GameObject scrollContentSkills;
    public GameObject scrollContentCombat;
    public GameObject scrollContentShop;

    /// <summary>
    /// Static and backed by RootBase.GP.Depot, so the value is shared game data that can be read or
    /// set without any Depo instance.
    /// </summary>
    public static float LearningTimeDivider
    {
        set { RootBase.GP.Depot.LearningTimeDivider = value; }
        get { return RootBase.GP.Depot.LearningTimeDivider; }
    }

    public static float ExpProfitMultiplier
    {
        set { RootBase.GP.Depot.ExpProfitMultiplier = value; }
        get { return RootBase.GP.Depot.ExpProfitMultiplier; }
    }

    public Estate State
    {
        // The buttons are restyled first. Then exactly one content object is activated and made
        // the ScrollRect's content, because a ScrollRect scrolls a single RectTransform. Only
        // after that is mState updated.
        set
        {
            ChangeButtonsGraphic(value);
            if (value == Estate.Skills)
            {
                scrollContentSkills.SetActive(true);
                scrollContentCombat.SetActive(false);
                scrollContentShop.SetActive(false);
                scrollRect.content = scrollContentSkills.GetComponent<RectTransform>();
            }
            else if (value == Estate.Combat)
            {
                scrollContentSkills.SetActive(false);
                scrollContentCombat.SetActive(true);
                scrollContentShop.SetActive(false);
                scrollRect.content = scrollContentCombat.GetComponent<RectTransform>();
            }
            else if (value == Estate.Shop)
            {
                scrollContentSkills.SetActive(false);
                scrollContentCombat.SetActive(false);
                scrollContentShop.SetActive(true);
                scrollRect.content = scrollContentShop.GetComponent<RectTransform>();
            }

            // A value outside the three named tabs would leave the content unchanged but would
            // still be stored here.
            mState = value;
        }
        get { return mState; }
    }

    public override void Awake()
    {
        base.Awake();

        uiSkillGo = gameObject.FindInTree("BTN_DepotSkills");
        uiCombatGo = gameObject.FindInTree("BTN_DepotCombat");
        uiShopGo = gameObject.FindInTree("BTN_DepotShop");

        uiSkillBtn = uiSkillGo.GetComponent<Button>();
        uiCombatBtn = uiCombatGo.GetComponent<Button>();
        uiShopBtn = uiShopGo.GetComponent<Button>();

        uiSkillImg = uiSkillGo.GetComponent<Image>();
        uiCombatImg = uiCombatGo.GetComponent<Image>();
        uiShopImg = uiShopGo.GetComponent<Image>();

        uiSkillTxt = uiSkillGo.FindInTree<Text>("TXT_DepotSkills");
        uiCombatTxt = uiCombatGo.FindInTree<Text>("TXT_DepotCombat");
        uiShopTxt = uiShopGo.FindInTree<Text>("TXT_DepotShop");

        enabledTxtColor = GameElement.HexToColor32("6b2b06");
        disabledTxtColor = GameElement.HexToColor32("ccb192");

        scrollRect = gameObject.FindInTree<ScrollRect>("Scroll");

        scrollContentSkills = gameObject.FindInTree("ScrollContentSkills");
        scrollContentCombat = gameObject.FindInTree("ScrollContentCombat");
        scrollContentShop = gameObject.FindInTree("ScrollContentShop");

        // The first tab is set here rather than in Start, which runs only when the depot is first
        // shown and would overwrite a tab chosen before that (the store popup's Shop).
        State = Estate.Skills;
    }
    
    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// The clicked object's name selects the tab. The click sound plays for every object passed in,
    /// including ones that match none of the three buttons.
    /// </summary>
    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);

        if (go.name == "BTN_DepotSkills")
        {
            State = Estate.Skills;
        }
        else if (go.name == "BTN_DepotCombat")
        {
            State = Estate.Combat;
        }
        else if (go.name == "BTN_DepotShop")
        {
            State = Estate.Shop;
        }

        AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1f);
    }
    
	/// <summary>
	/// Restyles all three tab buttons for the given tab. The selected button gets its Enabled
	/// sprite and text color, the other two get their Disabled ones, and then the selected button
	/// is moved toward the end of the sibling list.
	/// </summary>
	private void ChangeButtonsGraphic(Estate state)
	{
        // SpriteState is a struct, so each assignment to a button's spriteState copies it. This
        // one local can be refilled for the next button without changing the previous button.
        SpriteState ss;
        ss = new SpriteState();

		if(state == Estate.Skills)
		{
            // The disabled, highlighted and pressed slots all get the same sprite, so hovering
            // over or pressing a tab does not change its look.
            ss.disabledSprite = skillEnabledSpr;
            ss.highlightedSprite = skillEnabledSpr;
            ss.pressedSprite = skillEnabledSpr;
            uiSkillBtn.spriteState = ss;
            uiSkillImg.sprite = skillEnabledSpr;
            uiSkillTxt.color = enabledTxtColor;

            ss.disabledSprite = combatDisabledSpr;
            ss.highlightedSprite = combatDisabledSpr;
            ss.pressedSprite = combatDisabledSpr;
            uiCombatBtn.spriteState = ss;
            uiCombatImg.sprite = combatDisabledSpr;
            uiCombatTxt.color = disabledTxtColor;

            ss.disabledSprite = shopDisabledSpr;
            ss.highlightedSprite = shopDisabledSpr;
            ss.pressedSprite = shopDisabledSpr;
            uiShopBtn.spriteState = ss;
            uiShopImg.sprite = shopDisabledSpr;
            uiShopTxt.color = disabledTxtColor;

            // Unity UI draws later siblings over earlier ones. Placing the selected button at
            // childCount - 2 draws it above the unselected buttons at indices 1 and 2.
            uiSkillGo.transform.SetSiblingIndex(gameObject.transform.childCount - 2);
            uiCombatGo.transform.SetSiblingIndex(1);
            uiShopGo.transform.SetSiblingIndex(2);
        }
        else if(state == Estate.Combat)
        {
            ss.disabledSprite = skillDisabledSpr;
            ss.highlightedSprite = skillDisabledSpr;
            ss.pressedSprite = skillDisabledSpr;
            uiSkillBtn.spriteState = ss;
            uiSkillImg.sprite = skillDisabledSpr;
            uiSkillTxt.color = disabledTxtColor;

            ss.disabledSprite = combatEnabledSpr;
            ss.highlightedSprite = combatEnabledSpr;
            ss.pressedSprite = combatEnabledSpr;
            uiCombatBtn.spriteState = ss;
            uiCombatImg.sprite = combatEnabledSpr;
            uiCombatTxt.color = enabledTxtColor;

            ss.disabledSprite = shopDisabledSpr;
            ss.highlightedSprite = shopDisabledSpr;
            ss.pressedSprite = shopDisabledSpr;
            uiShopBtn.spriteState = ss;
            uiShopImg.sprite = shopDisabledSpr;
            uiShopTxt.color = disabledTxtColor;

            uiSkillGo.transform.SetSiblingIndex(1);
            uiCombatGo.transform.SetSiblingIndex(gameObject.transform.childCount - 2);
            uiShopGo.transform.SetSiblingIndex(2);
        }
        else if(state == Estate.Shop)
        {
            ss.disabledSprite = skillDisabledSpr;
            ss.highlightedSprite = skillDisabledSpr;
            ss.pressedSprite = skillDisabledSpr;
            uiSkillBtn.spriteState = ss;
            uiSkillImg.sprite = skillDisabledSpr;
            uiSkillTxt.color = disabledTxtColor;

            ss.disabledSprite = combatDisabledSpr;
            ss.highlightedSprite = combatDisabledSpr;
            ss.pressedSprite = combatDisabledSpr;
            uiCombatBtn.spriteState = ss;
            uiCombatImg.sprite = combatDisabledSpr;
            uiCombatTxt.color = disabledTxtColor;

            ss.disabledSprite = shopEnabledSpr;
            ss.highlightedSprite = shopEnabledSpr;
            ss.pressedSprite = shopEnabledSpr;
            uiShopBtn.spriteState = ss;
            uiShopImg.sprite = shopEnabledSpr;
            uiShopTxt.color = enabledTxtColor;

            uiSkillGo.transform.SetSiblingIndex(1);
            uiCombatGo.transform.SetSiblingIndex(2);
            uiShopGo.transform.SetSiblingIndex(gameObject.transform.childCount - 2);
        }
	}
}
