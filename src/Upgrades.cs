/*
 * Runs an upgrades panel with two tabs, Skills and Combat, each backed by its own scroll content
 * object. Setting State restyles and reorders both tab buttons, points the shared ScrollRect at
 * the chosen content and activates only that content. Button clicks reach OnProcessUI, switch the
 * tab and play a click sound. Reset runs a coroutine that destroys every entry in both contents,
 * waits a frame, zeroes the parsers and lists held by RootGame, recreates the entries through two
 * creators, starts each one and posts AfterUpgradesReset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Upgrades : BaseBehaviour
{
    /// <summary>
    /// Only the State setter writes this, after the UI has been updated.
    /// </summary>
    private EState mState = default;

    public enum EState
    {
        Skills,
        Combat
    }

    /// <summary>
    /// Public fields are serialized, so these four sprites are set in the Inspector. EnableTabBtn
    /// gives one tab its enabled pair and the other its disabled pair.
    /// </summary>
    [Header("Tabs")]
    public Sprite skillEnabledSpr = default;
    public Sprite skillDisabledSpr = default;
    public Sprite combatEnabledSpr = default;
    public Sprite combatDisabledSpr = default;

    private GameObject uiSkillGo = default;
    private GameObject uiCombatGo = default;

    private Button uiSkillBtn = default;
    private Button uiCombatBtn = default;

    private Image uiSkillImg = default;
    private Image uiCombatImg = default;

    private Text uiSkillTxt = default;
    private Text uiCombatTxt = default;

    /// <summary>
    /// Label colors for the active and inactive tab, parsed from hex in Awake.
    /// </summary>
    private Color32 enabledTxtColor = default;
    private Color32 disabledTxtColor = default;

    private ScrollRect scrollRect = default;

    private GameObject scrollContentAC = default;
    private GameObject scrollContentTT = default;

    public override void Awake()
    {
        base.Awake();

        // These names must match the scene hierarchy. Later code uses the results without null
        // checks.
        uiSkillGo = this.gameObject.FindInTree("BTN_UpgradesSkills");
        uiCombatGo = this.gameObject.FindInTree("BTN_UpgradesCombat");

        uiSkillBtn = uiSkillGo.GetComponent<Button>();
        uiCombatBtn = uiCombatGo.GetComponent<Button>();

        uiSkillImg = uiSkillGo.GetComponent<Image>();
        uiCombatImg = uiCombatGo.GetComponent<Image>();

        uiSkillTxt = uiSkillGo.FindInTree<Text>("TXT_UpgradesSkills");
        uiCombatTxt = uiCombatGo.FindInTree<Text>("TXT_UpgradesCombat");

        enabledTxtColor = GameElement.HexToColor32("6b2b06");
        disabledTxtColor = GameElement.HexToColor32("ccb192");

        scrollRect = this.gameObject.FindInTree<ScrollRect>("Scroll");

        scrollContentAC = this.gameObject.FindInTree("ScrollContentAC");
        scrollContentTT = this.gameObject.FindInTree("ScrollContentTT");

        // Points the scroll at the Skills content before Start assigns any State.
        scrollRect.content = scrollContentAC.GetComponent<RectTransform>();
    }

    public override void Start()
    {
        base.Start();

        // The setter has no equality check, so each assignment reapplies all styling. The final
        // value, Skills, decides the layout.
        State = EState.Combat;
        State = EState.Skills;
    }

    /// <summary>
    /// Runs each time the panel is enabled, so reopening it returns to the Skills tab.
    /// </summary>
    private void OnEnable()
    {
        State = EState.Combat;
        State = EState.Skills;
    }

    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);

        if (go.name == "BTN_UpgradesSkills")
        {
            State = EState.Skills;
        }
        else if (go.name == "BTN_UpgradesCombat")
        {
            State = EState.Combat;
        }

        // The sound plays for every UI event reaching this handler, not only the two tab buttons.
        AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1);
    }

    public void Reset()
    {
        // The coroutine is owned by RootGame, so it does not depend on this panel's object being
        // active.
        RootGame.Instance.StartCoroutine(ResetCoroutine());
    }
    IEnumerator ResetCoroutine()
    {
        // ACупагрейды
        GameObject scrollContent = RootGame.Instance.upgradesGo.FindInTree("ScrollContentAC");

        // Destroy only removes objects at the end of the frame, so the child list stays intact
        // while this loop runs.
        foreach (Transform t in scrollContent.transform)
        {
            Destroy(t.gameObject);
        }

        // ТТупгрейды
        scrollContent = RootGame.Instance.upgradesGo.FindInTree("ScrollContentTT");

        foreach (Transform t in scrollContent.transform)
        {
            Destroy(t.gameObject);
        }

        // Waits until the old entries are gone before new ones are created in the same containers.
        yield return new WaitForEndOfFrame();

        // вэйпоинт и массивы
        RootGame.Instance.upgradeAcParser.Correction = 0;
        // Parser counters and lists are zeroed before creation, so the creators start from a clean
        // state and the lists hold only new entries.
        RootGame.Instance.upgradeAcParser.CurrentPosition = 0;
        RootGame.Instance.upgradesAcList.Clear();

        RootGame.Instance.upgradeTtParser.Correction = 0;
        RootGame.Instance.upgradeTtParser.CurrentPosition = 0;
        RootGame.Instance.upgradesTtList.Clear();

        // созд‰дем их всех заново
        IGameElementCreator upgradesCreator = new UpgradesAcCreator();
        upgradesCreator.Create();

        upgradesCreator = new UpgradesTtCreator();
        upgradesCreator.Create();

        // Start is called by hand on each new entry, so all entries are initialized before the
        // notification below goes out.
        foreach (UpgradeAC x in RootGame.Instance.upgradesAcList)
        {
            x.Start();
        }

        foreach (UpgradeTT x in RootGame.Instance.upgradesTtList)
        {
            x.Start();
        }

        RootGame.Instance.Notify(EMessage.AfterUpgradesReset);
    }

    private void EnableTabBtn(EState state)
    {
        // SpriteState is a struct, so each assignment to a button copies it. Refilling it for the
        // second button leaves the first unchanged.
        SpriteState spriteState = new SpriteState();

        if (state == EState.Skills)
        {
            spriteState.disabledSprite = skillEnabledSpr;
            spriteState.highlightedSprite = skillEnabledSpr;
            spriteState.pressedSprite = skillEnabledSpr;

            uiSkillBtn.spriteState = spriteState;
            uiSkillImg.sprite = skillEnabledSpr;
            uiSkillTxt.color = enabledTxtColor;

            spriteState.disabledSprite = combatDisabledSpr;
            spriteState.highlightedSprite = combatDisabledSpr;
            spriteState.pressedSprite = combatDisabledSpr;

            uiCombatBtn.spriteState = spriteState;
            uiCombatImg.sprite = combatDisabledSpr;
            uiCombatTxt.color = disabledTxtColor;

            // The active tab moves near the end of the sibling order, so it draws above the other
            // tab, and the inactive tab moves to index 1. With 5 children, the active tab goes to
            // index 3.
            uiSkillGo.transform.SetSiblingIndex(this.gameObject.transform.childCount - 2);
            uiCombatGo.transform.SetSiblingIndex(1);

            scrollRect.content = scrollContentAC.GetComponent<RectTransform>();
        }
        else if (state == EState.Combat)
        {
            spriteState.disabledSprite = skillDisabledSpr;
            spriteState.highlightedSprite = skillDisabledSpr;
            spriteState.pressedSprite = skillDisabledSpr;

            uiSkillBtn.spriteState = spriteState;
            uiSkillImg.sprite = skillDisabledSpr;
            uiSkillTxt.color = disabledTxtColor;

            spriteState.disabledSprite = combatEnabledSpr;
            spriteState.highlightedSprite = combatEnabledSpr;
            spriteState.pressedSprite = combatEnabledSpr;

            uiCombatBtn.spriteState = spriteState;
            uiCombatImg.sprite = combatEnabledSpr;
            uiCombatTxt.color = enabledTxtColor;

            uiSkillGo.transform.SetSiblingIndex(1);
            uiCombatGo.transform.SetSiblingIndex(this.gameObject.transform.childCount - 2);

            scrollRect.content = scrollContentTT.GetComponent<RectTransform>();
        }
    }

    public EState State
    {
        get
        {
            return mState;
        }
        set
        {
            // Styling runs before the contents are toggled and before mState is stored, so the
            // getter still returns the old value during EnableTabBtn.
            EnableTabBtn(value);

            if (value == EState.Skills)
            {
                scrollContentAC.SetActive(true);
                scrollContentTT.SetActive(false);
            }
            else if (value == EState.Combat)
            {
                scrollContentAC.SetActive(false);
                scrollContentTT.SetActive(true);
            }

            mState = value;
        }
    }

    /// <summary>
    /// Returns the content for the current tab, which matches the object the State setter left
    /// active.
    /// </summary>
    public GameObject ScrollContent
    {
        get
        {
            GameObject res = null;

            if (State == EState.Skills)
            {
                res = scrollContentAC;
            }
            else if (State == EState.Combat)
            {
                res = scrollContentTT;
            }

            return res;
        }
    }
}
