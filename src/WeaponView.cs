using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the weapon list. The static hero and weapon must be set before Start, because Init
/// reads both immediately.
/// </summary>
public class WeaponView : BaseBehaviour
{
	public static Hero hero; // static so dynamically spawned objects will know this already.

    [HideInInspector] public Weapon weapon; // const, defined when dynamically instantiated.

    private Button btnSelect;
    private Button btnHeroLevelUp;
	private Button btnWeaponBuy;
    private Button btnDetailedView;

    private Text txtHeroLevel;
    private Text txtHeroDamage;
    private Text txtHeroLevelUpCost;
    private Text txtHeroLevelUpRatio;

    private Text txtWeaponName;
    private Text txtWeaponBuyCost;
    private Text txtWeaponLeftBuffs;
    private Text txtWeaponRightBuffs;

	private Image imgWeaponIcon;
    private Image imgWeaponBuy;
    private Image imgHeroLevelUp;
    private Image imgBackground;
	private GameObject[] goldIcons;
    private GameObject[] platinumBarIcons;
    private GameObject buyBtnGoldIconGo;
    private GameObject buyBtnPlatinumBarIconGo;

    private Animator animator;

	public override void Start()
	{
		base.Start();
		RootGame.Instance.OnAction += HandleOnAction;
		// Init must run before AddButtonListeners, which uses the buttons Init looks up.
		Init();
		AddButtonListeners();
        SetButtonsTextures();
    }

    // Initializes commonly used things, like referencing stuffy etc...
	private void Init()
	{
		// Find all components which will be used in any case.
		btnSelect = gameObject.FindInTree<Button>("BTN_Select");
        btnHeroLevelUp = gameObject.FindInTree<Button>("BTN_LevelUp");
		btnWeaponBuy = gameObject.FindInTree<Button>("BTN_Buy");
        btnDetailedView = gameObject.FindInTree<Button>("BTN_DetailedView");

        txtWeaponName = gameObject.FindInTree<Text>("TXT_Name");
        txtHeroLevelUpCost = gameObject.FindInTree<Text>("TXT_LevelUpCost");
        txtWeaponBuyCost = gameObject.FindInTree<Text>("TXT_BuyCost");
        txtHeroLevel = gameObject.FindInTree<Text>("TXT_HeroLevel");
        txtHeroDamage = gameObject.FindInTree<Text>("TXT_HeroDamage");
        txtHeroLevelUpRatio = gameObject.FindInTree<Text>("TXT_HeroLevelUpRatio");
        txtWeaponLeftBuffs = gameObject.FindInTree<Text>("TXT_LeftBuffs");
        txtWeaponRightBuffs = gameObject.FindInTree<Text>("TXT_RightBuffs");

        imgWeaponIcon = gameObject.FindInTree<Image>("IMG_Icon");
        imgHeroLevelUp = btnHeroLevelUp.GetComponent<Image>();
        imgWeaponBuy = btnWeaponBuy.GetComponent<Image>();
        imgBackground = gameObject.FindInTree<Image>("IMG_Background");
        goldIcons = gameObject.FindAllInTree("IMG_GoldIcon");
        platinumBarIcons = gameObject.FindAllInTree("IMG_PlatinumBarIcon");
        buyBtnGoldIconGo = btnWeaponBuy.gameObject.FindInTree("IMG_GoldIcon");
        buyBtnPlatinumBarIconGo = btnWeaponBuy.gameObject.FindInTree("IMG_PlatinumBarIcon");
        animator = GetComponent<Animator>();

        // Set texts and images based on weapon type...
        imgWeaponIcon.sprite = WeaponInfo.Instance.iconSprites[(int)weapon.Type];
        txtWeaponName.text = GetElementNameFromEnum(weapon.Type.ToString(), true);
        txtHeroLevelUpCost.text = ChangeResourceAmountFormat(hero.LevelUpInBulkCost, "0");
        txtWeaponBuyCost.text = ChangeResourceAmountFormat(weapon.BuyCost, "0");
        // Only the currency icon that matches the price type stays visible on the buy button.
        buyBtnGoldIconGo.SetActive(weapon.PriceType == Weapon.EPriceType.Gold);
        buyBtnPlatinumBarIconGo.SetActive(weapon.PriceType == Weapon.EPriceType.PlatinumBars);
        SetBuffsText();

        UpdateUI();
	}

    // Sets visibility of buttons and other stuffy on UI, based on some conditions..
    private void UpdateUI()
    {
        // We are setting deafult stats... buttons and labels should be invisible at the beginning and displayed after setting everything up... if it's required.
        btnSelect.gameObject.SetActive(false);
        btnHeroLevelUp.gameObject.SetActive(false);
        btnWeaponBuy.gameObject.SetActive(false);
        txtHeroLevel.gameObject.SetActive(false);
        txtHeroDamage.gameObject.SetActive(false);
        imgBackground.gameObject.SetActive(false);

        // Overall the processor handles about 2-5 weaponView during player playing, so there is no any reason to optimize it. Otherwise, there should be another choice...
        if (weapon.Type == hero.SelectedWeaponType)
        {
            // When we are in the current weapon cell, we update level, damage value and necessary things, like params of upgrade etc...
            txtHeroLevel.text = "Lv." + hero.Level;
            txtHeroDamage.text = "DMG: " + ChangeResourceAmountFormat(hero.NonCriticalDamage, "0");
            txtHeroLevelUpCost.text = ChangeResourceAmountFormat(hero.LevelUpInBulkCost, "0");
            txtHeroLevelUpRatio.text = "x" + hero.LevelUpInBulkCount;
            
            txtHeroLevel.gameObject.SetActive(true);
            txtHeroDamage.gameObject.SetActive(true);
            btnHeroLevelUp.gameObject.SetActive(true);
            imgBackground.gameObject.SetActive(true); // Display the glow...
            // BeforeWeaponChanged disables the animator, so it is re-enabled whenever this row
            // becomes the selected one.
            animator.enabled = true; // We are turn aniamtions for this object back...
        }
        else if (WeaponsManager.WasWeaponPurchased(weapon))
        {
            // The weapon is purchased but not selected, so it can be selected...
            btnSelect.gameObject.SetActive(true);
        }
        else
        {
            // If the is has weapon in the cell, but it is not buyed, activate the purchase button and all related information and textfields...
            btnWeaponBuy.gameObject.SetActive(true);
        }

        SetButtonsTextures();
    }

    // Adding listeners of buttons, which are available for using in the WeaponView...
	private void AddButtonListeners()
	{
		btnSelect.onClick.AddListener(OnWeaponSelectButtonPressed);
		btnHeroLevelUp.onClick.AddListener(OnHeroLevelUpButtonPressed);
		btnWeaponBuy.onClick.AddListener(OnWeaponBuyButtonPressed);
        btnDetailedView.onClick.AddListener(OnDetailedViewButtonPressed);
    }

    private void HandleOnAction(object sender, GameActionArgs e)
	{
        // Updating the whole UI, when we were changes the resource to lower value or resets progress with sages...
        if (e.Message == EMessage.CurrencyGoldChanged || e.Message == EMessage.CurrencyPlatinumBarsCountChanged)
        {
            SetButtonsTextures();
        }
        else if(e.Message == EMessage.BoosterDeactivated || e.Message == EMessage.AfterSagesReset)
        {
            UpdateUI();
        }

        // If the targeted weapon was selected and the message was receved, update the UI...
        if (weapon.Type == hero.SelectedWeaponType)
        {
            if (e.Message == EMessage.HeroLevelUpCostRecalculated)
            {
                txtHeroLevelUpCost.text = ChangeResourceAmountFormat(hero.LevelUpInBulkCost, "0");
                txtHeroLevelUpRatio.text = "x" + hero.LevelUpInBulkCount;
                SetButtonsTextures();
            }
            else if (e.Message == EMessage.HeroLeveledUp)
            {
                txtHeroLevel.text = "Lv." + hero.Level;
                txtHeroDamage.text = "DMG: " + ChangeResourceAmountFormat(hero.NonCriticalDamage, "0");
                SetButtonsTextures();
            }
            else if (e.Message == EMessage.BeforeWeaponChanged)
            {
                btnSelect.gameObject.SetActive(true);
                btnHeroLevelUp.gameObject.SetActive(false);
                btnWeaponBuy.gameObject.SetActive(false);
                txtHeroLevel.gameObject.SetActive(false);
                txtHeroDamage.gameObject.SetActive(false);
                imgBackground.gameObject.SetActive(false);
                animator.enabled = false;
            }
            else if (e.Message == EMessage.WeaponChanged)
            {
                SetButtonsTextures();
                animator.enabled = true;
            }
        }
	}


    // Set background textures of buttons... with common function..
	private void SetButtonsTextures()
	{
        // We are change the button texture only in situations how we want to do it.
        // In other variants, the image component which was selected for level up and buy remains unchanged like its a pattern...
        SpriteState spriteState = new SpriteState();
        // Level-up is always paid in gold, matching the check in OnHeroLevelUpButtonPressed.
        if (RootGame.Instance.Gold >= hero.LevelUpInBulkCost)
        {
            RootGame.Instance.SetBtnEnableTexture(ref spriteState, imgHeroLevelUp, RootGame.Instance.sprGreenIdle, RootGame.Instance.sprGreenPressed);
            btnHeroLevelUp.GetComponentInChildren<Text>(true).color = GameElement.HexToColor32("ffffff");
            txtHeroLevelUpCost.color = GameElement.HexToColor32("ffffff");
        }
        else
        {
            RootGame.Instance.SetBtnDisableTexture(ref spriteState, imgHeroLevelUp, RootGame.Instance.sprSkillBuyDisabled);
            btnHeroLevelUp.GetComponentInChildren<Text>(true).color = GameElement.HexToColor32("323232");
            txtHeroLevelUpCost.color = GameElement.HexToColor32("323232");
        }
        btnHeroLevelUp.spriteState = spriteState;

        // Another one button state initialization...
        if ((weapon.PriceType == Weapon.EPriceType.Gold && RootGame.Instance.Gold >= weapon.BuyCost)
           || (weapon.PriceType == Weapon.EPriceType.PlatinumBars && RootGame.Instance.PlatinumBars >= weapon.BuyCost))
        {
            RootGame.Instance.SetBtnEnableTexture(ref spriteState, imgWeaponBuy, RootGame.Instance.sprSkillBuyIdle, RootGame.Instance.sprSkillBuyPressed);
        }
        else
        {
            RootGame.Instance.SetBtnDisableTexture(ref spriteState, imgWeaponBuy, RootGame.Instance.sprSkillBuyDisabled);
        }
        btnWeaponBuy.spriteState = spriteState;
    }

    // Set buffs text on each WeaponView...
    private void SetBuffsText()
    {
        string buffsText = GetBuffsText();
        // Cleared first so that a weapon with a single column leaves no stale text from before.
        txtWeaponRightBuffs.text = string.Empty; // By default we are assuming that text fields have no text...
        
        if (string.IsNullOrEmpty(buffsText))
        {
            // If there are no buffs, write message and return from the function...
            if (weapon.Type >= Weapon.EType.ThunderStick)
            {
                txtWeaponLeftBuffs.text = "Special weapon";
            }
            else
            {
                txtWeaponLeftBuffs.text = "No buffs available for this weapon";
            }
            return;
        }

        // Parse the buffs text and write it to each textField..
        string[] result = GetBuffsText().Split('\t');
        txtWeaponLeftBuffs.text = result[0].Trim();
        if (result.Length > 1)
        {
            txtWeaponRightBuffs.text = result[1].Trim();
        }
    }

    // Generating text with formatted output of buffs...
    private string GetBuffsText()
    {
        string text = string.Empty;

        // We have to wrap the string expression whole times to make output more readable...
        if (weapon.allDamageMultiplier > 0)
        {
            text += GetFormattedBuffEffectText(weapon.allDamageMultiplier, "All Damage") + "\n";
        }
        if (weapon.enemyGoldProfitMultiplier > 0)
        {
            text += GetFormattedBuffEffectText(weapon.enemyGoldProfitMultiplier, "Gold Profit") + "\n";
        }
        if (weapon.heroCriticalDamageMultiplier > 0)
        {
            // The "\t" here is the column break that SetBuffsText splits on. If this buff is zero,
            // every buff lands in the left column.
            text += GetFormattedBuffEffectText(weapon.heroCriticalDamageMultiplier, "Critical Damage") + "\n\t";
        }
        if (weapon.heroTapDamageMultiplier > 0)
        {
            text += GetFormattedBuffEffectText(weapon.heroTapDamageMultiplier, "Tap Damage") + "\n";
        }
        if (weapon.partnersDamageMultiplier > 0)
        {
            text += GetFormattedBuffEffectText(weapon.partnersDamageMultiplier, "Partners Damage") + "\n";
        }
        if (weapon.heroCriticalChance > 0)
        {
            // The last line has no trailing newline.
            text += GetFormattedBuffEffectText(weapon.heroCriticalChance, "Critical Chance");                                     
        }
        return text;
    }

    // Text output formatting...
    private string GetFormattedBuffEffectText(float multiplier, string buffEffect)
    {
        // The multiplier is a fraction rounded to a whole percent. For example, 0.25 with "Tap
        // Damage" gives "+25% Tap Damage".
        return string.Format("+{0}% {1}", Mathf.RoundToInt(multiplier * 100f), buffEffect);
    }

    // When player presses any button, it means, that he was select needed item among list of guns and this gun will be used in the game.
    private void OnWeaponSelectButtonPressed()
    {
        // Preparing the weapon
        WeaponsManager.SelectWeapon(weapon);
        // Refreshes this row into its selected state.
        UpdateUI(); // Updating the UI again...
        AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1f); // Make some sound on it...
        
        AnalyticsEvents.Send("weapon_select", new string[] { "weapon_name" }, new object[] { weapon.Type });
    }

    // If we are pressed upgrade button, the level upgrades accordingly... of course with sending analytics events...
    private void OnHeroLevelUpButtonPressed()
    {
        // Affordability is checked again at press time, independent of how the button looks.
        if (RootGame.Instance.Gold >= hero.LevelUpInBulkCost)
        {
            hero.LevelUp();
            animator.SetTrigger("Upgrade"); // Start the animation...
            AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1f);
            // hero.Level is read after LevelUp, so the event reports the new level.
            AnalyticsEvents.Send("weapon_upgrade", new string[] { "weapon_name", "weapon_level" }, new object[] { weapon.Type, hero.Level });
        }
    }

    // When the player can afford the weapon, it is bought and the UI is refreshed...
    private void OnWeaponBuyButtonPressed()
    {
        if ((weapon.PriceType == Weapon.EPriceType.Gold && RootGame.Instance.Gold >= weapon.BuyCost)
            || (weapon.PriceType == Weapon.EPriceType.PlatinumBars && RootGame.Instance.PlatinumBars >= weapon.BuyCost))
        {
            WeaponsManager.BuyWeapon(weapon);
            UpdateUI();
            AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1f);
            AnalyticsEvents.Send("weapon_purchase", new string[] { "weapon_name" }, new object[] { weapon.Type });
        }
    }

    // Opens the detailed view of this weapon...
    private void OnDetailedViewButtonPressed()
    {
        // The tutorial can block opening the detail view.
        if (Tutorial.IsWeaponsDetailedViewButtonsInteractable)
        {
            RootGame.Instance.weaponsDetailedView.Activate(weapon);
            AudioHandler.Instance.PlaySound(ESoundType.HardClick, 1f);
        }
    }
}
