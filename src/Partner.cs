/*
 * Models one hireable partner in an idle combat game: its cost, level, skill unlocks and damage,
 * plus the list-row UI that shows them. Each level is bought in two kinds of step. A LevelUp step
 * raises Level, and when the new level matches a skill entry from the shared skill data, the next
 * step is a SkillUp that applies that skill through PartnerBooster without raising the level.
 * Price is the sum of the next mBuyInBulkCount steps. It is recomputed from game messages handled
 * in HandleOnAction. The constructor runs first, then Start binds UI and subscribes, and Reset
 * restores the constructor's snapshot.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;
using Object = UnityEngine.Object;


[Serializable]
public class Partner : GameElement
{
    /// <summary>
    /// Read in GetDamageFromLevel; raised by HeroDamage skills and set back to 1 by
    /// ResetMultipliers.
    /// </summary>
    public float partnerDamageMultiplier = 1.0f;

    // ..................  First Group Fields  ............................

    // 1 =====   Serializable fields =====
    [SerializeField]
    public int PositionInScroll { get; set; }

    [SerializeField]
    public float IdleNormalizedTime { get; set; }

    [SerializeField]
    public float AttackNormalizedTime { get; set; }




    /// <summary>
    /// Each name is also the key into the skill data, the suffix of this partner's UI object names
    /// and the name of its combat object; its order plus one becomes PositionInScroll.
    /// </summary>
    public enum EType
    {
        // Level Up Partners
        Vadra, Grimson, StormOwl, FlyingFox, BlueMan, MasterX, LoneWolf, DeadSoul, MrGrimm, Grund, Valu, Glebe,
        Murmas, Zadra, Baharg, Darkmo, Catli, Amax, Orewall, GreenBlue
    };
    /// <summary>
    /// SkillsTable shows the skills table shared by all partners, filled with this partner's data.
    /// </summary>
    public enum EState { Normal, SkillsTable };
    /// <summary>
    /// LevelUp raises Level; SkillUp applies the skill unlocked at the current level without
    /// raising it.
    /// </summary>
    public enum EUpgradeType { LevelUp, SkillUp }

    // 2 =====  Private fields =====
    private EState mState;

    [SerializeField]
    private int mID;

    // 3 =====  NonSerialized fields =====
    [NonSerialized]
    public GameObject partnerGo;

    [NonSerialized]
    public GameObject partnerHeroGo;

    [SerializeField]
    private string mName;
    [NonSerialized]
    private Text uiNameTxt;

    [SerializeField]
    private int mLevel;
    [NonSerialized]
    private Text uiLevelTxt;

    /// <summary>
    /// Base for both pricing and damage: 50 for Vadra, otherwise the constructor's starting price.
    /// </summary>
    [SerializeField]
    private double mPriceBase;

    /// <summary>
    /// Cost of the next purchase as currently shown, covering mBuyInBulkCount steps.
    /// </summary>
    [SerializeField]
    private double mPrice;
    [NonSerialized]
    private Text uiGiNeedToHireTxt;
    [NonSerialized]
    private Text uiDpsTxt;
    [NonSerialized]
    private Text uiUpgradeTxt;

    [NonSerialized]
    public Button uiPartnerHireBtn;
    [NonSerialized]
    public Image uiPartnerHireImg;
    [NonSerialized]
    public Text uiPartnerHireTxt;
    [NonSerialized]
    public Button uiPartnerSkillsBtn;

    /// <summary>
    /// Chooses the hire button's sprites and text colour; in this class only Reset writes it.
    /// </summary>
    [SerializeField]
    public bool isOwned;
    [SerializeField]
    public PartnerHero.EState PhState;

    [NonSerialized]
    public Image uiIconImg;
    [NonSerialized]
    public Image uiShadowIconImg;
    [NonSerialized]
    private Sprite mIconSpr;
    [NonSerialized]
    private Sprite mShadowIconSpr;

    /// <summary>
    /// This partner's skills in data order, built in the constructor and searched by level to find
    /// boosts.
    /// </summary>
    public List<PartnerSkillReq> partnerSkillsReqList;

    [NonSerialized]
    private PartnerSkillsTable partnerSkillsTable;
    [NonSerialized]
    private PartnerBooster partnerBooster;
    [NonSerialized]
    private PartnerHero partnerHero;

    /// <summary>
    /// Accumulated by PartnerBooster and restored by ResetMultipliers; of these, this class reads
    /// only partnerDamageMultiplier.
    /// </summary>
    public float allDamageMultiplier;
    public float heroTapDamageMultiplier;
    public float heroCriticalChance;
    public float heroCriticalDamageMultiplier;
    public float enemyGoldProfitMultiplier;

    /// <summary>
    /// How many steps the next purchase covers; with zero, CalculateTotalPrice returns 0.
    /// </summary>
    [NonSerialized]
    private int mBuyInBulkCount = 0;

    /// <summary>
    /// Snapshot taken by the constructor through SaveInitValues and restored by Reset.
    /// </summary>
    [SerializeField]
    private string initName;
    [SerializeField]
    private double initPrice;
    [SerializeField]
    private int InitPositionInScroll;
    [SerializeField]
    private int initId;

    /// <summary>
    /// Shared skill data on the game root, so the constructor needs RootGame.Instance to be ready.
    /// </summary>
    private PartnerSkills partnerSkills { get { return RootGame.Instance.partnerSkills; } }

    public Partner(EType type)
    {
        Type = type;

        ResetMultipliers();

        switch (Type)
        {
            case EType.Vadra:
                mName = "Vadra";
                mPrice = 15;
                PositionInScroll = 1;
                ID = 1;
                break;

            case EType.Grimson:
                mName = "Grimson";
                mPrice = 2.85 * GetAmountFromPrefix("k");
                PositionInScroll = 18;
                ID = 2;
                break;

            case EType.StormOwl:
                mName = "Storm Owl";
                mPrice = 384 * GetAmountFromPrefix("k");
                PositionInScroll = 11;
                ID = 3;
                break;

            case EType.FlyingFox:
                mName = "Flying Fox";
                mPrice = 23.8 * GetAmountFromPrefix("m");
                PositionInScroll = 15;
                ID = 4;
                break;

            case EType.BlueMan:
                mName = "Blue Man";
                mPrice = 943 * GetAmountFromPrefix("m");
                PositionInScroll = 7;
                ID = 5;
                break;

            case EType.MasterX:
                mName = "Master X";
                mPrice = 54.7 * GetAmountFromPrefix("b");
                PositionInScroll = 2;
                ID = 6;
                break;

            case EType.LoneWolf:
                mName = "Lone Wolf";
                mPrice = 8.2 * GetAmountFromPrefix("t");
                PositionInScroll = 17;
                ID = 7;
                break;

            case EType.DeadSoul:
                mName = "Dead Soul";
                mPrice = 1.64 * GetAmountFromPrefix("aa");
                PositionInScroll = 9;
                ID = 8;
                break;

            case EType.MrGrimm:
                mName = "Mr. Grimm";
                mPrice = 2.46 * GetAmountFromPrefix("ab");
                PositionInScroll = 19;
                ID = 9;
                break;

            case EType.Grund:
                mName = "Grund";
                mPrice = 73.8 * GetAmountFromPrefix("ab");
                PositionInScroll = 8;
                ID = 10;
                break;

            case EType.Valu:
                mName = "Valu";
                mPrice = 2.44 * GetAmountFromPrefix("ac");
                PositionInScroll = 10;
                ID = 11;
                break;

            case EType.Glebe:
                mName = "Glebe";
                mPrice = 244 * GetAmountFromPrefix("ac");
                PositionInScroll = 5;
                ID = 12;
                break;

            case EType.Murmas:
                mName = "Murmas";
                mPrice = 48.7 * GetAmountFromPrefix("ad");
                PositionInScroll = 12;
                ID = 13;
                break;

            case EType.Zadra:
                mName = "Zadra";
                mPrice = 19.5 * GetAmountFromPrefix("ae");
                PositionInScroll = 14;
                ID = 14;
                break;

            case EType.Baharg:
                mName = "Baharg";
                mPrice = 21.4 * GetAmountFromPrefix("af");
                PositionInScroll = 20;
                ID = 15;
                break;

            case EType.Darkmo:
                mName = "Darkmo";
                mPrice = 2.36 * GetAmountFromPrefix("ah");
                PositionInScroll = 6;
                ID = 16;
                break;

            case EType.Catli:
                mName = "Catli";
                mPrice = 25.9 * GetAmountFromPrefix("ak");
                PositionInScroll = 16;
                ID = 17;
                break;

            case EType.Amax:
                mName = "Amax";
                mPrice = 28.5 * GetAmountFromPrefix("ap");
                PositionInScroll = 4;
                ID = 18;
                break;

            case EType.Orewall:
                mName = "Orewall";
                mPrice = 3.14 * GetAmountFromPrefix("aw");
                PositionInScroll = 13;
                ID = 19;
                break;

            case EType.GreenBlue:
                mName = "Green Blue";
                mPrice = 3.76 * GetAmountFromPrefix("bh");
                PositionInScroll = 3;
                ID = 20;
                break;
        }


        var partnerHeroesGo = RootGame.Instance.gsCombatGo.FindInTree("PartnerHeroes");

        // Replaces the position set in the switch with the enum's order plus one, so Vadra is 1
        // and GreenBlue is 20.
        PositionInScroll = ((int)Type) + 1;

        // Vadra's damage base is 50 while its starting price is 15; the others use their starting
        // price for both.
        mPriceBase = (int)Type == 0 ? 50 : mPrice;
        mLevel = 0;

        partnerSkillsReqList = new List<PartnerSkillReq>();
        // Needs Type and mName set first, because rows are matched by Type name and each entry
        // carries mName.
        CreatePartnerSkillsReqList();

        // Taken after the assignments above, so Reset restores exactly these values.
        SaveInitValues(mName, mPrice, PositionInScroll, ID);
    }

    // ..........   Second Group Fields  ..............

    public int ID
    {
        get
        {
            return mID;
        }
        set
        {
            mID = value;
        }
    }

    /// <summary>
    /// The setter also writes the label, so it needs Init to have run; Init itself shows the name
    /// in upper case.
    /// </summary>
    public string Name
    {
        get
        {
            return mName;
        }
        set
        {
            mName = value;
            uiNameTxt.text = mName;
        }
    }

    /// <summary>
    /// The setter writes the label as well and so needs Init's UI references.
    /// </summary>
    public int Level
    {
        get
        {
            return mLevel;
        }

        set
        {
            mLevel = value;
            uiLevelTxt.text = "LV. " + value;
        }
    }

    /// <summary>
    /// Prices mBuyInBulkCount steps from the current Level and UpgradeType, so both must be
    /// current.
    /// </summary>
    private void SetPrice()
    {
        Price = CalculateTotalPrice(Level);
    }

    /// <summary>
    /// Vadra is priced from 15 whatever mPriceBase holds.
    /// </summary>
    private double GetBasePrice()
    {
        var priceBase = mPriceBase;
        if (Type == EType.Vadra)
        {
            priceBase = 15;
        }

        return priceBase;
    }

    /// <summary>
    /// Sums mBuyInBulkCount steps. With one step, GetNextPrice prices it without advancing. With
    /// more, GetNextPrice advances the local level and upgrade type, so each step is priced at its
    /// own level. Example: count 3 from level 0 with no skills at levels 1 or 2 gives base × (M⁰ +
    /// M¹ + M²), M being the level price multiplier.
    /// </summary>
    private double CalculateTotalPrice(int startFrom)
    {
        EUpgradeType upgradeType = UpgradeType;
        double totalPrice = 0;

        var level = startFrom;
        var end = startFrom + mBuyInBulkCount;
        for (var i = startFrom; i < end; i++)
        {
            // Single-step mode depends on the step count, not on the loop index.
            totalPrice += GetNextPrice(ref level, ref upgradeType, end - startFrom == 1);
        }

        return totalPrice;
    }

    /// <summary>
    /// One step's price: base times the level multiplier raised to level, times the skill
    /// multiplier for a skill step. level and upgradeType are passed by ref so bulk callers can
    /// walk the step sequence; single-step mode leaves them unchanged.
    /// </summary>
    private double GetNextPrice(ref int level, ref EUpgradeType upgradeType, bool stepByOne)
    {
        var price = GetBasePrice() * Math.Pow(Constants.PartnerLevelUpgradePriceMultiplier, level);

        if (stepByOne)
        {
            if (LevelIsBoosted(level) && upgradeType == EUpgradeType.SkillUp)
            {
                price *= Constants.PartnersSkillUpgradePriceMultiplier;
            }
        }
        else
        {
            // In bulk mode a skill level takes two purchases, as LevelUp makes them. The skill step
            // is charged at five times the price and switches back to LevelUp without raising level.
            // A level-up raises level and switches to SkillUp when the new level unlocks a skill.
            if (LevelIsBoosted(level) && upgradeType == EUpgradeType.SkillUp)
            {
                price *= Constants.PartnersSkillUpgradePriceMultiplier;
                upgradeType = EUpgradeType.LevelUp;
            }
            else
            {
                level++;
                if (LevelIsBoosted(level))
                {
                    upgradeType = EUpgradeType.SkillUp;
                }
            }
        }

        return price;
    }

    /// <summary>
    /// Counts how many consecutive steps the current gold pays for, working on local copies of
    /// Level and UpgradeType. The result is at least 1, so a price can be shown even when nothing
    /// is affordable. Example: gold 100 and step prices 10, 20, 40, 80 give running totals 10, 30,
    /// 70, 150, so the count is 3.
    /// </summary>
    private int CalculateBuyInBulkMaxCount()
    {
        var count = 0;
        var upgradeType = UpgradeType;
        var level = Level;
        double totalPrice = 0;

        // If a single step at the current level already costs more than the gold, the count stops
        // at one.
        bool isBuyInBulkLowerThenOne = GetNextPrice(ref level, ref upgradeType, true) > RootGame.Instance.Gold;

        if (isBuyInBulkLowerThenOne)
        {
            count = 1;
            return count;
        }

        while (true)
        {
            // The loop ends at the first step whose running total exceeds Gold.
            var price = GetNextPrice(ref level, ref upgradeType, false);
            totalPrice += price;
            if (totalPrice <= RootGame.Instance.Gold)
            {
                count++;
            }
            else
            {
                // A count of 0 is raised to 1 so at least one step is priced.
                if (count == 0)
                {
                    count = 1;
                }
                else
                {
                    totalPrice -= price;
                }
                break;
            }
        }

        return count;
    }

    /// <summary>
    /// The setter refreshes the cost label and the button sprites, so it needs Init's UI
    /// references.
    /// </summary>
    public double Price
    {
        get
        {
            return mPrice;
        }

        set
        {
            mPrice = value;
            uiGiNeedToHireTxt.text = ChangeResourceAmountFormat(mPrice);
            SetButtonsTextures();
        }
    }

    public EType Type
    {
        get;
        set;
    }

    /// <summary>
    /// Which kind of step comes next; it defaults to LevelUp, the enum's first value.
    /// </summary>
    private EUpgradeType UpgradeType
    {
        get;
        set;
    }

    public EState State
    {
        get
        {
            return mState;
        }

        set
        {
            // Shows or hides the single table object shared by all partners; SkillsTable also
            // fills it with this partner's data.
            switch (value)
            {
                case EState.Normal:
                    RootGame.Instance.partnerSkillsTableGo.SetActive(false);
                    break;

                case EState.SkillsTable:
                    RootGame.Instance.partnerSkillsTableGo.SetActive(true);
                    // The coroutine runs on RootGame.Instance.
                    RootGame.Instance.StartCoroutine(ShowStatsTable());
                    break;

                default:
                    break;
            }
            mState = value;
        }

    }

    /// <summary>
    /// At level 0 the formula gives 0, so labels show NextLevelDamage for an unhired partner.
    /// </summary>
    public double Damage
    {
        get
        {
            return GetDamageFromLevel(Level);
        }
    }

    public double NextLevelDamage
    {
        get
        {
            return GetDamageFromLevel(Level + 1);
        }
    }

    public double NextTwoLevelsDamage
    {
        get
        {
            return GetDamageFromLevel(Level + 2);
        }
    }

    /// <summary>
    /// Fetches PartnerHero lazily and reports 0 while the combat object is hidden. Damage is
    /// divided by the animation length and rounded, then scaled by animator speed. Example: Damage
    /// 100, AnimationLength 0.5 and AnimatorSpeed 1.5 give 300. A length of zero or less uses
    /// Damage unchanged.
    /// </summary>
    public double DPS
    {
        get
        {
            if (!partnerHero)
                partnerHero = partnerHeroGo.GetComponent<PartnerHero>();

            if (!partnerHero.gameObject.activeSelf)
                return 0;

            var dps = partnerHero.AnimationLength > 0 ? Math.Round(Damage / partnerHero.AnimationLength) : Damage;
            return dps * partnerHero.AnimatorSpeed;
        }
    }

    // ..............  Public Methods  ...........
    public void CreatePartnerSkillsReqList()
    {
        // Keeps every data row whose NAME equals the enum name, in data order; that order becomes
        // the row order in ShowStatsTable.
        for (int i = 0; i < partnerSkills.dataArray.Length; i++)
        {
            if (GetPartnerSkillNameFromData(i) == Type.ToString())
            {
                var partnerSkillReq = new PartnerSkillReq(mName,
                                                          partnerSkills.dataArray[i].LEVEL,
                                                          partnerSkills.dataArray[i].DESCRIPTION,
                                                          partnerSkills.dataArray[i].NUMBER,
                                                          PartnerParser.ParseBoosterType(partnerSkills.dataArray[i].TYPE));
                partnerSkillsReqList.Add(partnerSkillReq);
            }
        }
    }

    /// <summary>
    /// An out-of-range index is logged and the first row's name is returned instead.
    /// </summary>
    private string GetPartnerSkillNameFromData(int ind)
    {
        try
        {
            return partnerSkills.dataArray[ind].NAME;
        }
        catch
        {
            Debug.LogError("Incorrect array index =" + ind);
            return partnerSkills.dataArray[0].NAME;
        }
    }

    /// <summary>
    /// Subscribes to game messages, binds UI, then sets the bulk count. Price itself is not
    /// recomputed here and keeps its constructor value until a message triggers a refresh.
    /// </summary>
    public override void Start()
    {
        base.Start();

        RootGame.Instance.OnAction += new GameActionHandler(HandleOnAction);
        Init();
        SetProbBuyInBulkCount();
    }

    /// <summary>
    /// Binds UI by name: the row object is EL_&lt;Type&gt;, and its parts are TXT_, BTN_ or IMG_
    /// followed by &lt;Type&gt;&lt;Part&gt;. The combat object is hidden here, so DPS reports 0
    /// until it is made active.
    /// </summary>
    public override void Init()
    {
        partnerGo = RootGame.Instance.partnersGo.FindInTree("EL_" + Type.ToString());
        uiNameTxt = partnerGo.FindInTree<Text>("TXT_" + Type.ToString() + "Name");
        uiLevelTxt = partnerGo.FindInTree<Text>("TXT_" + Type.ToString() + "Level");
        uiGiNeedToHireTxt = partnerGo.FindInTree<Text>("TXT_" + Type.ToString() + "GiNeedToHire");
        uiDpsTxt = partnerGo.FindInTree<Text>("TXT_" + Type.ToString() + "Dps");
        uiUpgradeTxt = partnerGo.FindInTree<Text>("TXT_" + Type.ToString() + "Upgrade");
        uiPartnerHireBtn = partnerGo.FindInTree<Button>("BTN_" + Type.ToString() + "Hire");
        uiPartnerHireImg = partnerGo.FindInTree<Image>("IMG_" + Type.ToString() + "Hire");
        uiPartnerHireTxt = partnerGo.FindInTree<Text>("TXT_" + Type.ToString() + "Hire");
        uiPartnerSkillsBtn = partnerGo.FindInTree<Button>("BTN_" + Type.ToString() + "Skills");
        uiIconImg = partnerGo.FindInTree<Image>("IMG_Icon");
        LoadIconImages("Sprites/Partners/map_partner_02", partnerGo);

        partnerHeroGo = RootGame.Instance.gsCombatGo.FindInTree(Type.ToString());
        partnerHeroGo.SetActive(false);

        partnerBooster = new PartnerBooster(this);
        partnerSkillsTable = RootGame.Instance.partnerSkillsTable;

        partnerHero = partnerHeroGo.GetComponent<PartnerHero>();

        uiNameTxt.text = mName.ToUpper();
        uiLevelTxt.text = "LV. " + mLevel;
        uiGiNeedToHireTxt.text = ChangeResourceAmountFormat(Price);
        // A pending skill step shows NEW SKILL instead of the next level's damage.
        if (LevelIsBoosted(mLevel) && UpgradeType == EUpgradeType.SkillUp)
        {
            uiUpgradeTxt.text = "UPGRADE: NEW SKILL";
        }
        else
        {
            uiUpgradeTxt.text = "UPGRADE: " + ChangeResourceAmountFormat(NextLevelDamage) + " DPS";
        }
        uiPartnerHireTxt.text = isOwned ? "UPGRADE" : "HIRE";
        // Unhired partners show what level 1 would deal, since damage at level 0 is 0.
        uiDpsTxt.text = "DPS: " + ChangeResourceAmountFormat(mLevel == 0 ? NextLevelDamage : DPS);

    }

    /// <summary>
    /// Every partner subscribes, so one partner's level-up or any gold change refreshes every
    /// partner's row and price.
    /// </summary>
    private void HandleOnAction(object sender, GameActionArgs e)
    {
        switch (e.Message)
        {
            case EMessage.PartnerLeveledUp:
            case EMessage.CurrencyGoldChanged:
                OnPartnerLevelUp();
                break;

            case EMessage.PartnerReachedNewSkill:
            case EMessage.WeaponChanged:
                SetUpgradeTxt();
                break;

            case EMessage.BuyInBulkMultiplierChanged:
                OnBuyInBulkStateSetted();
                break;
        }
    }

    private void OnCurrencyGoldChanged()
    {
        SetButtonsTextures();
        UpdateUpgradeTypeInfo();
    }

    private void OnPartnerLevelUp()
    {
        RootGame.Instance.StartCoroutine(UpdateInfo());
    }

    /// <summary>
    /// Waits one frame, then refreshes the buttons, recounts the bulk steps and reprices, in that
    /// order.
    /// </summary>
    private IEnumerator UpdateInfo()
    {
        yield return null;
        SetButtonsTextures();
        SetProbBuyInBulkCount();
        UpdateUpgradeTypeInfo();
    }

    /// <summary>
    /// Max mode counts affordable steps; other modes use the state's numeric value as the step
    /// count.
    /// </summary>
    private void SetProbBuyInBulkCount()
    {
        if (RootGame.Instance.buyInBulk.State == BuyInBulk.EBuyState.Max)
        {
            mBuyInBulkCount = CalculateBuyInBulkMaxCount();
        }
        else
        {
            mBuyInBulkCount = (int)RootGame.Instance.buyInBulk.State;
        }
    }

    /// <summary>
    /// The same refresh as UpdateInfo, done immediately.
    /// </summary>
    public void UpdatePrice()
    {
        SetButtonsTextures();
        SetProbBuyInBulkCount();
        UpdateUpgradeTypeInfo();
    }

    private void OnBuyInBulkStateSetted()
    {
        SetProbBuyInBulkCount();
        UpdateUpgradeTypeInfo();
    }

    /// <summary>
    /// Refreshes the DPS and next-upgrade labels without touching Price.
    /// </summary>
    private void SetUpgradeTxt()
    {
        uiDpsTxt.text = "DPS: " + ChangeResourceAmountFormat(mLevel == 0 ? NextLevelDamage : DPS);
        if (LevelIsBoosted(mLevel) && UpgradeType == EUpgradeType.SkillUp)
        {
            uiUpgradeTxt.text = "UPGRADE: NEW SKILL";
        }
        else
        {
            uiUpgradeTxt.text = "UPGRADE: " + ChangeResourceAmountFormat(NextLevelDamage) + " DPS";
        }
    }

    /// <summary>
    /// Compares gold with Price, so it reflects the last computed bulk price. Affordable owned
    /// partners get green sprites and white text. Affordable unhired ones get buy sprites and dark
    /// text. Unaffordable ones get the disabled sprite and dark text.
    /// </summary>
    private void SetButtonsTextures()
    {
        var ss = new SpriteState();
        if (RootGame.Instance.Gold >= Price)
        {
            if (isOwned)
            {
                RootGame.Instance.SetBtnEnableTexture(ref ss, uiPartnerHireImg, RootGame.Instance.sprGreenIdle, RootGame.Instance.sprGreenPressed);
            }
            else
            {
                RootGame.Instance.SetBtnEnableTexture(ref ss, uiPartnerHireImg, RootGame.Instance.sprSkillBuyIdle, RootGame.Instance.sprSkillBuyPressed);
            }
            uiPartnerHireBtn.GetComponentInChildren<Text>(true).color = HexToColor32(isOwned ? "ffffff" : "323232");
            uiGiNeedToHireTxt.color = HexToColor32(isOwned ? "ffffff" : "323232");
        }
        else
        {
            RootGame.Instance.SetBtnDisableTexture(ref ss, uiPartnerHireImg, RootGame.Instance.sprSkillBuyDisabled);
            uiPartnerHireBtn.GetComponentInChildren<Text>(true).color = HexToColor32("323232");
            uiGiNeedToHireTxt.color = HexToColor32("323232");
        }
        uiPartnerHireBtn.spriteState = ss;
    }

    /// <summary>
    /// Restores the constructor snapshot through setters that also update labels; Level 0 with
    /// LevelUp makes the next step a hire. Needs Init to have run, since it uses the UI and the
    /// hero component.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        Name = initName;
        Price = initPrice;
        PositionInScroll = InitPositionInScroll;
        ID = initId;
        Level = 0;
        isOwned = false;
        ResetMultipliers();
        UpgradeType = EUpgradeType.LevelUp;
        partnerHeroGo.SetActive(false);
        partnerHero.SetQuickFireBoosterEffect(false);
        uiPartnerHireTxt.text = "HIRE";
        uiDpsTxt.text = "DPS: " + ChangeResourceAmountFormat(NextLevelDamage);
        uiUpgradeTxt.text = "UPGRADE: " + ChangeResourceAmountFormat(NextLevelDamage) + " DPS";
    }

    /// <summary>
    /// Multiplicative fields return to 1 and the additive critical chance returns to 0, matching
    /// how PartnerBooster combines each.
    /// </summary>
    private void ResetMultipliers()
    {
        partnerDamageMultiplier = 1;
        allDamageMultiplier = 1;
        heroTapDamageMultiplier = 1;
        heroCriticalChance = 0;
        heroCriticalDamageMultiplier = 1;
        enemyGoldProfitMultiplier = 1;
    }

    /// <summary>
    /// Returns the sprite named &lt;Type&gt;&lt;postStr&gt;, or null when no name matches or the
    /// index falls outside icons.
    /// </summary>
    private Sprite GetSpriteByName(Sprite[] icons, string[] names, string postStr)
    {
        if (Array.IndexOf(names, Type.ToString() + postStr) <= icons.Length - 1 && Array.IndexOf(names, Type.ToString() + postStr) > -1)
        {
            return icons[Array.IndexOf(names, Type.ToString() + postStr)];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Picks this partner's icon from all sprites loaded at source and falls back to a default icon
    /// when none matches.
    /// </summary>
    private void LoadIconImages(string source, GameObject rootGo)
    {
        var localImages = Resources.LoadAll<Sprite>(source);
        var names = new string[localImages.Length];
        for (var i = 0; i < names.Length; i++)
        {
            names[i] = localImages[i].name;
        }

        mIconSpr = GetSpriteByName(localImages, names, "_icon");

        if (mIconSpr == null)
        {
            mIconSpr = Resources.Load<Sprite>("Sprites/Skills/Deffault_icon");
        }

        uiIconImg.sprite = mIconSpr;
    }

    /// <summary>
    /// Fills the shared table after one yield. In LevelUp mode, rows at or below Level count as
    /// achieved. In SkillUp mode, the row at Level is current because its skill is still to be
    /// bought. Example: skills at 10 and 25 with Level 10 in SkillUp mark the rows current and
    /// unachieved.
    /// </summary>
    private IEnumerator ShowStatsTable()
    {
        yield return partnerSkillsTable.txtLevelNeedList.Count == partnerSkillsReqList.Count;
        partnerSkillsTable.imgIcon.sprite = mIconSpr;
        partnerSkillsTable.txtName.text = mName;
        partnerSkillsTable.txtLevel.text = mLevel.ToString();
        partnerSkillsTable.txtDps.text = ChangeResourceAmountFormat(mLevel == 0 ? NextLevelDamage : DPS);
        partnerSkillsTable.txtDescription.text = PartnerUtils.GetDescription(Type);
        try
        {
            // Rows run to the table's size; a mismatch with the skill list throws, and the catch
            // logs every size.
            for (var i = 0; i < partnerSkillsTable.levelsNeed.Length; i++)
            {
                partnerSkillsTable.txtLevelNeedList[i].text = "Lvl." + partnerSkillsReqList[i].Level;
                partnerSkillsTable.txtDescriptionList[i].text = partnerSkillsReqList[i].Description + " " + partnerSkillsReqList[i].Value + "%";
                if (UpgradeType == EUpgradeType.LevelUp)
                {
                    if (Level < partnerSkillsReqList[i].Level)
                    {
                        SetUnachievedTableGraphic(i);
                    }
                    else
                    {
                        SetAchivedTableGraphic(i);
                    }
                }
                else if (UpgradeType == EUpgradeType.SkillUp)
                {
                    if (Level < partnerSkillsReqList[i].Level)
                    {
                        SetUnachievedTableGraphic(i);
                    }
                    else if (Level == partnerSkillsReqList[i].Level)
                    {
                        SetCurrentTableGraphic(i);
                    }
                    else
                    {
                        SetAchivedTableGraphic(i);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Warning " + e.Message);
            Debug.Log("partnerSkillsTable.levelsNeed.Length =" + partnerSkillsTable.levelsNeed.Length);
            Debug.Log("partnerSkillsReqList.Count =" + partnerSkillsReqList.Count);
            Debug.Log("partnerSkillsTable.uiLevelNeedList.Count =" + partnerSkillsTable.txtLevelNeedList.Count);
            Debug.Log("partnerSkillsTable.uiDescriptionList.Count =" + partnerSkillsTable.txtDescriptionList.Count);
        }
    }

    private void SetUnachievedTableGraphic(int ind)
    {
        partnerSkillsTable.imgIconList[ind].sprite = partnerSkillsTable.skillUnachievedSpr;
        partnerSkillsTable.txtLevelNeedList[ind].color = partnerSkillsTable.skillUnachievedClr;
        partnerSkillsTable.txtDescriptionList[ind].color = partnerSkillsTable.skillUnachievedClr;
    }

    private void SetCurrentTableGraphic(int ind)
    {
        partnerSkillsTable.imgIconList[ind].sprite = partnerSkillsTable.skillCurrentSpr;
        partnerSkillsTable.txtLevelNeedList[ind].color = partnerSkillsTable.skillCurrentClr;
        partnerSkillsTable.txtDescriptionList[ind].color = partnerSkillsTable.skillCurrentClr;
    }

    private void SetAchivedTableGraphic(int ind)
    {
        partnerSkillsTable.imgIconList[ind].sprite = partnerSkillsTable.skillAchievedSpr;
        partnerSkillsTable.txtLevelNeedList[ind].color = partnerSkillsTable.skillAchievedClr;
        partnerSkillsTable.txtDescriptionList[ind].color = partnerSkillsTable.skillAchievedClr;
    }

    /// <summary>
    /// Runs mBuyInBulkCount single steps, each a level or a skill, with the loop bound fixed before
    /// the steps begin. In Max mode the count then returns to 1 and Price is recomputed. The
    /// PartnerLeveledUp message makes every partner recount and reprice one frame later.
    /// </summary>
    public void Upgrade()
    {
        int startLevel = Level;
        var end = startLevel + mBuyInBulkCount;
        for (int level = startLevel; level < end; level++)
        {
            LevelUp();
        }

        if (RootGame.Instance.buyInBulk.State == BuyInBulk.EBuyState.Max)
        {
            mBuyInBulkCount = 1;
            SetPrice();
        }

        RootGame.Instance.Notify(this, EMessage.PartnerLeveledUp);
    }

    /// <summary>
    /// A LevelUp step raises Level, counts toward the lifetime upgrade trophy and, if the new level
    /// unlocks a skill, makes the next step a SkillUp. A SkillUp step applies that skill and
    /// returns to LevelUp without changing Level.
    /// </summary>
    private void LevelUp()
    {
        if (UpgradeType == EUpgradeType.LevelUp)
        {
            Level++;

            PartnersManager.LifeTimePartnersUpgradesCount++;
            RootGame.TrophiesTtManager.CheckTrophiesTtEarned(
                PartnersManager.LifeTimePartnersUpgradesCount, TrophyTT.EType.LevelUpPartnersTimes);
            var levelIsBoosted = LevelIsBoosted(Level);
            if (levelIsBoosted)
            {
                UpgradeType = EUpgradeType.SkillUp;
            }
        }
        else if (UpgradeType == EUpgradeType.SkillUp)
        {
            ExecuteBoosterEffect();
            UpgradeType = EUpgradeType.LevelUp;
            RootGame.Instance.Notify(EMessage.PartnerReachedNewSkill, this);
        }

        SetUpgradeTxt();
    }

    /// <summary>
    /// Recomputes Price for the current bulk count and refreshes the labels; the Price setter
    /// refreshes the buttons too. Level 0 shows HIRE.
    /// </summary>
    private void UpdateUpgradeTypeInfo()
    {
        SetPrice();
        uiGiNeedToHireTxt.text = ChangeResourceAmountFormat(Price);
        uiPartnerHireTxt.text = Level == 0 ? "HIRE" : "UPGRADE";
        uiDpsTxt.text = "DPS: " + ChangeResourceAmountFormat(DPS);
    }

    /// <summary>
    /// True when some skill entry unlocks at exactly this level.
    /// </summary>
    private bool LevelIsBoosted(int level)
    {
        for (int i = 0; i < partnerSkillsReqList.Count; i++)
        {
            if (level == partnerSkillsReqList[i].Level)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Index of the skill at the current Level; returns 0 both for a match on the first entry and
    /// for no match.
    /// </summary>
    private int GetBoostedLevelIndex
    {
        get
        {
            for (int i = 0; i < partnerSkillsReqList.Count; i++)
            {
                if (Level == partnerSkillsReqList[i].Level)
                {
                    return i;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// Assumes a skill entry at mLevel. LevelUp calls this only in SkillUp mode, which it sets only
    /// after LevelIsBoosted returned true. Without a match, FindIndex returns -1 and the indexing
    /// throws.
    /// </summary>
    private void ExecuteBoosterEffect()
    {
        var partnerSkillIndex = partnerSkillsReqList.FindIndex(item => item.Level == mLevel);
        partnerBooster.Execute(partnerSkillsReqList[partnerSkillIndex].BoosterType, partnerSkillsReqList[partnerSkillIndex].Value);
        uiLevelTxt.text = "LV. " + mLevel;
    }

    private void SaveInitValues(string name, double price, int positionInScroll, int id)
    {
        initName = name;
        initPrice = price;
        InitPositionInScroll = positionInScroll;
        initId = id;
    }

    /// <summary>
    /// Ceiling of a growth formula in level and ID, scaled by this partner's multiplier, the global
    /// damage multiplier, the quick-fire booster and the weapon's partner bonus added to 1. At
    /// level 0 the factor 1.075^0 − 1 is 0, so damage is 0. ID is capped at 15 inside the base but
    /// used in full as the exponent.
    /// </summary>
    double GetDamageFromLevel(int level)
    {
        double damage = 0;
        damage = Math.Ceiling(mPriceBase * Math.Pow(1.075, level - 1) * (Math.Pow(1.075, level) - 1) * (Math.Pow(.904, level - 1) * (Math.Pow(1 - 0.019 * Math.Min(ID, 15), ID) / (0.25 * 3))));

        return damage
               * partnerDamageMultiplier
               * RootGame.Instance.AllDamageMultiplier
               * Booster.partnersQuickFireDamageMultiplier
               * (1 + RootGame.Instance.Hero.SelectedWeapon.partnersDamageMultiplier);
    }
}
