/*
 * Row UI for one Skill, kept in sync through RootGame action events. Start finds every child by
 * names built from the skill type and wires the learn and buy buttons. It then sets the progress
 * bar, the button sprites and the open or closed panel. HandleOnAction first reacts to events sent
 * by this skill itself, then to global events such as currency changes, a trainer hire or a sage
 * reset. Button presses call back into Skill, which raises the events that refresh this view.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillView : BaseBehaviour {
    /// <summary>
    /// Assigned from outside before Start runs, since Init reads its type and every value it shows.
    /// </summary>
    [HideInInspector]
    public Skill skill;

    [Header("GameObjects")]
    GameObject goAnimatedProgressBar;
    GameObject goOpenedSkill;
    GameObject goClosedSkill;
    GameObject goClosedSkillCanBuy;
    GameObject goClosedSkillCantBuy;

    [Header("Buttons")]
    Button btnStartLearning;
    Button btnBuy;
    Button btnBuyClosed;

    [Header("Text")]
    Text txtName;
    Text txtCount;
    Text txtEarnExp;
    Text txtCost;
    Text txtMultiplier;
    Text txtTimeLeft;
    Text txtClosedName;
    Text txtClosedCost;

    [Header("Images")]
    Image imgProgressBar;
    Image imgCountProgressBar;
    Image imgSkill;
    Image imgBuy;

    LayoutElement layoutElement;

    /// <summary>
    /// Init must come first, because every later step uses the references it finds.
    /// </summary>
    public override void Start() {
        base.Start();

        RootGame.Instance.OnAction += HandleOnAction;

        Init();
        AddButtonListeners();
        CheckAnimatedProgressBarActivation();
        SetButtonsTextures();
        UpdateClosedSkillUI();
    }

    void Init() {
        Skill.EType skillType = skill.Type;

        goAnimatedProgressBar = gameObject.FindInTree("ProgressBar_Animated");
        // Names are the type name with fixed prefixes and suffixes, so for a type named Foo the
        // opened panel is UI_FooOpened. Renaming an enum value therefore means renaming its
        // objects too.
        goOpenedSkill = gameObject.FindInTree("UI_" + skillType + "Opened");
        goClosedSkill = gameObject.FindInTree("UI_" + skillType + "Closed");
        // Closed-panel children are searched only under the closed panel, and opened ones under
        // the opened panel.
        goClosedSkillCanBuy = goClosedSkill.FindInTree("UI_" + skillType + "ClosedCanBuy");
        goClosedSkillCantBuy = goClosedSkill.FindInTree("UI_" + skillType + "ClosedCanNotBuy");

        btnStartLearning = goOpenedSkill.FindInTree<Button>("BTN_" + skillType);
        btnBuy = goOpenedSkill.FindInTree<Button>("BTN_" + skillType + "Buy");
        // The can-buy panel doubles as the closed buy button.
        btnBuyClosed = goClosedSkill.FindInTree<Button>("UI_" + skillType + "ClosedCanBuy");

        txtName = goOpenedSkill.FindInTree<Text>("TXT_" + skillType + "Name");
        txtCount = goOpenedSkill.FindInTree<Text>("TXT_" + skillType + "Count");
        txtEarnExp = goOpenedSkill.FindInTree<Text>("TXT_" + skillType + "EarnMoneyAmount");
        txtCost = goOpenedSkill.FindInTree<Text>("TXT_" + skillType + "Buy");
        txtMultiplier = goOpenedSkill.FindInTree<Text>("TXT_" + skillType + "BuyRatio");
        txtTimeLeft = goOpenedSkill.FindInTree<Text>("TXT_" + skillType + "TimerPause");
        txtClosedName = goClosedSkill.FindInTree<Text>("TXT_" + skillType + "BuyFirstTimeName");
        txtClosedCost = goClosedSkill.FindInTree<Text>("TXT_" + skillType + "BuyFirstTimeCost");

        imgProgressBar = goOpenedSkill.FindInTree<Image>("PanelProgress");
        imgCountProgressBar = goOpenedSkill.FindInTree<Image>("IMG_" + skillType + "Count");
        imgSkill = goOpenedSkill.FindInTree<Image>("IMG_" + skillType);
        imgBuy = goOpenedSkill.FindInTree<Image>("IMG_" + skillType + "Buy");

        layoutElement = GetComponent<LayoutElement>();

        txtName.text = GetElementNameFromEnum(skill.Type.ToString(), true);
        txtCount.text = skill.Count.ToString();
        txtEarnExp.text = ChangeResourceAmountFormat(skill.EarnExp, "0.00");
        txtCost.text = ChangeResourceAmountFormat(skill.BuyCost, "0.00");
        // The count bar shows progress within the current trophy phase; Image fill is clamped to
        // 0..1.
        imgCountProgressBar.fillAmount = skill.TrophyPhaseNormalizedProgress;
        txtTimeLeft.text = GetCorrectTimeFormat(skill.LearningTimeLeft);
    }

    void AddButtonListeners() {
        btnStartLearning.onClick.AddListener(OnStartLearningButtonPressed);
        btnBuy.onClick.AddListener(OnBuyButtonPressed);
        btnBuyClosed.onClick.AddListener(OnBuyButtonPressed);
    }

    void HandleOnAction(object sender, GameActionArgs e) {
        // Reference comparison: only events whose sender is this view's skill are handled in this
        // block.
        if (skill == sender) {
            if (e.Message == EMessage.SkillLearningStarted) {
                SetButtonsTextures();
            }
            else if (e.Message == EMessage.SkillLearningProgressChanged && !skill.IsReadyForAnimatedProgressBar) {
                txtTimeLeft.text = GetCorrectTimeFormat(skill.LearningTimeLeft);
                // Elapsed fraction: LearningTime 10 with 4 left gives (10 - 4) / 10 = 0.6.
                imgProgressBar.fillAmount = (skill.LearningTime - skill.LearningTimeLeft) / skill.LearningTime;
            }
            else if (e.Message == EMessage.SkillLearningEnded) {
                if (!skill.IsReadyForAnimatedProgressBar) {
                    // Empties the static bar once learning ends, unless the animated bar has
                    // replaced it.
                    imgProgressBar.fillAmount = 0;
                    txtTimeLeft.text = GetCorrectTimeFormat(skill.LearningTimeLeft);
                }
                SetButtonsTextures();
            }
            else if (e.Message == EMessage.SkillPurchased) {
                // A purchase changes count, earnings and time, may open a closed skill and changes
                // affordability, so all of these are refreshed.
                txtCount.text = skill.Count.ToString();
                txtEarnExp.text = ChangeResourceAmountFormat(skill.EarnExp, "0.00");
                imgCountProgressBar.fillAmount = skill.TrophyPhaseNormalizedProgress;
                txtTimeLeft.text = GetCorrectTimeFormat(skill.LearningTimeLeft);

                UpdateClosedSkillUI();
                SetButtonsTextures();
                CheckAnimatedProgressBarActivation();
            }
            else if (e.Message == EMessage.SkillBuyCostRecalculated) {
                txtCost.text = ChangeResourceAmountFormat(skill.BuyCost, "0.00");
                // A BuyCount of 10 shows as x10.
                txtMultiplier.text = "x" + skill.BuyCount;

                UpdateClosedSkillUI();
                SetButtonsTextures();
            }
            else if (e.Message == EMessage.SkillLearningTimeChanged) {
                txtTimeLeft.text = GetCorrectTimeFormat(skill.LearningTimeLeft);
                CheckAnimatedProgressBarActivation();
            }

        }

        // This starts a separate chain, so these global checks run for every event, including ones
        // sent by this skill.
        if (e.Message == EMessage.SkillTrainerHired) {
            // Data is cast to SkillTrainer, so this message must carry one; only the trainer for
            // this skill switches the bar.
            if (skill == ((SkillTrainer)e.Data).skill) {
                CheckAnimatedProgressBarActivation();
            }
        }

        else if (e.Message == EMessage.CurrencyExpChanged) {
            // While bulk buying is in Max mode, Exp changes refresh neither the sprites nor the
            // closed panel.
            if (RootGame.Instance.buyInBulk.State != BuyInBulk.EBuyState.Max) {
                if (skill.State == Skill.EState.Off) {
                    UpdateClosedSkillUI();
                }
                else {
                    SetButtonsTextures();
                }
            }
        } else if (e.Message == EMessage.CurrencySagesCountChanged 
            || e.Message == EMessage.SagesEffectivenessChanged
            || e.Message == EMessage.UpgradePurchasedForExp
            || e.Message == EMessage.UpgradePurchasedForSages
            || e.Message == EMessage.AdsWatched
            || e.Message == EMessage.AdsTimeIsUp
            || e.Message == EMessage.DepotExpProfitMultiplierChanged
            || e.Message == EMessage.TrophiesAcWereChecked)
        {
            // Each of these events can change what the skill earns, so only the earned-exp label
            // is redrawn.
            txtEarnExp.text = ChangeResourceAmountFormat(skill.EarnExp, "0.00");
        }

        else if (e.Message == EMessage.AfterSagesReset) {
            txtCount.text = skill.Count.ToString();
            txtEarnExp.text = ChangeResourceAmountFormat(skill.EarnExp, "0.00");
            txtCost.text = ChangeResourceAmountFormat(skill.BuyCost, "0.00");
            txtMultiplier.text = "x" + skill.BuyCount;
            imgProgressBar.fillAmount = 0;
            txtTimeLeft.text = GetCorrectTimeFormat(skill.LearningTimeLeft);
            imgCountProgressBar.fillAmount = skill.TrophyPhaseNormalizedProgress;
            goAnimatedProgressBar.SetActive(false);
            imgProgressBar.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// One SpriteState value is filled for the learn button and assigned, then refilled for the buy
    /// button; the helpers write into it through ref.
    /// </summary>
    void SetButtonsTextures() {
        SpriteState state = new SpriteState();

        // Learning is shown disabled while the skill's trainer is owned or a learning session is
        // running.
        if ((skill.skillTrainer.isOwned) || (skill.isLearning)) {
            RootGame.Instance.SetBtnDisableTexture(ref state, imgSkill, RootGame.Instance.sprSkillDisabled);
        }
        else {
            RootGame.Instance.SetBtnEnableTexture(ref state, imgSkill, RootGame.Instance.sprSkillIdle, RootGame.Instance.sprSkillPressed);
        }
        btnStartLearning.spriteState = state;

        // Buy looks enabled only when current Exp covers BuyCost, for example Exp 500 against a
        // cost of 499.5.
        if (RootGame.Instance.Exp >= skill.BuyCost) {
            RootGame.Instance.SetBtnEnableTexture(ref state, imgBuy, RootGame.Instance.sprSkillBuyIdle, RootGame.Instance.sprSkillBuyPressed);
        }
        else {
            RootGame.Instance.SetBtnDisableTexture(ref state, imgBuy, RootGame.Instance.sprSkillBuyDisabled);
        }
        btnBuy.spriteState = state;
    }

    void UpdateClosedSkillUI() {
        // Only the On state shows the opened panel; every other state shows the closed one and
        // uses the closed height constant.
        if (skill.State == Skill.EState.On) {
            goOpenedSkill.SetActive(true);
            goClosedSkill.SetActive(false);
            layoutElement.minHeight = Constants.SkillOpenedHeightValue;
        }
        else {
            goOpenedSkill.SetActive(false);
            goClosedSkill.SetActive(true);

            Color preppDarkColor = GameElement.HexToColor32("3d2b1c");
            Color preppLightColor = GameElement.HexToColor32("9E8364");

            // This follows the same affordability rule as the buy button: dark text when
            // affordable, light when not.
            if (RootGame.Instance.Exp >= skill.BuyCost) {
                goClosedSkillCanBuy.SetActive(true);
                goClosedSkillCantBuy.SetActive(false);
                txtClosedName.color = txtClosedCost.color = preppDarkColor;
            }
            else {
                goClosedSkillCanBuy.SetActive(false);
                goClosedSkillCantBuy.SetActive(true);
                txtClosedName.color = txtClosedCost.color = preppLightColor;
            }

            layoutElement.minHeight = Constants.SkillClosedHeightValue;

            txtClosedName.text = GetElementNameFromEnum(skill.Type.ToString(), true);
            // The closed cost uses the "0" pattern, while the opened cost uses "0.00".
            txtClosedCost.text = ChangeResourceAmountFormat(skill.BuyCost, "0");
        }
    }

    void CheckAnimatedProgressBarActivation() {
        // This only ever switches to the animated bar; the reverse happens in the AfterSagesReset
        // branch.
        if (skill.IsReadyForAnimatedProgressBar) {
            goAnimatedProgressBar.SetActive(true);
            imgProgressBar.gameObject.SetActive(false);
        }
    }

    public void OnStartLearningButtonPressed() {
        // Ignored while already learning; the start sound plays only when no trainer is owned.
        if (skill.isLearning == false) {
            skill.StartLearning();
            if (!skill.skillTrainer.isOwned)
                AudioHandler.Instance.PlaySound(ESoundType.SkillStartLearning, 1f);
        }
    }

    public void OnBuyButtonPressed() {
        // Affordability is checked again here rather than relying on the sprite shown.
        if (RootGame.Instance.Exp >= skill.BuyCost) {
            skill.Buy();
            AudioHandler.Instance.PlaySound(ESoundType.SkillBuy, 1f);
        }
    }
}
