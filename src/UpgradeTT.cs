/*
 * Represents one purchasable sages upgrade card built from a row of
 * RootGame.Instance.sagesUpgrages. It has a Multi or Add effect type and binds by name to UI
 * objects suffixed with its type and counter. Start subscribes to RootGame.Instance.OnAction and
 * binds the UI unless the upgrade is already bought; the handler refreshes the buy button when the
 * sages count or purchases change. CreateNextElement destroys this card and builds the next table
 * row through UpgradesTtCreator, with upgradeTtParser's CurrentPosition as the shared cursor.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UpgradeTT : Upgrade
{
    #region Enumerators
    public enum EType { ShelterBuilding, Foraging, WaterFiltration, FireMaking, Hunting, FirstAid, LandOrienteering, WeaponMaking, Bartering, VehicleRepair,
		MentalStrength, MarineNavigation, Language, Leadership, All, SagesEffectiveness};
    /// <summary>
    /// Stored by the constructor and exposed through EffectType for other code to read.
    /// </summary>
    public enum EEffectType { Multi, Add };
    #endregion

    #region Serializable properties
    [SerializeField] public bool wasPurchased;
	[SerializeField] private EType mType;
	[SerializeField] private string mName;
	/// <summary>
	/// Shared by all instances: each upgrade made with the second constructor costs 1000 more than
	/// the previous one, for example 1000 then 2000.
	/// </summary>
	[SerializeField] private static double TotalPrice;
    [SerializeField] private double mPrice;
	[SerializeField] private string mDescription;
	[SerializeField] private double mMultiplier;
	[SerializeField] private int mCounter;
	[SerializeField] private bool isCounterChanged;
    [SerializeField] private EEffectType mEffectType;
    #endregion

    #region Non-serializable properties
    [System.NonSerialized] private GameObject mUpgradeGo;
	[System.NonSerialized] private Text uiNameTxt;
	[System.NonSerialized] private Text uiDescriptionTxt;
	[System.NonSerialized] private Text uiBuyTxt;
	[System.NonSerialized] public Button uiUpgradeBuyBtn;
	[System.NonSerialized] public Image uiUpgradeBuyImg;
	[System.NonSerialized] private SagesUpgrades sagesUpgrades;
	[System.NonSerialized] private SagesUpgradesData[] dataArray;
	[System.NonSerialized] private UpgradeTtParser upgradeParser;
    #endregion

    #region Construction
    public UpgradeTT(EType type, string name, string description, double price, double multiplier, EEffectType effectType)
	{
		Type = type;
		mName = name;
		mDescription = description;
		mPrice = price;
		mMultiplier = multiplier;
		mEffectType = effectType;
		mCounter = RootGame.Instance.upgradeTtParser.CurrentPosition;
    }

	public UpgradeTT(EType type, int counter)
	{
		Type = type;
		// SetCounterValue sets mCounter from the parser's CurrentPosition, the same way the other
		// constructor does.
		SetCounterValue(counter);
		mPrice = TotalPrice + 1000;
		TotalPrice = mPrice;
	}
	#endregion

    #region Procedures
    public override void Start()
	{
		base.Start();
        if (wasPurchased)
            return;
		RootGame.Instance.OnAction += new GameActionHandler(HandleOnAction);
		Init();
	}

	private void SetCounterValue(int counter)
	{
		mCounter = RootGame.Instance.upgradeTtParser.CurrentPosition;
	}

	public override void Init()
	{
		sagesUpgrades = RootGame.Instance.sagesUpgrages;
		dataArray = RootGame.Instance.sagesUpgrages.dataArray;
		upgradeParser = RootGame.Instance.upgradeTtParser;

		mUpgradeGo = RootGame.Instance.upgradesGo.FindInTree("EL_UpgradeTT" + Type + mCounter);
        if (mUpgradeGo == null)
            return;

        uiUpgradeBuyBtn = mUpgradeGo.FindInTree<Button>("BTN_UpgradeTT" + Type + mCounter + "Buy");
		uiUpgradeBuyImg = uiUpgradeBuyBtn.gameObject.FindInTree<Image>("IMG_Background");
		uiNameTxt = mUpgradeGo.FindInTree<Text>("TXT_Name");
		uiNameTxt.text = GetElementNameFromEnum(mName, true);
		uiBuyTxt = uiUpgradeBuyBtn.gameObject.FindInTree<Text>("TXT_BuyCost");
		uiBuyTxt.text = ChangeResourceAmountFormat(mPrice);
		uiDescriptionTxt = mUpgradeGo.FindInTree<Text>("TXT_Description");
		uiDescriptionTxt.text = GetElementNameFromEnum(mDescription, true);
		// Hides the buy icon on the button and sets the button sprites right away, so the card
		// shows its state before any event arrives.
		uiUpgradeBuyBtn.gameObject.FindInTree("IMG_BuyIcon").SetActive(false);
		SetButtonsTextures();
	}

	void HandleOnAction(object sender, GameActionArgs e)
	{
        // Cards whose GameObject was not found have no UI to refresh.
        if (mUpgradeGo == null)
            return;
		if (e.Message == EMessage.CurrencySagesCountChanged ||
			e.Message == EMessage.UpgradePurchasedForSages ||
			e.Message == EMessage.AfterUpgradesReset)
			SetButtonsTextures();
	}

	private void SetButtonsTextures()
	{
		SpriteState sprSt;
		sprSt = new SpriteState();
		// Buying is shown as possible only when SagesCount is at least Price; the result is
		// written into a new SpriteState through ref and then assigned to the button.
		if (RootGame.Instance.SagesCount >= Price)
			RootGame.Instance.SetBtnEnableTexture(ref sprSt, uiUpgradeBuyImg, RootGame.Instance.sprSkillBuyIdle, RootGame.Instance.sprSkillBuyPressed);
		else
			RootGame.Instance.SetBtnDisableTexture(ref sprSt, uiUpgradeBuyImg, RootGame.Instance.sprSkillBuyDisabled);
		uiUpgradeBuyBtn.spriteState = sprSt;
	}

	public bool CreateNextElement()
	{
		Object.Destroy(mUpgradeGo.gameObject);
		RootGame.Instance.OnAction -= new GameActionHandler(HandleOnAction);
		// When the next position would run past the table, this stops with false after the current
		// card is already destroyed and unsubscribed.
		if (upgradeParser.CurrentPosition + 1 >= dataArray.Length)
			return false;
        upgradeParser.Correction++;
        // Correction and CurrentPosition move together, and the position is advanced first so the
        // new GameObjects and the new upgrade's counter both refer to the next row.
        upgradeParser.CurrentPosition++;

		SagesUpgradesData data = RootGame.Instance.sagesUpgrages.dataArray[upgradeParser.CurrentPosition];

		RootGame.Instance.scrollContent = RootGame.Instance.Upgrades.ScrollContent;

        UpgradesTtCreator uc = new UpgradesTtCreator();
        uc.CreateGameObjects((int)UpgradeTtParser.ParseType(data.Source), upgradeParser.CurrentPosition);
        UpgradeTT upgrade = uc.CreateUpgrade(data);

		RootGame.Instance.upgradesTtList.Add(upgrade);
		upgrade.Start();
		// Keeps the count in step with the list after the new upgrade is added and started.
		RootGame.Instance.UPGRADES_TT_COUNT = RootGame.Instance.upgradesTtList.Count;
		return true;
    }
	#endregion

	#region Properties
	public string Name
	{
		get	{ return mName; }
		set	{ mName = value; }
	}
	public double Price
	{
		get { return mPrice; }
		set { mPrice = value; }
	}
	public string Description
	{
		get { return mDescription; }
		set	{ mDescription = value; }
	}
	public double Multiplier
	{
		get { return mMultiplier; }
		set { mMultiplier = value; }
	}
	public EEffectType EffectType
	{
		get { return mEffectType; }
		set { mEffectType = value; }
	}
	public EType Type
	{
		get { return mType; }
		set { mType = value; }
	}
	#endregion
}
