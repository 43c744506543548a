/*
 * Represents one purchasable experience upgrade card built from a row of
 * RootGame.Instance.cashUpgrades. It binds by name to UI objects whose names end in its type and
 * counter. Start subscribes to RootGame.Instance.OnAction and binds the UI unless the upgrade was
 * already bought; the handler then refreshes the buy button whenever experience or purchases
 * change. CreateNextElement retires this card and builds the next table row through
 * UpgradesAcCreator, with upgradeAcParser's CurrentPosition as the shared cursor into the table.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UpgradeAC : Upgrade
{
	#region Enumerators
	public enum EType { ShelterBuilding, Foraging, WaterFiltration, FireMaking, Hunting, FirstAid, LandOrienteering, WeaponMaking, Bartering, VehicleRepair,
		MentalStrength, MarineNavigation, Language, Leadership, All, SagesEffectiveness};
	#endregion

    #region Serializable properties
    [SerializeField] public bool wasPurchased;
	[SerializeField] private EType mType;
	[SerializeField] private string mName;
	/// <summary>
	/// Static, so it is shared by every instance of this class: the second constructor prices each
	/// new upgrade 1000 above the last, so within one run the first costs 1000 and the next 2000.
	/// </summary>
	[SerializeField] private static double TotalPrice;
    [SerializeField] private double mPrice;
	[SerializeField] private string mDescription;
	[SerializeField] private double mMultiplier;
	/// <summary>
	/// Taken from the parser's CurrentPosition at construction and used as the suffix of the
	/// GameObject and button names.
	/// </summary>
	[SerializeField] private int mCounter;
	[SerializeField] private bool isCounterChanged;
    #endregion

    #region Non-serializable properties
    [System.NonSerialized] private GameObject mUpgradeGo;
	[System.NonSerialized] private Text uiNameTxt;
	[System.NonSerialized] private Text uiDescriptionTxt;
	[System.NonSerialized] private Text uiBuyTxt;
	[System.NonSerialized] public Button uiUpgradeBuyBtn;
	[System.NonSerialized] public Image uiUpgradeBuyImg;
	[System.NonSerialized] private CashUpgrades cashUpgrades;
	[System.NonSerialized] private CashUpgradesData[] dataArray;
	[System.NonSerialized] private UpgradeAcParser upgradeParser;
	#endregion

	#region Construction
	public UpgradeAC(EType type, string name, string description, double price, double multiplier)
	{
		Type = type;
		mName = name;
		mDescription = description;
		mPrice = price;
		mMultiplier = multiplier;
        // Both constructors copy the parser's current position, so it must already point at this
        // upgrade's row.
        mCounter = RootGame.Instance.upgradeAcParser.CurrentPosition;
    }

	public UpgradeAC(EType type, int counter)
	{
		Type = type;
		mCounter = RootGame.Instance.upgradeAcParser.CurrentPosition;
		mPrice = TotalPrice + 1000;
		TotalPrice = mPrice;
	}
	#endregion

    #region Procedures
    public override void Start()
	{
		base.Start();
        // A bought upgrade stays unsubscribed and never looks up its UI.
        if (wasPurchased)
            return;
		RootGame.Instance.OnAction += new GameActionHandler(HandleOnAction);
		Init();
	}

	private void SetCounterValue(int counter)
	{
		mCounter = RootGame.Instance.upgradeAcParser.CurrentPosition;
    }

	public override void Init()
	{
		cashUpgrades = RootGame.Instance.cashUpgrades;
		dataArray = RootGame.Instance.cashUpgrades.dataArray;
		upgradeParser = RootGame.Instance.upgradeAcParser;

		mUpgradeGo = RootGame.Instance.upgradesGo.FindInTree("EL_UpgradeAC" + Type + mCounter);
        // Without a matching GameObject every UI field stays null; HandleOnAction checks for this
        // before touching the button.
        if (mUpgradeGo == null)
            return;

        uiUpgradeBuyBtn = mUpgradeGo.FindInTree<Button>("BTN_UpgradeAC" + Type + mCounter + "Buy");
		uiUpgradeBuyImg = uiUpgradeBuyBtn.gameObject.FindInTree<Image>("IMG_Background");
		uiNameTxt = mUpgradeGo.FindInTree<Text>("TXT_Name");
		uiNameTxt.text = GetElementNameFromEnum(mName, true);
		uiBuyTxt = uiUpgradeBuyBtn.gameObject.FindInTree<Text>("TXT_BuyCost");
		uiBuyTxt.text = ChangeResourceAmountFormat(mPrice);
		uiDescriptionTxt = mUpgradeGo.FindInTree<Text>("TXT_Description");
		uiDescriptionTxt.text = GetElementNameFromEnum(mDescription, true);
	}

	void HandleOnAction(object sender, GameActionArgs e)
	{
        if (mUpgradeGo == null)
            return;
		// Button state is rechecked when experience changes, an upgrade is bought or the upgrades are reset.
		if (e.Message == EMessage.CurrencyExpChanged ||
			e.Message == EMessage.UpgradePurchasedForExp ||
            e.Message == EMessage.AfterUpgradesReset)
            SetButtonsTextures();
	}

	/// <summary>
	/// A fresh SpriteState is filled by RootGame.Instance through ref and then assigned, enabling
	/// purchase only when Exp covers Price. Init does not call this method, so the button sprites
	/// are first set when one of the handled messages arrives.
	/// </summary>
	private void SetButtonsTextures()
	{
		SpriteState sprSt;
		sprSt = new SpriteState();
        if (RootGame.Instance.Exp >= Price)
			RootGame.Instance.SetBtnEnableTexture(ref sprSt, uiUpgradeBuyImg, RootGame.Instance.sprSkillBuyIdle, RootGame.Instance.sprSkillBuyPressed);
		else
            RootGame.Instance.SetBtnDisableTexture(ref sprSt, uiUpgradeBuyImg, RootGame.Instance.sprSkillBuyDisabled);
		uiUpgradeBuyBtn.spriteState = sprSt;
	}

	public bool CreateNextElement()
	{
		Object.Destroy(mUpgradeGo.gameObject);
		// Removal works with a new delegate because delegates to the same method on the same
		// instance compare equal.
		RootGame.Instance.OnAction -= new GameActionHandler(HandleOnAction);
		// Returns false when this was the last table row; the card is already destroyed and
		// unsubscribed either way.
		if (upgradeParser.CurrentPosition + 1 >= dataArray.Length)
			return false;
        upgradeParser.Correction++;
        // Advanced before the creator runs, so the new GameObjects and the new upgrade's mCounter
        // both use the next row's position.
        upgradeParser.CurrentPosition++;

		CashUpgradesData data = RootGame.Instance.cashUpgrades.dataArray[upgradeParser.CurrentPosition];

		RootGame.Instance.scrollContent = RootGame.Instance.Upgrades.ScrollContent;

		UpgradesAcCreator uc = new UpgradesAcCreator();
		uc.CreateGameObjects((int)UpgradeAcParser.ParseType(data.Sourse), upgradeParser.CurrentPosition);
		UpgradeAC upgrade = uc.CreateUpgrade(data);

		RootGame.Instance.upgradesAcList.Add(upgrade);
		upgrade.Start();
		// Kept equal to the list length after each addition.
		RootGame.Instance.UPGRADES_AC_COUNT = RootGame.Instance.upgradesAcList.Count;
		return true;
    }
	#endregion

	#region Properties
	public string Name
	{
		get	{ return mName; }
		set { mName = value; }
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
	public EType Type
	{
		get { return mType; }
		set	{ mType = value; }
	}
	#endregion
}
