/*
 * Acts as the scene's central controller for an idle/combat game: it finds UI objects and manager
 * components in the hierarchy, routes button presses and the Escape key to screen changes, and
 * mirrors saved currency values into on-screen text. Awake resolves references, binds the model
 * lists from the shared game data and runs every element creator. Start then gathers all models
 * for per-frame updates, subscribes to actions and sets the initial centre and root states. The
 * State, CenterState and currency setters change the UI, write to the shared game data and
 * broadcast messages. HandleOnAction listens to those messages to refresh the gold label and
 * choose which advert button is visible.
 */
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.UI;

public class RootGame : RootBase
{
	/// <summary>
	/// Set to the most recently awakened RootGame and exposed through Instance, which other classes
	/// and this class's own setters use.
	/// </summary>
	private static RootGame mInstance;

	private EState mState;

	/// <summary>
	/// Built in Start from all model lists so that Update can tick every model in a single loop.
	/// </summary>
	private List<ModelBase> modelsList;

	private ECenterState mCenterState;

	private Text uiExpTxt;

	private Text uiGiTxt;

	private Text uiPbTxt;

	public Sprite sprSkillIdle;

	public Sprite sprSkillPressed;

	public Sprite sprSkillDisabled;

	public Sprite sprSkillBuyIdle;

	public Sprite sprSkillBuyPressed;

	public Sprite sprSkillBuyDisabled;

	public Sprite sprGreenIdle;

	public Sprite sprGreenPressed;

	public SkillBuilding skillBuilding;

	private GameObject scroll;

	public GameObject scrollContent;

	public List<PartnerHero> partnerHeroesList;

	public CashUpgrades cashUpgrades;

	public UpgradeAcParser upgradeAcParser;

	public SagesUpgrades sagesUpgrages;

	public UpgradeTtParser upgradeTtParser;

	public TrophiesAC trophiesAC;

	public TrophiesCT trophiesCT;

	public PartnerSkills partnerSkills;

	public PartnerParser partnerParser;

	public GameObject bgGo;

	public GameObject gameGo;

	public GameObject menuGo;

	public GameObject earnedOfflineGo;

	public GameObject adsGo;

	public GameObject purchaseGo;

	public GameObject purchaseIAPGo;

	public GameObject thophyNotificationGo;

	public Text txtPurchaseIAPMessage;

	public AdsManager AdsManager;

	private CanvasGroup gameCanvasGroup;

	private CanvasGroup menuCanvasGroup;

	public RectTransform bgGoRectTransform;

	private VerticalLayoutGroup gameVerticalLayout;

	public GameObject topBarGo;

	public GameObject centerGo;

	public GameObject bottomBarGo;

	private HorizontalLayoutGroup centerHorizontalLayout;

	private TopBar topBar;

	public GameObject gsSbGo;

	public GameObject gsCombatGo;

	public GameObject gsStrongholdGo;

	[HideInInspector]
	public GameObject skillesGo;

	[HideInInspector]
	public GameObject skillTrainersGo;

	[HideInInspector]
	public GameObject trophiesGo;

	[HideInInspector]
	public GameObject sagesGo;

	[HideInInspector]
	public GameObject partnersGo;

	[HideInInspector]
	public GameObject weaponsGo;

	[HideInInspector]
	public GameObject boostersGo;

	[HideInInspector]
	public GameObject upgradesGo;

	[HideInInspector]
	public GameObject depotGo;

	[HideInInspector]
	public GameObject heroStatsGo;

	[HideInInspector]
	public GameObject settingsGo;

	[HideInInspector]
	public GameObject promoCodeReaderViewGo;

	private ChangeGameStateButton changeGameStateButton;

	private Text uiDpsTxt;

	private Text uiDpsTxtValue;

	private Text uiExpPs;

	public Text uiBossesDefeatedTxtValue;

	public GameObject uiInfoGo;

	public GameObject uiBoostersGo;

	public GameObject uiResourcesGo;

	public GameObject uiAdvertisingUsualGo;

	public GameObject uiAdvertisingCombatGo;

	public GameObject uiAdvertisingUsualOfflineGo;

	public Button uiAdvertisingUsualBtn;

	public Button uiAdvertisingCombatBtn;

	public Button uiAdvertisingUsualOfflineBtn;

	public Image uiAdvertisingUsualImg;

	public Image uiAdvertisingCombatImg;

	public Image uiAdvertisingUsualOfflineImg;

	public Text uiAdvertisingUsualTxt;

	public Text uiAdvertisingCombatTxt;

	public Text uiAdvertisingUsualOfflineTxt;

	public BuyInBulk buyInBulk;

	public OfflineEarning OfflineEarning;

	public City City;

	public bool IsTest;

	private Button uiExpBtn;

	public GameObject ScreenShotAreaGo;

	public Depo Depo;

	public Sages Sages;

	public GameObject partnerSkillsTableGo;

	public GameObject skillTrainersInfoGo;

	public SkillTrainersInfo skillTrainersInfo;

	public WeaponDetailedView weaponsDetailedView;

	public NextCityRequirementsView nextCityRequirementsView;

	public GotoNextCityView gotoNextCityView;

	public NextCityFlashScreen nextCityFlashScreen;

	public IOSCloudDataView iOSCloudDataView;

	public ResetProgressView resetProgressView;

	public FeedbackScreenView feedbackScreenView;

	public OutroScreenView outroScreenView;

	public OutroScreenView2 outroScreenView2;

	/// <summary>
	/// These two flags decide where an exit button or Escape returns to: Settings if the screen
	/// came from Settings, otherwise the menu if it came from the menu, otherwise the Skilles view.
	/// Settings is checked first.
	/// </summary>
	private bool isScreenOpenedFromMenu;

	private bool isScreenOpenedFromSettings;

	/// <summary>
	/// Remembers the last root state other than EarnedOffline, so the offline-earnings screen is
	/// never stored as the place to return to.
	/// </summary>
	private EState lastGameState;

	/// <summary>
	/// Built lazily on first use by AdditionalCanvasGroups and shown or hidden together with the
	/// game canvas.
	/// </summary>
	private List<CanvasGroup> additionalCanvasGroups;

	public int SKILLS_COUNT { get; set; }

	public int SKILL_TRAINERS_COUNT { get; set; }

	public int PARTNERS_COUNT { get; set; }

	public int WEAPONS_COUNT { get; set; }

	public int BOOSTERS_COUNT { get; set; }

	public int UPGRADES_AC_COUNT { get; set; }

	public int UPGRADES_TT_COUNT { get; set; }

	public int DEPO_PRODUCTS_COUNT { get; set; }

	public int CurI { get; set; }

	/// <summary>
	/// Keyed by the full type name string that Type.ToString returns. Dictionary.Add throws on a
	/// duplicate key, so each type can register only one creator.
	/// </summary>
	public Dictionary<string, IGameElementCreator> Creators { get; set; }

	public static SkillsManager SkillsManager { get; set; }

	public static SkillTrainersManager SkillTrainersManager { get; set; }

	public static TrophiesAcManager TrophiesAcManager { get; set; }

	public static TrophiesTtManager TrophiesTtManager { get; set; }

	public static PartnersManager PartnersManager { get; set; }

	public static WeaponsManager WeaponsManager { get; set; }

	public static BoostersManager BoostersManager { get; set; }

	public static UpgradesAcManager UpgradesAcManager { get; set; }

	public static UpgradesTtManager UpgradesTtManager { get; set; }

	public List<Skill> sList { get; set; }

	public List<SkillTrainer> sTrainList { get; set; }

	public List<TrophyAC> trophiesACList { get; set; }

	public List<TrophyTT> trophiesTTList { get; set; }

	public List<Partner> partnersList { get; set; }

	public List<Weapon> weaponsList { get; set; }

	public List<Booster> boostersList { get; set; }

	public List<UpgradeAC> upgradesAcList { get; set; }

	public List<UpgradeTT> upgradesTtList { get; set; }

	public List<DepoProduct> depoProductsList { get; set; }

	public Hero Hero { get; set; }

	public Enemy Enemy { get; set; }

	public Upgrades Upgrades { get; set; }

	public Settings Settings { get; set; }

	public PartnerSkillsTable partnerSkillsTable { get; set; }

	public ScreenInfo ScreenInfo { get; set; }

	public Tutorial Tutorial { get; set; }

	public GameObject TutorialGo { get; set; }

	public static SaveDataManager SaveDataManager { get; set; }

	/// <summary>
	/// Resolves every object by name through FindInTree. Objects whose components are read on the
	/// next line must exist, because GetComponent is called on the result straight away.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		mInstance = this;
		TutorialGo = base.gameObject.FindInTree("Tutorial");
		Tutorial = TutorialGo.GetComponent<Tutorial>();
		gameGo = base.gameObject.FindInTree("Game");
		bgGoRectTransform = gameGo.GetComponent<RectTransform>();
		gameVerticalLayout = gameGo.GetComponent<VerticalLayoutGroup>();
		gameCanvasGroup = gameGo.GetComponent<CanvasGroup>();
		bgGo = base.gameObject.FindInTree("BG");
		menuGo = base.gameObject.FindInTree("Menu");
		menuCanvasGroup = menuGo.GetComponent<CanvasGroup>();
		adsGo = base.gameObject.FindInTree("Ads");
		AdsManager = adsGo.GetComponent<AdsManager>();
		purchaseGo = base.gameObject.FindInTree("Purchase");
		purchaseIAPGo = base.gameObject.FindInTree("PurchaseIAP");
		txtPurchaseIAPMessage = base.gameObject.FindInTree<Text>("TXT_Message");
		earnedOfflineGo = base.gameObject.FindInTree("EarnedOffline");
		thophyNotificationGo = base.gameObject.FindInTree("ThophyNotification");
		topBarGo = base.gameObject.FindInTree("UI_TopBar");
		centerGo = base.gameObject.FindInTree("UI_Center");
		centerHorizontalLayout = centerGo.GetComponent<HorizontalLayoutGroup>();
		bottomBarGo = base.gameObject.FindInTree("UI_BottomBar");
		topBar = new TopBar();
		gsSbGo = base.gameObject.FindInTree("GS_SB");
		gsCombatGo = base.gameObject.FindInTree("GS_Combat");
		gsStrongholdGo = base.gameObject.FindInTree("GS_Stronghold");
		skillesGo = base.gameObject.FindInTree("Skilles");
		skillTrainersGo = base.gameObject.FindInTree("SkillTrainers");
		trophiesGo = base.gameObject.FindInTree("Trophies");
		sagesGo = base.gameObject.FindInTree("Sages");
		partnersGo = base.gameObject.FindInTree("Partners");
		weaponsGo = base.gameObject.FindInTree("Weapons");
		boostersGo = base.gameObject.FindInTree("Boosters");
		upgradesGo = base.gameObject.FindInTree("Upgrades");
		depotGo = base.gameObject.FindInTree("Depot");
		heroStatsGo = base.gameObject.FindInTree("HeroStats");
		settingsGo = base.gameObject.FindInTree("Settings");
		promoCodeReaderViewGo = base.gameObject.FindInTree("PromoCodeReaderView");
		SkillsManager = gameGo.GetComponent<SkillsManager>();
		SkillTrainersManager = gameGo.GetComponent<SkillTrainersManager>();
		TrophiesAcManager = gameGo.GetComponent<TrophiesAcManager>();
		TrophiesTtManager = gameGo.GetComponent<TrophiesTtManager>();
		PartnersManager = gameGo.GetComponent<PartnersManager>();
		WeaponsManager = gameGo.GetComponent<WeaponsManager>();
		BoostersManager = gameGo.GetComponent<BoostersManager>();
		UpgradesAcManager = gameGo.GetComponent<UpgradesAcManager>();
		UpgradesTtManager = gameGo.GetComponent<UpgradesTtManager>();
		upgradeAcParser = new UpgradeAcParser();
		upgradeTtParser = new UpgradeTtParser();
		Depo = depotGo.GetComponent<Depo>();
		Sages = gameGo.GetComponent<Sages>();
		Upgrades = upgradesGo.GetComponent<Upgrades>();
		Settings = gameGo.GetComponent<Settings>();
		uiExpTxt = base.gameObject.FindInTree<Text>("TXT_Exp");
		uiGiTxt = base.gameObject.FindInTree<Text>("TXT_GI");
		uiPbTxt = base.gameObject.FindInTree<Text>("TXT_PB");
		changeGameStateButton = base.gameObject.FindInTree<ChangeGameStateButton>("BTN_ChangeGameState");
		uiDpsTxt = base.gameObject.FindInTree<Text>("TXT_Dps");
		uiDpsTxtValue = base.gameObject.FindInTree<Text>("TXT_DpsValue");
		uiExpPs = base.gameObject.FindInTree<Text>("TXT_ExpPs");
		// The experience-per-second label starts hidden. Nothing in this class shows it again.
		uiExpPs.gameObject.SetActive(false);
		uiBossesDefeatedTxtValue = base.gameObject.FindInTree<Text>("TXT_BossesDefeatedValue");
		uiInfoGo = base.gameObject.FindInTree("UI_Info");
		uiBoostersGo = base.gameObject.FindInTree("UI_Boosters");
		uiResourcesGo = base.gameObject.FindInTree("UI_Resources");
		uiAdvertisingUsualGo = base.gameObject.FindInTree("BTN_AdvertisingUsual");
		uiAdvertisingCombatGo = base.gameObject.FindInTree("BTN_AdvertisingCombat");
		uiAdvertisingUsualOfflineGo = base.gameObject.FindInTree("BTN_AdvertisingUsualOffline");
		uiAdvertisingUsualBtn = uiAdvertisingUsualGo.GetComponent<Button>();
		uiAdvertisingCombatBtn = uiAdvertisingCombatGo.GetComponent<Button>();
		uiAdvertisingUsualOfflineBtn = uiAdvertisingUsualOfflineGo.GetComponent<Button>();
		uiAdvertisingUsualImg = uiAdvertisingUsualGo.GetComponent<Image>();
		uiAdvertisingCombatImg = uiAdvertisingCombatGo.GetComponent<Image>();
		uiAdvertisingUsualOfflineImg = uiAdvertisingUsualOfflineGo.GetComponent<Image>();
		uiAdvertisingUsualTxt = uiAdvertisingUsualGo.FindInTree<Text>("TXT_Timer");
		uiAdvertisingCombatTxt = uiAdvertisingCombatGo.FindInTree<Text>("TXT_Timer");
		uiAdvertisingUsualOfflineTxt = uiAdvertisingUsualOfflineGo.FindInTree<Text>("TXT_Timer");
		buyInBulk = new BuyInBulk();
		OfflineEarning = new OfflineEarning();
		Hero = base.gameObject.FindInTree<Hero>("Hero");
		Enemy = base.gameObject.FindInTree<Enemy>("Enemy");
		City = base.gameObject.FindInTree<City>("BG");
		ScreenShotAreaGo = base.gameObject.FindInTree("HeroScreenShotArea");
		partnerSkillsTableGo = base.gameObject.FindInTree("PartnerSkillsTable");
		partnerSkillsTable = partnerSkillsTableGo.GetComponent<PartnerSkillsTable>();
		// The partner skills table and the skill trainers info are fetched while still active and
		// only then hidden, so their components are captured first.
		partnerSkillsTableGo.SetActive(false);
		skillTrainersInfoGo = base.gameObject.FindInTree("SkillTrainersInfo");
		skillTrainersInfo = skillTrainersInfoGo.GetComponent<SkillTrainersInfo>();
		skillTrainersInfoGo.SetActive(false);
		weaponsDetailedView = base.gameObject.FindInTree<WeaponDetailedView>("WeaponDetailedView");
		nextCityRequirementsView = base.gameObject.FindInTree<NextCityRequirementsView>("NextCityRequirements");
		gotoNextCityView = base.gameObject.FindInTree<GotoNextCityView>("GotoNextCityScreen");
		nextCityFlashScreen = base.gameObject.FindInTree<NextCityFlashScreen>("NextCityFlashScreen");
		iOSCloudDataView = base.gameObject.FindInTree<IOSCloudDataView>("IOSCloudDataScreen");
		resetProgressView = base.gameObject.FindInTree<ResetProgressView>("ResetProgressScreen");
		feedbackScreenView = base.gameObject.FindInTree<FeedbackScreenView>("FeedbackScreen");
		outroScreenView = base.gameObject.FindInTree<OutroScreenView>("OutroScreen1");
		outroScreenView2 = base.gameObject.FindInTree<OutroScreenView2>("OutroScreen2");
		ScreenInfo = base.gameObject.GetComponent<ScreenInfo>();
		SaveDataManager = GetComponent<SaveDataManager>();
		// InitLists assigns the model lists before FillInitData runs the creators, so anything the
		// creators read from those lists is already assigned.
		InitLists();
		FillInitData();
		uiExpBtn = base.gameObject.FindInTree<Button>("IMG_Exp");
	}

	/// <summary>
	/// Forces the skill-building sub-screens active at Start, so each screen's own start-up code
	/// can run even if it was left inactive in the scene.
	/// </summary>
	private void CheckEnabledSbObjects()
	{
		if (!skillesGo.activeSelf)
		{
			skillesGo.SetActive(true);
		}
		if (!skillTrainersGo.activeSelf)
		{
			skillTrainersGo.SetActive(true);
		}
		if (!skillTrainersGo.activeSelf)
		{
			skillTrainersGo.SetActive(true);
		}
		if (!trophiesGo.activeSelf)
		{
			trophiesGo.SetActive(true);
		}
		if (!sagesGo.activeSelf)
		{
			sagesGo.SetActive(true);
		}
		if (!partnersGo.activeSelf)
		{
			partnersGo.SetActive(true);
		}
		if (!weaponsGo.activeSelf)
		{
			weaponsGo.SetActive(true);
		}
		if (!boostersGo.activeSelf)
		{
			boostersGo.SetActive(true);
		}
		if (!upgradesGo.activeSelf)
		{
			upgradesGo.SetActive(true);
		}
		if (!depotGo.activeSelf)
		{
			depotGo.SetActive(true);
		}
		if (!heroStatsGo.activeSelf)
		{
			heroStatsGo.SetActive(true);
		}
		if (!settingsGo.activeSelf)
		{
			settingsGo.SetActive(true);
		}
	}

	/// <summary>
	/// The order matters here. skillBuilding is created before CenterState is set, because the
	/// CenterState setter and HandleOnAction both read skillBuilding.State. The handler is
	/// subscribed before State is set, so the RootStateChanged message from that assignment is
	/// received.
	/// </summary>
	public override void Start()
	{
		base.Start();
		CheckEnabledSbObjects();
		modelsList = new List<ModelBase>();
		// weaponsList starts as a new empty list in InitLists, so it adds only the weapons placed
		// in it by the time Start runs.
		modelsList.AddRange(sList.ToArray());
		modelsList.AddRange(sTrainList.ToArray());
		modelsList.AddRange(trophiesACList.ToArray());
		modelsList.AddRange(trophiesTTList.ToArray());
		modelsList.AddRange(partnersList.ToArray());
		modelsList.AddRange(weaponsList.ToArray());
		modelsList.AddRange(boostersList.ToArray());
		modelsList.AddRange(upgradesAcList.ToArray());
		modelsList.AddRange(upgradesTtList.ToArray());
		for (int i = 0; i < modelsList.Count; i++)
		{
			modelsList[i].Start();
		}
		skillBuilding = new SkillBuilding();
		OnAction += HandleOnAction;
		SetStartParameters();
		PartnersManager.CheckHired();
		// Calls CalculateDps repeatedly, with the same value used for both the first delay and the
		// repeat interval.
		InvokeRepeating("CalculateDps", Constants.CalculateDPSTimeValue, Constants.CalculateDPSTimeValue);
		CenterState = ECenterState.SkillBuilding;
		State = EState.Game;
		CheckOfflineMinimumTime();
		AdsManager.CheckMultipliers();
		AdsManager.CheckPerksReset();
		uiAdvertisingUsualGo.SetActive(Tutorial.IsStarted);
		uiAdvertisingCombatGo.SetActive(false);
		// A stored exit or suspend time of zero means no earlier exit was recorded, and any
		// pending local notifications are cancelled.
		if (ExitOrSuspendDateTime == 0L)
		{
			Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
		}
	}

	/// <summary>
	/// Handles the gold-drop message on its own: the gold label shows the amount passed in e.Data,
	/// and the resources animator gets the GoldIncrease trigger. Of all other messages, only the
	/// three state changes go further. They refresh the gold label from the stored gold. Once the
	/// tutorial has ended, they hide both advert buttons and show the usual or combat one. This
	/// happens only on the main Skilles view in the Game state, or whenever a trophy notification
	/// is showing.
	/// </summary>
	private void HandleOnAction(object sender, GameActionArgs e)
	{
		if (e.Message == EMessage.GoldDropReachedUIText)
		{
			// e.Data is unboxed straight to double, so the sender must box a double; any other
			// type throws InvalidCastException.
			double gold = (double)e.Data;
			uiGiTxt.text = ChangeResourceAmountFormat(gold);
			uiResourcesGo.GetComponent<Animator>().SetTrigger("GoldIncrease");
		}
		if (e.Message != EMessage.CenterStateChanged && e.Message != EMessage.RootStateChanged && e.Message != EMessage.SkillBuildingStateChanged)
		{
			return;
		}
		uiGiTxt.text = ChangeResourceAmountFormat(RootBase.GP.Currency.Gold);
		if (!Tutorial.IsEnded)
		{
			return;
		}
		uiAdvertisingUsualGo.SetActive(false);
		uiAdvertisingCombatGo.SetActive(false);
		if ((skillBuilding.State == SkillBuilding.EState.Skilles && State == EState.Game) || State == EState.ThophyNotification)
		{
			if (CenterState == ECenterState.SkillBuilding)
			{
				uiAdvertisingUsualGo.SetActive(true);
			}
			else if (CenterState == ECenterState.Combat)
			{
				uiAdvertisingCombatGo.SetActive(true);
			}
		}
	}

	public EState LastGameState
	{
		get
		{
			return lastGameState;
		}
		// Writes of EarnedOffline are ignored, and the previous value is kept.
		set
		{
			if (value != EState.EarnedOffline)
			{
				lastGameState = value;
			}
		}
	}

	/// <summary>
	/// Deducts the time spent offline from the advert countdown and stops at zero. For example, a
	/// timer of 300 with 120 s offline leaves 180. With 400 s offline, or exactly 300, the timer
	/// becomes 0 and the ads manager switches to Done.
	/// </summary>
	public override void CheckOfflineAdsTimer(float offlineTime)
	{
		base.CheckOfflineAdsTimer(offlineTime);
		if (offlineTime > 0f)
		{
			if (offlineTime < AdsTimer)
			{
				AdsTimer -= offlineTime;
			}
			else
			{
				AdsTimer = 0f;
			}
		}
	}

	/// <summary>
	/// Reads DPS first and clears the tap counter afterwards. The tap count used is therefore the
	/// one gathered since the previous run. Swapping the two lines would always show zero tap
	/// damage.
	/// </summary>
	private void CalculateDps()
	{
		uiDpsTxtValue.text = " " + ChangeResourceAmountFormat(DPS);
		SwipeDetector.TapsPerSecond = 0;
	}

	/// <summary>
	/// Each self-assignment runs the property setter, which writes the same value back to the game
	/// data and refreshes the label. Exp and PlatinumBars also send their change messages. For
	/// Gold, the value equals the stored amount once rounded, so its label is refreshed too.
	/// </summary>
	private void SetStartParameters()
	{
		Exp = Exp;
		Gold = Gold;
		PlatinumBars = PlatinumBars;
	}

	/// <summary>
	/// Most lists are shared references to the lists in the game data, so changes made through
	/// either side are visible to both. Weapons, partner heroes and depot products instead get new
	/// empty lists.
	/// </summary>
	private void InitLists()
	{
		sList = RootBase.GP.Models.Skills;
		sTrainList = RootBase.GP.Models.SkillTrainers;
		trophiesACList = RootBase.GP.Models.TrophiesAC;
		trophiesTTList = RootBase.GP.Models.TrophiesTT;
		partnersList = RootBase.GP.Models.Partners;
		weaponsList = new List<Weapon>();
		boostersList = RootBase.GP.Models.Boosters;
		upgradesAcList = RootBase.GP.Models.UpgradesAC;
		upgradesTtList = RootBase.GP.Models.UpgradesTT;
		partnerHeroesList = new List<PartnerHero>();
		depoProductsList = new List<DepoProduct>();
	}

	/// <summary>
	/// Every creator in the dictionary gets its Create call during Awake. The partner heroes
	/// creator is a scene component looked up under the combat object, not a new instance.
	/// </summary>
	private void FillInitData()
	{
		Creators = new Dictionary<string, IGameElementCreator>();
		Creators.Add(typeof(Skill).ToString(), new SkillsCreator());
		Creators.Add(typeof(SkillTrainer).ToString(), new SkillTrainersCreator());
		Creators.Add(typeof(TrophiesAC).ToString(), new TrophiesAcCreator());
		Creators.Add(typeof(TrophiesCT).ToString(), new TrophiesTtCreator());
		Creators.Add(typeof(Partner).ToString(), new PartnersCreator());
		Creators.Add(typeof(Weapon).ToString(), new WeaponsCreator());
		Creators.Add(typeof(Booster).ToString(), new BoostersCreator());
		Creators.Add(typeof(UpgradeAC).ToString(), new UpgradesAcCreator());
		Creators.Add(typeof(UpgradeTT).ToString(), new UpgradesTtCreator());
		Creators.Add(typeof(PartnerHero).ToString(), gsCombatGo.FindInTree<PartnerHeroesCreator>("PartnerHeroes"));
		foreach (KeyValuePair<string, IGameElementCreator> creator in Creators)
		{
			creator.Value.Create();
		}
	}

	/// <summary>
	/// Models are updated before the timers. The advert countdown only decreases while it is
	/// positive. One frame can take it slightly below zero, and the setter still reports Done for
	/// that.
	/// </summary>
	public override void Update()
	{
		base.Update();
		for (int i = 0; i < modelsList.Count; i++)
		{
			modelsList[i].Update();
		}
		if (AdsTimer > 0f)
		{
			AdsTimer -= Time.deltaTime;
		}
		PlayedTime += Time.deltaTime;
		LifetimePlayedTime += Time.deltaTime;
	}

	/// <summary>
	/// Turns off the two layout groups after the first frame's layout. This keeps child positions
	/// fixed from then on. A layout group re-enabled elsewhere is turned off again at the next
	/// LateUpdate.
	/// </summary>
	public override void LateUpdate()
	{
		base.LateUpdate();
		DisableLayoutGroups();
	}

	public override void OnApplicationQuit()
	{
		base.OnApplicationQuit();
	}

	/// <summary>
	/// Checks for a perks reset only on resume, when paused is false.
	/// </summary>
	public override void OnApplicationPause(bool paused)
	{
		base.OnApplicationPause(paused);
		if (!paused)
		{
			AdsManager.CheckPerksReset();
		}
	}

	/// <summary>
	/// On Escape, every overlay view and skill table is closed first, whatever the state. Then
	/// navigation goes back one level. From the main Skilles view the app quits. From a sub-screen
	/// it returns to Settings, the menu or Skilles, using the opened-from flags. In Settings it
	/// goes to the settings main page, and from there to the menu. Menu goes back to the game, and
	/// the Ads, EarnedOffline and ClaimSages states return to Game.
	/// </summary>
	public override void InputHandle()
	{
		base.InputHandle();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			weaponsDetailedView.Deactivate();
			nextCityRequirementsView.Deactivate();
			gotoNextCityView.Deactivate();
			PartnersManager.DeactivateSkillTables();
			SkillTrainersManager.DeactivateSkillTables();
			iOSCloudDataView.Deactivate();
			resetProgressView.Deactivate();
			BaseBehaviour.DeactivateGameObjects(feedbackScreenView.gameObject);
			if (State == EState.Game || State == EState.ThophyNotification)
			{
				if (skillBuilding.State == SkillBuilding.EState.Skilles)
				{
					Application.Quit();
				}
				else if (skillBuilding.State == SkillBuilding.EState.SkillTrainers || skillBuilding.State == SkillBuilding.EState.Trophies || skillBuilding.State == SkillBuilding.EState.Weapons || skillBuilding.State == SkillBuilding.EState.Partners || skillBuilding.State == SkillBuilding.EState.Sages || skillBuilding.State == SkillBuilding.EState.Boosters || skillBuilding.State == SkillBuilding.EState.Upgrades || skillBuilding.State == SkillBuilding.EState.Depot || skillBuilding.State == SkillBuilding.EState.HeroStats)
				{
					if (isScreenOpenedFromSettings)
					{
						skillBuilding.State = SkillBuilding.EState.Settings;
					}
					else if (isScreenOpenedFromMenu)
					{
						GoToMenu();
					}
					else
					{
						CloseBtnHandle();
					}
				}
				else if (skillBuilding.State == SkillBuilding.EState.Settings)
				{
					if (Settings.State != global::Settings.EState.Main)
					{
						Settings.State = global::Settings.EState.Main;
					}
					else
					{
						State = EState.Menu;
					}
				}
			}
			else if (State == EState.Menu)
			{
				// GoToMenu toggles the root state, so from Menu this goes back to Game. Swiping is
				// re-enabled at the last location.
				GoToMenu();
				LoadSwipeDetectorState();
			}
			else if (State == EState.Ads || State == EState.EarnedOffline || State == EState.ClaimSages)
			{
				State = EState.Game;
			}
		}
		else if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKey(KeyCode.Home))
		{
			Debug.Log("MyLogs Menu or Home");
			Application.Quit();
		}
	}

	/// <summary>
	/// Each group is disabled only if it is still enabled, so after the first frame this does
	/// nothing.
	/// </summary>
	private void DisableLayoutGroups()
	{
		if (gameVerticalLayout.enabled)
		{
			gameVerticalLayout.enabled = false;
		}
		if (centerHorizontalLayout.enabled)
		{
			centerHorizontalLayout.enabled = false;
		}
	}

	/// <summary>
	/// SpriteState is a struct, which is why it is passed by ref. The caller must assign the
	/// changed value back to the button's spriteState for it to take effect. The disabled and
	/// highlighted sprites are both set to the enabled sprite, so a non-interactable button still
	/// looks enabled.
	/// </summary>
	public void SetBtnEnableTexture(ref SpriteState st, Image childImage, Sprite enabledSpr, Sprite pressedSpr)
	{
		st.disabledSprite = enabledSpr;
		st.highlightedSprite = enabledSpr;
		st.pressedSprite = pressedSpr;
		childImage.sprite = enabledSpr;
	}

	/// <summary>
	/// Sets every sprite slot to the disabled sprite, so the button looks the same whether it is
	/// highlighted or pressed. As with the enable variant, the caller must write the struct back.
	/// </summary>
	public void SetBtnDisableTexture(ref SpriteState st, Image childImage, Sprite disabledSpr)
	{
		st.disabledSprite = disabledSpr;
		st.highlightedSprite = disabledSpr;
		st.pressedSprite = disabledSpr;
		childImage.sprite = disabledSpr;
	}

	/// <summary>
	/// Ignores all presses while swiping is not permitted. The checks are separate ifs, so a name
	/// is compared with every branch. Menu buttons open a screen by switching the root state
	/// through HandleMenuBtnPress. Top-bar buttons toggle a screen while staying in the current
	/// root state.
	/// </summary>
	public override void OnProcessUI(GameObject go)
	{
		base.OnProcessUI(go);
		if (!SwipeDetector.Instance.swipePermission)
		{
			return;
		}
		if (go.name == "BTN_BuyInBulk")
		{
			buyInBulk.SetNextState();
			Notify(EMessage.BuyInBulkMultiplierChanged);
			AudioHandler.Instance.PlaySound(ESoundType.SoftClick);
		}
		if (go.name == "BTN_TextTitle_SkillTrainersExitBtn")
		{
			GoToMenu();
		}
		if (go.name == "BTN_Claim")
		{
			State = EState.ClaimSages;
			AudioHandler.Instance.PlaySound(ESoundType.SoftClick);
		}
		if (go.name == "BTN_ChangeGameState")
		{
			TrophyNotification.Instance.CheckState("BTN_ChangeGameState");
			LoadSwipeDetectorState();
			GoToMenu();
			AudioHandler.Instance.PlaySound(ESoundType.HardClick);
		}
		if (go.name == "BTN_Trophies")
		{
			HandleMenuBtnPress(SkillBuilding.EState.Trophies);
		}
		if (go.name == "BTN_Upgrades")
		{
			HandleMenuBtnPress(SkillBuilding.EState.Upgrades);
		}
		if (go.name == "BTN_SkillTrainers")
		{
			HandleMenuBtnPress(SkillBuilding.EState.SkillTrainers);
		}
		if (go.name == "BTN_Sages")
		{
			HandleMenuBtnPress(SkillBuilding.EState.Sages);
		}
		if (go.name == "BTN_Depot")
		{
			HandleMenuBtnPress(SkillBuilding.EState.Depot);
		}
		if (go.name == "BTN_Settings")
		{
			HandleMenuBtnPress(SkillBuilding.EState.Settings);
		}
		if (go.name == "BTN_Rewards")
		{
			HandleMenuBtnPress(SkillBuilding.EState.Rewards);
		}
		if (go.name == "BTN_Partners")
		{
			HandleTopBarBtnPress(SkillBuilding.EState.Partners);
			TrophyNotification.Instance.CheckState(string.Empty);
		}
		if (go.name == "BTN_Weapons")
		{
			HandleTopBarBtnPress(SkillBuilding.EState.Weapons);
			TrophyNotification.Instance.CheckState(string.Empty);
			// The scroll position is updated only if the press opened the weapons screen. A second
			// press toggles back to Skilles and skips it.
			if (skillBuilding.State == SkillBuilding.EState.Weapons)
			{
				WeaponsManager.UpdateScrollPosition();
			}
		}
		if (go.name == "BTN_Boosters")
		{
			HandleTopBarBtnPress(SkillBuilding.EState.Boosters);
			TrophyNotification.Instance.CheckState(string.Empty);
		}
		if (go.name == "BTN_SkillTrainersTB")
		{
			HandleTopBarBtnPress(SkillBuilding.EState.SkillTrainers);
			TrophyNotification.Instance.CheckState(string.Empty);
		}
		if (go.name == "BTN_UpgradesTB")
		{
			HandleTopBarBtnPress(SkillBuilding.EState.Upgrades);
			TrophyNotification.Instance.CheckState(string.Empty);
		}
		if (go.name == "BTN_SagesTB")
		{
			HandleTopBarBtnPress(SkillBuilding.EState.Sages);
			TrophyNotification.Instance.CheckState(string.Empty);
		}
		if (go.name == "BTN_HeroStats")
		{
			HandleTopBarBtnPress(SkillBuilding.EState.HeroStats);
			TrophyNotification.Instance.CheckState(string.Empty);
		}
		if (go.name == "BTN_SagesExit" || go.name == "BTN_TextTitle_SkillTrainersExit" || go.name == "BTN_TextTitle_PartnersExit" || go.name == "BTN_TextTitle_WeaponsExit" || go.name == "BTN_BoostersExit" || go.name == "BTN_UpgradesExit" || go.name == "BTN_DepotExit" || go.name == "BTN_TrophiesExit" || go.name == "BTN_HeroStatsExit" || go.name == "BTN_PromoExit")
		{
			if (isScreenOpenedFromSettings)
			{
				skillBuilding.State = SkillBuilding.EState.Settings;
			}
			else if (isScreenOpenedFromMenu)
			{
				GoToMenu();
			}
			else
			{
				CloseBtnHandle();
			}
			AudioHandler.Instance.PlaySound(ESoundType.HardClick);
		}
		if (go.name == "BTN_PurchaseIAPExit" || go.name == "BTN_PurchaseIAPOk")
		{
			State = EState.Game;
		}
		if (go.name == "BTN_WeaponDetailedViewExit")
		{
			weaponsDetailedView.Deactivate();
			AudioHandler.Instance.PlaySound(ESoundType.HardClick);
		}
		else if (go.name == "BTN_NextCityRequirementsExit" || go.name == "BTN_NextCityRequirementsOK")
		{
			nextCityRequirementsView.Deactivate();
			AudioHandler.Instance.PlaySound(ESoundType.HardClick);
		}
		if (go.name == "BTN_EarnedOfflineClose")
		{
			State = EState.Game;
			AudioHandler.Instance.PlaySound(ESoundType.HardClick);
		}
	}

	/// <summary>
	/// Only the settings flag is set. It is checked before the menu flag, so exiting the depot
	/// returns to Settings.
	/// </summary>
	public void OpenDepotFromSettings()
	{
		Instance.skillBuilding.State = SkillBuilding.EState.Depot;
		isScreenOpenedFromSettings = true;
	}

	/// <summary>
	/// Returns to the main Skilles view and re-enables swiping at its last location. This is the
	/// same as GoToSkilles followed by LoadSwipeDetectorState.
	/// </summary>
	public void CloseBtnHandle()
	{
		GoToSkilles();
		SwipeDetector.Instance.Location = SwipeDetector.ELocation.Last;
		SwipeDetector.Instance.State = SwipeDetector.EState.Enabled;
	}

	/// <summary>
	/// Saves the top bar state before switching the screen and restores it afterwards. Changing the
	/// root state and the screen must not leave the top bar changed. Opening from the menu flips
	/// Menu to Game, so the screen appears in the game view.
	/// </summary>
	private void HandleMenuBtnPress(SkillBuilding.EState skillBuildingState)
	{
		topBar.SaveState();
		isScreenOpenedFromMenu = true;
		isScreenOpenedFromSettings = false;
		ChangeGameState();
		skillBuilding.State = skillBuildingState;
		SaveSwipeDetectorState();
		AudioHandler.Instance.PlaySound(ESoundType.HardClick);
		topBar.LoadSaveState();
	}

	/// <summary>
	/// Pressing the button of the screen that is already open toggles it closed: the view returns
	/// to Skilles and swiping is re-enabled. Any other screen opens, and swiping is disabled and
	/// reset to its initial location.
	/// </summary>
	private void HandleTopBarBtnPress(SkillBuilding.EState skillBuildingState)
	{
		isScreenOpenedFromMenu = false;
		isScreenOpenedFromSettings = false;
		if (skillBuilding.State != skillBuildingState)
		{
			skillBuilding.State = skillBuildingState;
			SaveSwipeDetectorState();
		}
		else
		{
			GoToSkilles();
			LoadSwipeDetectorState();
		}
		AudioHandler.Instance.PlaySound(ESoundType.HardClick);
	}

	/// <summary>
	/// Despite the name, nothing is stored. It moves the swipe detector to its initial location and
	/// disables it while a sub-screen is open.
	/// </summary>
	public void SaveSwipeDetectorState()
	{
		SwipeDetector.Instance.Location = SwipeDetector.ELocation.Initial;
		SwipeDetector.Instance.State = SwipeDetector.EState.Disabled;
	}

	/// <summary>
	/// Re-enables swiping at the last location. It pairs with SaveSwipeDetectorState.
	/// </summary>
	public void LoadSwipeDetectorState()
	{
		SwipeDetector.Instance.Location = SwipeDetector.ELocation.Last;
		SwipeDetector.Instance.State = SwipeDetector.EState.Enabled;
	}

	/// <summary>
	/// Toggles between Game and Menu, so it also leaves the menu when called from Menu. It always
	/// resets the screen to Skilles.
	/// </summary>
	public void GoToMenu()
	{
		ChangeGameState();
		skillBuilding.State = SkillBuilding.EState.Skilles;
	}

	public void GoToSkilles()
	{
		skillBuilding.State = SkillBuilding.EState.Skilles;
	}

	/// <summary>
	/// Adds the current Exp and Gold to themselves and to their totals, doubling both balances. The
	/// Gold read here is rounded by its getter.
	/// </summary>
	public void TESTDOUBLE()
	{
		LifetimeExp += Exp;
		TotalExp += Exp;
		Exp += Exp;
		LifetimeGold += Gold;
		Gold += Gold;
	}

	public void IncreaseExp(double amount)
	{
		Exp += amount;
		TotalExp += amount;
		LifetimeExp += amount;
	}

	/// <summary>
	/// With updateGoldUIText false, an increase leaves the label as it was, because the Gold setter
	/// only refreshes it when the value falls or stays equal. The label then waits for a
	/// GoldDropReachedUIText message or a state change.
	/// </summary>
	public void IncreaseGold(double amount, bool updateGoldUIText = true)
	{
		// Gold reads as a rounded value, so the stored fraction is dropped before adding. For
		// example, 10.4 stored plus 2.3 stores 12.3, not 12.7.
		Gold += amount;
		LifetimeGold += amount;
		if (updateGoldUIText)
		{
			uiGiTxt.text = ChangeResourceAmountFormat(RootBase.GP.Currency.Gold);
		}
	}

	public static RootGame Instance
	{
		get
		{
			return mInstance;
		}
	}

	/// <summary>
	/// The setter writes the shared game data, updates the experience label and sends
	/// CurrencyExpChanged. It does not change TotalExp or LifetimeExp; IncreaseExp does that.
	/// </summary>
	public double Exp
	{
		get
		{
			return RootBase.GP.Currency.Exp;
		}
		set
		{
			RootBase.GP.Currency.Exp = value;
			uiExpTxt.text = ChangeResourceAmountFormat(value);
			Notify(EMessage.CurrencyExpChanged);
		}
	}

	public double TotalExp
	{
		get
		{
			return RootBase.GP.Currency.TotalExp;
		}
		set
		{
			RootBase.GP.Currency.TotalExp = value;
			Notify(EMessage.CurrencyTotalExpChanged);
		}
	}

	public double LifetimeExp
	{
		get
		{
			return RootBase.GP.Currency.LifetimeExp;
		}
		set
		{
			RootBase.GP.Currency.LifetimeExp = value;
		}
	}

	public double Gold
	{
		get
		{
			// Math.Round defaults to rounding half to even, so a stored 2.5 reads as 2 and 3.5
			// reads as 4.
			return Math.Round(RootBase.GP.Currency.Gold);
		}
		set
		{
			// The label is refreshed only when gold falls or stays the same. Increases are shown
			// later, by IncreaseGold or by the gold-drop message.
			if (value < RootBase.GP.Currency.Gold || value == RootBase.GP.Currency.Gold)
			{
				uiGiTxt.text = ChangeResourceAmountFormat(value);
			}
			RootBase.GP.Currency.Gold = value;
			Notify(EMessage.CurrencyGoldChanged);
		}
	}

	public double LifetimeGold
	{
		get
		{
			return RootBase.GP.Currency.LifetimeGold;
		}
		// Each write checks the gold-collection trophies against the new lifetime total.
		set
		{
			RootBase.GP.Currency.LifetimeGold = value;
			TrophiesTtManager.CheckTrophiesTtEarned(value, TrophyTT.EType.CollectGI);
		}
	}

	public double PlatinumBars
	{
		get
		{
			return RootBase.GP.Currency.PlatinumBars;
		}
		set
		{
			RootBase.GP.Currency.PlatinumBars = value;
			uiPbTxt.text = ChangeResourceAmountFormat(RootBase.GP.Currency.PlatinumBars);
			Notify(EMessage.CurrencyPlatinumBarsCountChanged);
		}
	}

	public double SagesCount
	{
		get
		{
			return RootBase.GP.Sages.Count;
		}
		set
		{
			RootBase.GP.Sages.Count = value;
			Notify(EMessage.CurrencySagesCountChanged);
		}
	}

	public double SagesEffectiveness
	{
		get
		{
			// Reads are rounded to two decimals, for example 1.2345 reads as 1.23. The stored
			// value keeps full precision.
			return Math.Round(RootBase.GP.Sages.Effectiveness, 2);
		}
		set
		{
			RootBase.GP.Sages.Effectiveness = value;
			Notify(EMessage.SagesEffectivenessChanged);
		}
	}

	/// <summary>
	/// Grows with the square root of total experience. For example, a TotalExp of 4e15 gives
	/// floor(150 × 2) = 300, and 1e14 gives floor(150 × 0.316…) = 47. Any TotalExp below about
	/// 4.4e10 gives 0.
	/// </summary>
	public double SagesOnResetCount
	{
		get
		{
			return Math.Floor(150.0 * Math.Sqrt(Instance.TotalExp / 1E+15));
		}
	}

	/// <summary>
	/// Adds the EPS of skills that are learning, over the first SKILLS_COUNT entries. That count
	/// must not exceed sList.Count, or indexing throws.
	/// </summary>
	public double EPS
	{
		get
		{
			double eps = 0.0;
			for (int i = 0; i < SKILLS_COUNT; i++)
			{
				Skill skill = sList[i];
				if (skill.isLearning)
				{
					eps += skill.EPS;
				}
			}
			return eps;
		}
	}

	/// <summary>
	/// Sums every skill's offline experience, over the first SKILLS_COUNT entries, whether or not
	/// the skill is learning.
	/// </summary>
	public double EarnedExpOffline
	{
		get
		{
			double earnedExp = 0.0;
			for (int i = 0; i < SKILLS_COUNT; i++)
			{
				earnedExp += sList[i].EarnedExpOffline;
			}
			return earnedExp;
		}
	}

	/// <summary>
	/// Adds tap damage, the deadshot booster damage, the DPS of owned partners among the first
	/// PARTNERS_COUNT, and auto-attack. In AutoManual mode, auto-attack counts only if a touch is
	/// down at the moment of reading. The sum is rounded to a whole number.
	/// </summary>
	public double DPS
	{
		get
		{
			double dps = 0.0;
			// Tap damage uses the taps counted since the last CalculateDps run. CalculateDps
			// clears that count every 0.5 s, so it is doubled to taps per second.
			dps += Hero.Damage2 * SwipeDetector.TapsPerSecond * 2 + Booster.DeadshotDamage;
			for (int i = 0; i < PARTNERS_COUNT; i++)
			{
				Partner partner = partnersList[i];
				if (partner.isOwned)
				{
					dps += partner.DPS;
				}
			}
			if (Hero.AttackType == Hero.EAttackType.Auto)
			{
				dps += Hero.AutoAttackDPS;
			}
			else if (Hero.AttackType == Hero.EAttackType.AutoManual && Input.touchCount > 0)
			{
				dps += Hero.AutoAttackDPS;
			}
			return Math.Round(dps);
		}
	}

	public float PlayedTime
	{
		get
		{
			return RootBase.GP.Statistics.PlayedTime;
		}
		set
		{
			RootBase.GP.Statistics.PlayedTime = value;
		}
	}

	public float LifetimePlayedTime
	{
		get
		{
			return RootBase.GP.Statistics.LifetimePlayedTime;
		}
		set
		{
			RootBase.GP.Statistics.LifetimePlayedTime = value;
		}
	}

	/// <summary>
	/// Built on first access from the hero's canvas group and the two floor groups under the combat
	/// object. The hero must already be resolved by the first State assignment.
	/// </summary>
	private List<CanvasGroup> AdditionalCanvasGroups
	{
		get
		{
			if (additionalCanvasGroups == null)
			{
				additionalCanvasGroups = new List<CanvasGroup>();
				additionalCanvasGroups.Add(Hero.GetComponent<CanvasGroup>());
				additionalCanvasGroups.Add(gsCombatGo.FindInTree<CanvasGroup>("Floor"));
				additionalCanvasGroups.Add(gsCombatGo.FindInTree<CanvasGroup>("FloorAdded"));
			}
			return additionalCanvasGroups;
		}
	}

	/// <summary>
	/// Only switches between Game and Menu; any other state is left unchanged.
	/// </summary>
	private void ChangeGameState()
	{
		if (State == EState.Game)
		{
			State = EState.Menu;
		}
		else if (State == EState.Menu)
		{
			State = EState.Game;
		}
	}

	public EState State
	{
		get
		{
			return mState;
		}
		// The in-app purchase panel is closed before every change, so it stays open only when the
		// new value is PurchaseIAP. mState is assigned before RootStateChanged is sent, so
		// listeners read the new state.
		set
		{
			BaseBehaviour.DeactivateGameObjects(purchaseIAPGo);
			if (value == EState.Game)
			{
				gameCanvasGroup.interactable = true;
				gameCanvasGroup.alpha = 1f;
				menuCanvasGroup.interactable = false;
				menuCanvasGroup.alpha = 0f;
				for (int i = 0; i < AdditionalCanvasGroups.Count; i++)
				{
					AdditionalCanvasGroups[i].interactable = true;
					AdditionalCanvasGroups[i].alpha = 1f;
				}
				// Later siblings draw on top. Moving the game object to the menu's index places it
				// above the menu. The offline panel and background are then moved to the back.
				if (gameGo.transform.GetSiblingIndex() < menuGo.transform.GetSiblingIndex())
				{
					gameGo.transform.SetSiblingIndex(menuGo.transform.GetSiblingIndex());
				}
				earnedOfflineGo.transform.SetAsFirstSibling();
				earnedOfflineGo.SetActive(false);
				bgGo.transform.SetAsFirstSibling();
				changeGameStateButton.Change(value);
				adsGo.SetActive(false);
				purchaseGo.SetActive(false);
				thophyNotificationGo.SetActive(false);
			}
			else if (value == EState.Menu)
			{
				earnedOfflineGo.transform.SetAsFirstSibling();
				bgGo.transform.SetAsFirstSibling();
				menuCanvasGroup.interactable = true;
				menuCanvasGroup.alpha = 1f;
				gameCanvasGroup.interactable = false;
				gameCanvasGroup.alpha = 0f;
				for (int j = 0; j < AdditionalCanvasGroups.Count; j++)
				{
					AdditionalCanvasGroups[j].interactable = false;
					AdditionalCanvasGroups[j].alpha = 0f;
				}
				if (menuGo.transform.GetSiblingIndex() < gameGo.transform.GetSiblingIndex())
				{
					menuGo.transform.SetSiblingIndex(gameGo.transform.GetSiblingIndex());
				}
				earnedOfflineGo.SetActive(false);
				changeGameStateButton.Change(value);
				adsGo.SetActive(false);
				purchaseGo.SetActive(false);
				thophyNotificationGo.SetActive(false);
				if (Settings != null)
				{
					Settings.State = global::Settings.EState.Main;
				}
			}
			else if (value == EState.EarnedOffline)
			{
				// Moving the background and the offline panel to the end places them above the
				// game and the menu.
				bgGo.transform.SetAsLastSibling();
				earnedOfflineGo.SetActive(true);
				earnedOfflineGo.transform.SetAsLastSibling();
				adsGo.SetActive(false);
			}
			else if (value == EState.Ads)
			{
				purchaseGo.SetActive(false);
				adsGo.SetActive(true);
			}
			else if (value == EState.ClaimSages)
			{
				adsGo.SetActive(false);
				purchaseGo.SetActive(true);
			}
			else if (value == EState.ThophyNotification)
			{
				adsGo.SetActive(false);
				purchaseGo.SetActive(false);
				thophyNotificationGo.SetActive(true);
				AudioHandler.Instance.PlaySound(ESoundType.TrophyAppear);
			}
			else if (value == EState.PurchaseIAP)
			{
				purchaseIAPGo.SetActive(true);
			}
			mState = value;
			Instance.Notify(EMessage.RootStateChanged);
		}
	}

	public ECenterState CenterState
	{
		get
		{
			return mCenterState;
		}
		// Any value other than Combat, including Stronghold, hides the DPS labels and the bottom
		// bar. The top bar changes to Skill only if the weapons, partners or boosters screen is
		// not open. mCenterState is assigned after the branch, so the check there still sees the
		// previous centre state.
		set
		{
			if (value == ECenterState.Combat)
			{
				uiDpsTxt.gameObject.SetActive(true);
				uiDpsTxtValue.gameObject.SetActive(true);
				bottomBarGo.gameObject.SetActive(true);
				if (mCenterState == ECenterState.SkillBuilding)
				{
					// Re-centres the bottom bar horizontally only when coming from SkillBuilding.
					// The root transform's y position is kept.
					bottomBarGo.transform.position = new Vector2(Screen.width / 2, base.transform.position.y);
				}
				topBar.State = TopBar.Estate.Combat;
			}
			else
			{
				uiDpsTxt.gameObject.SetActive(false);
				uiDpsTxtValue.gameObject.SetActive(false);
				bottomBarGo.gameObject.SetActive(false);
				if (skillBuilding.State != SkillBuilding.EState.Weapons && skillBuilding.State != SkillBuilding.EState.Partners && skillBuilding.State != SkillBuilding.EState.Boosters)
				{
					topBar.State = TopBar.Estate.Skill;
				}
			}
			mCenterState = value;
			Instance.Notify(EMessage.CenterStateChanged);
		}
	}

	/// <summary>
	/// True only on the main Skilles view, in the combat centre, while the game or a trophy
	/// notification is showing.
	/// </summary>
	public bool IsCombatModeActive
	{
		get
		{
			return (State == EState.Game || State == EState.ThophyNotification) && CenterState == ECenterState.Combat && Instance.skillBuilding.State == SkillBuilding.EState.Skilles;
		}
	}

	public float AdsTimer
	{
		get
		{
			return RootBase.GP.Ads.Timer;
		}
		set
		{
			RootBase.GP.Ads.Timer = value;
			// Any timer value of zero or less switches the ads manager to Done, and every value
			// also refreshes all three countdown labels.
			AdsManager.TimerState = ((value > 0f) ? AdsManager.ETimerState.Process : AdsManager.ETimerState.Done);
			string correctTimeFormat = BaseBehaviour.GetCorrectTimeFormat(value);
			uiAdvertisingUsualTxt.text = correctTimeFormat;
			uiAdvertisingCombatTxt.text = correctTimeFormat;
			uiAdvertisingUsualOfflineTxt.text = correctTimeFormat;
		}
	}

	public long ExitOrSuspendDateTime
	{
		get
		{
			return RootBase.GP.Common.GameExitOrSuspendDateTime;
		}
	}

	/// <summary>
	/// Returns 0 when no exit time was stored. Otherwise it decodes the stored binary DateTime and
	/// returns the seconds elapsed since then in local time. For example, an exit 90 minutes ago
	/// gives 5400.
	/// </summary>
	public float OfflineTime
	{
		get
		{
			if (Mathf.Approximately(ExitOrSuspendDateTime, 0f))
			{
				return 0f;
			}
			return (float)(DateTime.Now - DateTime.FromBinary(ExitOrSuspendDateTime)).TotalSeconds;
		}
	}

	/// <summary>
	/// The weapon's bonus is added to 1 and then multiplied by the partners' multiplier. For
	/// example, a weapon bonus of 0.5 with a partner multiplier of 2 gives 1.5 × 2 = 3.
	/// </summary>
	public float AllDamageMultiplier
	{
		get
		{
			return (1f + Hero.SelectedWeapon.allDamageMultiplier) * global::PartnersManager.AllDamageMultiplier;
		}
	}

	public float HeroTapDamageMultiplier
	{
		get
		{
			return (1f + Hero.SelectedWeapon.heroTapDamageMultiplier) * global::PartnersManager.HeroTapDamageMultiplier * Booster.heroSmokinBarrellTapDamageMultiplier * Booster.heroWetworkTapDamageMultiplier;
		}
	}

	public float HeroCriticalChance
	{
		get
		{
			// Unlike the multiplier properties, the critical chance is a plain sum of the weapon,
			// partner, base and booster values.
			return Hero.SelectedWeapon.heroCriticalChance + global::PartnersManager.HeroCriticalChance + Constants.HeroInitCriticalChance + Booster.heroFocusStrikeCriticalChance;
		}
	}

	public float HeroCriticalDamageMultiplier
	{
		get
		{
			return (1f + Hero.SelectedWeapon.heroCriticalDamageMultiplier) * global::PartnersManager.HeroCriticalDamageMultiplier * Constants.HeroInitCriticalDamage;
		}
	}

	public float EnemyGoldProfitMultiplier
	{
		get
		{
			return (1f + Hero.SelectedWeapon.enemyGoldProfitMultiplier) * global::PartnersManager.EnemyGoldProfitMultiplier * global::AdsManager.GoldProfitMultiplier;
		}
	}

	/// <summary>
	/// Only Combat gets its own branch in the CenterState setter; SkillBuilding and Stronghold
	/// share the other one.
	/// </summary>
	public enum ECenterState
	{
		SkillBuilding,
		Combat,
		Stronghold
	}
}
