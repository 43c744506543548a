// Builds the "Game" scene that the Unity project's scene file held: objects, components, tags, inspector fields,
// animator clips and the buttons' inspector wiring.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    public static class GameScene
    {
        // One object a line, two spaces of indent a level: "Name flags: Component, ...". "{a|b}" in a name makes one
        // copy a value, with its children ("$" is that value in the children's names and in the line's own flags). Flags: "!" starts inactive, "#Tag",
        // ">Type[.Method]" wires the Button's onClick (an InputField's onValueChanged) to the nearest component of that
        // type (up the parents, else anywhere; OnProcessUI(object) by default), "@field" puts the object, or its
        // component of the field's type, in that field of the nearest parent component declaring it ("@" alone:
        // the field named after the object, "IMG_WeaponIcon" -> imgWeaponIcon). Under Canvas every object is a RectTransform.
        const string Tree = @"
Main Camera #MainCamera: Camera, AudioListener
EventSystem: EventSystem
AudioHandler: AudioHandler, AudioSource
MusicSingleton: AudioSource, MusicSingleton
PlayService: PlayService
Canvas: Canvas, RootGame, ScreenInfo, SaveDataManager, ViewSystem
  BG: Image, City
  Game: VerticalLayoutGroup, CanvasGroup, SkillsManager, SkillTrainersManager, TrophiesAcManager, TrophiesTtManager, PartnersManager, WeaponsManager, BoostersManager, UpgradesAcManager, UpgradesTtManager, Sages, Settings, RateApp, DepoProductsManager
    UI_TopBar: LayoutElement, Alert
      BTN_{SkillTrainers|Upgrades|Sages}TB >RootGame: Button
        IMG_$Alert: Image
      BTN_{Weapons|Partners|Boosters} >RootGame: Button
        IMG_$Alert: Image
      BTN_HeroStats >RootGame: Button
      BTN_SkipTutorial >Tutorial.Skip: Button
    UI_Resources: Animator
      TXT_Exp: Text
      IMG_Exp: Image, Button
      {TXT_GI|TXT_PB|TXT_CityValue}: Text
      BTN_BuyInBulk >RootGame: Image, Button
        TXT_BuyInBulkValue: Text
    UI_Info: WeaponInfo
      IMG_Icon: Image
      {TXT_Dps|TXT_DpsValue|TXT_ExpPs}: Text
      BTN_AdvertisingUsual >AdsManager: Image, Button
        TXT_Timer: Text
    UI_Center: HorizontalLayoutGroup, SwipeDetector
      GS_SB #CenterMovingUi
        Skilles
        SkillTrainers
          ClosePanel
        Trophies: Trophies
          BTN_Trophies{Skills|Combat} >Trophies: Image, Button
            TXT_Trophies$: Text
          Scroll: ScrollRect
            ScrollContentAC
            ScrollContentTT
          BTN_TrophiesExit >RootGame: Button
        Sages
          {TXT_SagesDescription|TXT_TotalSagesCount|TXT_ClaimedWithRestartCount|TXT_BonusPerSageCount}: Text
          BTN_{Claim|SagesExit} >RootGame: Button
        Partners
          ClosePanel
        Weapons
          ClosePanel
        Boosters
          Scroll_Boosters: ScrollRect
            BTN_Booster{Deadshot|SmokinBarrell|FocusStrike|QuickFire|Wetwork}Buy >BoostersManager: Image, Button
              TXT_BuyCost: Text
            TXT_Booster{Deadshot|SmokinBarrell|FocusStrike|QuickFire|Wetwork}Level: Text
          BTN_BoostersExit >RootGame: Button
        Upgrades: Upgrades
          BTN_Upgrades{Skills|Combat} >Upgrades: Image, Button
            TXT_Upgrades$: Text
          Scroll: ScrollRect
            ScrollContentAC
            ScrollContentTT
          BTN_UpgradesExit >RootGame: Button
        Depot: Depo
          BTN_Depot{Skills|Combat|Shop} >Depo: Image, Button
            TXT_Depot$: Text
          Scroll: ScrollRect
            ScrollContentSkills
              EL_{QuickTraining|FastTraining|SwiftTraining|SkillsManual|SkillsDigest|X3Multiplier|X12Multiplier|PlatinumReset}: DepoProduct
                {TXT_Name|TXT_Description|TXT_BuyCost}: Text
                BTN_$Buy >DepoProduct: Button
                  IMG_Background: Image
            ScrollContentCombat
              EL_{HiddenPackage|Headshot|GoingNuts|RefreshBoosters|InnerRage}: DepoProduct
                {TXT_Name|TXT_Description|TXT_BuyCost}: Text
                BTN_$Buy >DepoProduct: Button
                  IMG_Background: Image
            ScrollContentShop
          BTN_DepotExit >RootGame: Button
        HeroStats: HeroStats
          BTN_HeroStats{Head|Chest|Feet|Hands} >HeroStats: Image, Button
            TXT_HeroStats$: Text
          {TXT_Name|TXT_Level|TXT_Location|TXT_DamagePerSec|TXT_ExpPerSec}: Text
          IMG_IconContent: Image
          BTN_HeroStatsExit >RootGame: Button
        Settings
          UI_Main
            BTN_{Music|Sound|Notifications} >Settings: Button
              IMG_Icon: Image
            BTN_{Statistics|Tutorial|RateGame|PbShop|Help|GooglePlay|SettingsBack|ResetProgress|Support} >Settings: Button
            BTN_CloudSave >Settings >IOSCloudDataView.Activate: Button
          UI_Help
            BTN_SendFeedback >Settings >FeedbackScreenView.Show: Button
            BTN_SettingsHelpBack >Settings: Button
          UI_Statistics: Statistics
            TXT_{TotalExpEarned|SkillUpgrades|Eps|AllDamageMultiplier|TapDamageMultiplier|CriticalTapChance|CriticalTapMultiplier|TotalGoldMultiplier|TimeSinceLastSagesClaim|Playtime|LifetimeExpEarned|TotalSkillUpgrades|SagesExpProfitMultiplier|DepotExpProfitMultiplier|DepotSkillsLearningSpeedMultiplier|TotalSagesClaim|LifetimeGoldEarned|TotalMonsterKills|TotalBossKills|TotalShots|TotalCriticals|HighestStage|LifetimePlaytime}Value: Text
            BTN_StatisticsExit >Settings: Button
          UI_Tutorial
            BTN_TutorialExit >Settings: Button
          UI_Feedback
        PromoCodeReaderView: PromoCodeReaderView
          INPT_PromoCode @_codeInput: InputField
          BTN_PromoSubmit >PromoCodeReaderView.Submit: Button
          BTN_PromoExit >RootGame: Button
          RewardView ! @_rewardView: RewardView
            TXT_CountPlatinumBars @_countPlatinumBars: Text
            TXT_CountExp @_countExp: Text
            TXT_CountGoldBars @_countGoldBars: Text
            BTN_RewardClose >RewardView.Hide: Button
          MessageView ! @_messageView: MessageView
            TXT_Title @_title: Text
            BTN_MessageClose >MessageView.Hide: Button
      GS_Combat #CenterMovingUi: CanvasGroup
        Floor: CanvasGroup, FloorCorrection
          FloorAdded: CanvasGroup
        PartnerHeroes: PartnerHeroesCreator, PartnerHeroesCorrection
          {Vadra|Grimson|StormOwl|FlyingFox|BlueMan|MasterX|LoneWolf|DeadSoul|MrGrimm|Grund|Valu|Glebe|Murmas|Zadra|Baharg|Darkmo|Catli|Amax|Orewall|GreenBlue} #PartnerHero: Animator, AudioSource, PartnerHero
            Projectile: Image
            IMG_QuickFireEffect: Image, Animator
        Hero: Animator, AudioSource, CanvasGroup, Hero, HeroRootScreenCorrection
          Shadow: Animator, Shadow
          IMG_{SmokinBarrell|FocusStrike|Wetwork}Effect: Image
        Enemy: Animator, Enemy, EnemyRootScreenCorrection
          Body: Image
            {Head|RightLeg1|RightLeg2|RightHand1|RightHand2|LeftLeg1|LeftLeg2|LeftHand1|LeftHand2}: Image
            {Head|Body|RightLeg1|RightHand1|LeftLeg1}_DamageEffect
              DamageFX: Animator
          FlameExplosion !: Animator, Explosion
          DeadshotCrosshair !
        HeroInfo: HeroInfoCorrection
          {TXT_Name|TXT_Health|TXT_EnemyCounter|TXT_BossTimer|TXT_MiniBoss|TXT_Boss}: Text
          IMG_Health: Image
          BossTimerBar
            IMG_BossTimerForeground: Image
          BTN_{LeaveBattle|StartBattle|GotoNextCity} >Enemy: Button
          {TXT_StageValue|TXT_BossesDefeatedValue}: Text
        FloatingNumbers: FloatingNumbersManager
        GoldDrops: GoldDropManager
          GoldSpawnPoint @mSpawnPoint
        PartnerProjectiles: PartnerProjectilesManager
          ProjectileSpawnPoint @spawnPoint
        BossCountdown: BossCountdown
          TXT_BossCountdown !: Text
        BossTitle: Animator, BossTitleScreen
        DeadshotOverlay: Animator, DeadshotOverlayView
      GS_Stronghold #CenterMovingUi
    UI_BottomBar
      UI_Boosters: BoosterInfo
        BTN_{Deadshot|SmokinBarrell|FocusStrike|QuickFire|Wetwork} >BoostersManager: Image, Button
          IMG_{$IconFrameBackground|$IconFrame|$IconEmpty|$IconFilled}: Image
      BTN_AdvertisingCombat >AdsManager: Image, Button
        TXT_Timer: Text
  Menu: CanvasGroup
    BTN_{Trophies|Upgrades|SkillTrainers|Sages|Depot|Settings|Rewards} >RootGame: Button
  BTN_ChangeGameState >RootGame: Image, Button, ChangeGameStateButton
  EarnedOffline: EarnedOffline
    {TXT_Rank|TXT_WasOfflineTime|TXT_EarnedOfflineExp|TXT_EarnedOfflineGold|TXT_WelcomeBackInfo}: Text
    BTN_AdvertisingUsualOffline >EarnedOffline: Image, Button
      TXT_Timer: Text
    BTN_EarnedOfflineClose >RootGame: Button
  Ads: AdsManager
    Pre
      {TXT_Watch|TXT_PerksAvailable}: Text
      BTN_Sure >AdsManager: Image, Button
      BTN_NotNow >AdsManager: Button
    Prepare
      TXT_Error: Text
      BTN_Ok >AdsManager: Button
    Post
      {TXT_ComeBack|TXT_YouHave}: Text
      BTN_PostSure >AdsManager: Image, Button
    NoPerksLeft
    BTN_Exit >AdsManager: Button
  Purchase: PurchaseManager
    Reset
      TXT_Purchase: Text
      BTN_{Reset|ResetPlatinum} >PurchaseManager: Button
    AreYouSure
      TXT_AreYouReady: Text
      BTN_AreYouSure{Yes|No} >PurchaseManager: Button
    GoToStore
      TXT_YouDontHave: Text
      BTN_GoToStore{Yes|No} >PurchaseManager: Button
    ZeroSages
      TXT_ZeroSages: Text
      BTN_ZeroSagesGotIt >PurchaseManager: Button
    BTN_Exit >PurchaseManager: Button
  PurchaseIAP
    TXT_Message: Text
    BTN_PurchaseIAP{Ok|Exit} >RootGame: Button
  ThophyNotification: Animator, AudioSource, TrophyNotification, TrophyNotificationCorrection
    BTN_TrophyNotification >TrophyNotification: Button
      {TXT_TrophyName|TXT_TrophyReward}: Text
      IMG_Platinum: Image
  Tutorial: Animator, Tutorial
    BTN_Ok >Tutorial: Button
  HeroScreenShotArea
  PartnerSkillsTable: PartnerSkillsTable
    IMG_IconContent: Image
    {TXT_Name|TXT_Level|TXT_DamagePerSec|TXT_Description}: Text
    UI_Skills
      UI_Lvl{10|25|50|100|200|400|600|800|1000}
        {TXT_LevelNeed|TXT_Description}: Text
        IMG_StateIcon: Image
    BTN_Exit >PartnersManager: Button
  SkillTrainersInfo: SkillTrainersInfo
    IMG_IconContent: Image
    {TXT_Name|TXT_Skill|TXT_Description}: Text
    BTN_Exit >SkillTrainersManager: Button
  WeaponDetailedView: WeaponDetailedView
    IMG_WeaponIcon @: Image
    TXT_Weapon{Group|Name|Description|Counter} @: Text
    Background @backgroundLayoutGroup: VerticalLayoutGroup
    BTN_{PrevWeapon|NextWeapon} @ >WeaponDetailedView: Button
    IMG_{AllDamage|TapDamage|PartnersDamage|CriticalDamage|CriticalChance|GoldDropProfit}Indicator @: Image
    BTN_WeaponDetailedViewExit >RootGame: Button
  NextCityRequirements: NextCityRequirementsView
    TXT_NextCityRequirements: Text
    BTN_NextCityRequirements{OK|Exit} >RootGame: Button
  GotoNextCityScreen: GotoNextCityView
    BTN_Goto{Yes|No|Exit} @btn$ >GotoNextCityView: Button
  NextCityFlashScreen !: NextCityFlashScreen
    IMG_CityBackground @: Image
    TXT_City{Name|Description} @: Text
    BTN_FlashContinue @btnContinue >NextCityFlashScreen: Button
  IOSCloudDataScreen: IOSCloudDataView
    BTN_Cloud{Save|Load}Data @btn$ >IOSCloudDataView: Button
    BTN_CloudExit @btnExit >IOSCloudDataView: Button
  ResetProgressScreen: ResetProgressView
    TXT_ResetTitle @txtTitleGo: Text
    TXT_Resetting ! @txtResettingGo: Text
    BTN_ResetExit @btnExitGo @btnExit >ResetProgressView: Button
    ButtonsYesNo @buttonsYesNoGo
      BTN_Reset{Yes|No} @btn$ >ResetProgressView: Button
  FeedbackScreen ! @_feedbackView: FeedbackScreenView
    BTN_SendFeedback >FeedbackScreenView: Image, Button
    TXT_FeedbackMessage: Text
    INPT_Feedback{Email|Subject|Message} >FeedbackScreenView.OnInputValueChanged: InputField
    BTN_FeedbackExit >Settings >FeedbackScreenView.Hide: Button
  OutroScreen1: OutroScreenView
    BTN_Continue >OutroScreenView: Button
    BTN_Message_Pt1 ! >OutroScreenView: Button
    BTN_Message_Pt2 >OutroScreenView: Button
    TXT_Message_Pt1: Text
    TXT_Message_Pt2 !: Text
  OutroScreen2: OutroScreenView2
    BTN_Continue >OutroScreenView2: Button
    BTN_Message_Pt1 ! >OutroScreenView2: Button
    BTN_Message_Pt2 >OutroScreenView2: Button
    TXT_Message_Pt1: Text
    TXT_Message_Pt2 !: Text
  IntroScreen: IntroScreenView
    BTN_Back ! >IntroScreenView: Button
    BTN_Continue >IntroScreenView: Button
    BTN_StartGame ! >IntroScreenView: Button
    TXT_Story1: Text
    TXT_Story{2|3} !: Text";

        // Depot products: Name, Description, Price in platinum bars (inspector values).
        static readonly Dictionary<string, (string, string, float)> Depot = new Dictionary<string, (string, string, float)>
        {
            ["QuickTraining"] = ("Quick Training", "Earn 1 day of experience", 50),
            ["FastTraining"] = ("Fast Training", "Earn 7 days of experience", 300),
            ["SwiftTraining"] = ("Swift Training", "Earn 14 days of experience", 550),
            ["SkillsManual"] = ("Skills Manual", "Skills learn 21% faster", 100),
            ["SkillsDigest"] = ("Skills Digest", "Skills learn 77% faster", 250),
            ["X3Multiplier"] = ("x3 Multiplier", "Triple experience profit", 200),
            ["X12Multiplier"] = ("x12 Multiplier", "Twelve times experience profit", 700),
            ["PlatinumReset"] = ("Platinum Reset", "Claim your sages without a reset", 200),
            ["HiddenPackage"] = ("Hidden Package", "The next enemy drops a hidden package of gold", 50),
            ["Headshot"] = ("Headshot", "Kill the current enemy instantly", 30),
            ["GoingNuts"] = ("Going Nuts", "The hero shoots by himself for 2 minutes", 100),
            ["RefreshBoosters"] = ("Refresh Boosters", "All boosters are ready again", 0),
            ["InnerRage"] = ("Inner Rage", "Triple tap damage", 150),
        };

        static readonly Dictionary<string, Type> types = typeof(GameObject).Assembly.GetTypes().Where(t => t.Namespace?.StartsWith("UnityEngine") == true)
            .Concat(typeof(RootGame).Assembly.GetTypes()).Where(t => typeof(Component).IsAssignableFrom(t))
            .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.Last());
        static List<Component> built = new List<Component>();
        static List<Action> wiring = new List<Action>();

        class Node { public string Line; public List<Node> Kids = new List<Node>(); }

        public static void Build()
        {
            built = new List<Component>();
            wiring = new List<Action>();
            foreach (var root in Parse(Tree))
                if (!(root.Line.StartsWith("MusicSingleton") && Object.FindObjectOfType<MusicSingleton>() != null
                    || root.Line.StartsWith("PlayService") && Object.FindObjectOfType<PlayService>() != null))
                    Make(root, null, "");
            wiring.ForEach(w => w());

            foreach (var c in built)
                for (var t = c.GetType(); t.Assembly == typeof(RootGame).Assembly; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(HideInInspector)) && f.GetValue(c) == null)
                        {
                            if (f.FieldType == typeof(Sprite)) f.SetValue(c, Prefabs.Sprite(f.Name));
                            if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Prefabs.Clip(f.Name));
                        }
            Get<City>().cities = Enum.GetNames(typeof(City.EType)).Select(Prefabs.Sprite).ToArray();
            Get<WeaponInfo>().iconSprites = Enum.GetNames(typeof(Weapon.EType)).Select(Prefabs.Sprite).ToArray();
            var damaged = new Enemy.BodyParts { body = Prefabs.Sprite("body"), head = Prefabs.Sprite("head"), rightLeg1 = Prefabs.Sprite("rightLeg1"),
                rightHand1 = Prefabs.Sprite("rightHand1"), leftLeg1 = Prefabs.Sprite("leftLeg1") };
            Prefabs.Set(Get<Enemy>(), "damagedParts", Enumerable.Repeat(damaged, 65).ToArray());
            foreach (var f in new[] { "mFloatingNumberDamagePrefab", "mFloatingNumberCriticalDamagePrefab", "mFloatingNumberGoldPrefab" })
                Prefabs.Set(Get<FloatingNumbersManager>(), f, Prefabs.Inspector(f));
            Prefabs.Set(Get<GoldDropManager>(), "mGoldPrefab", Prefabs.Inspector("mGoldPrefab"));
            Prefabs.Set(Get<PartnerProjectilesManager>(), "projectilePrefab", Prefabs.Inspector("projectilePrefab").transform);
            Prefabs.Set(Get<PromoCodeReaderView>(), "_viewSystem", Get<ViewSystem>());
            Get<RootGame>().gameObject.FindInTree<Text>("TXT_BuyInBulkValue").text = "x1";
            Get<FeedbackScreenView>().gameObject.FindInTree<InputField>("INPT_FeedbackMessage").characterLimit = 500;
            foreach (var p in built.OfType<DepoProduct>())
                (p.Name, p.Description, p.Price) = Depot[p.name.Substring(3)];

            foreach (var hero in built.OfType<PartnerHero>())
            {
                hero.GetComponent<Animator>().AddState("Attack", 1f, 0, Event(0.5f, "Attack"), Event(0.5f, "PlayShotSound"));
                hero.gameObject.FindInTree<Animator>("IMG_QuickFireEffect").AddState("QuickFireEffect", 1f);
            }
            Get<TrophyNotification>().GetComponent<Animator>().AddState("appear", 3f, 0, Event(0.05f, "PlaySound"), Event(2.9f, "ChangeStateToGame"));
            Get<Explosion>().GetComponent<Animator>().AddState("Explosion", 0.5f, 0, Event(0.05f, "GetRandomPosition"), Event(0.45f, "Deactivate"));
            Get<Enemy>().GetComponent<Animator>().AddState("Spawn", 0.5f, 1);
            Get<Enemy>().GetComponent<Animator>().AddState("Death", 1f, 1);
            foreach (var title in new[] { "Empty", "MiniBoss", "Boss", "BattleFailed", "BossDefeated" })
                Get<BossTitleScreen>().GetComponent<Animator>().AddState(title, 2f);
        }

        static List<Node> Parse(string text)
        {
            var stack = new List<Node> { new Node() };
            foreach (var line in text.Split('\n').Where(l => l.Trim().Length > 0))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                var node = new Node { Line = line.Trim() };
                stack[depth].Kids.Add(node);
                stack.RemoveRange(depth + 1, stack.Count - depth - 1);
                stack.Add(node);
            }
            return stack[0].Kids;
        }

        // The objects of a tree in the same syntax, outside the scene's own lists (the prefabs); returns the first root.
        internal static GameObject Objects(string text, Transform parent)
        {
            int count = built.Count;
            var first = Parse(text).Select(root => Make(root, parent, "")).ToList()[0];
            built.RemoveRange(count, built.Count - count);
            return first;
        }

        static T Get<T>() where T : Component => built.OfType<T>().First();

        static AnimationEvent Event(float time, string function) => new AnimationEvent { time = time, functionName = function };

        static Component On(GameObject go, Type type) => built.FirstOrDefault(c => c.gameObject == go && type.IsInstanceOfType(c));

        static GameObject Make(Node node, Transform parent, string value)
        {
            GameObject first = null;
            var parts = node.Line.Split(':');
            var words = parts[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var name = string.Join(" ", words.Where(w => !"!#>@".Contains(w[0]))).Replace("$", value);
            var copies = Regex.Match(name, @"\{(.*)\}");
            foreach (var copy in copies.Success ? copies.Groups[1].Value.Split('|') : new[] { value })
            {
                var go = new GameObject(copies.Success ? name.Replace(copies.Value, copy) : name);
                first = first ?? go;
                if (parent != null || name == "Canvas") go.AddComponent<RectTransform>();
                if (parent != null) go.transform.SetParent(parent, false);
                foreach (var type in parts.Length > 1 ? parts[1].Split(',') : new string[0])
                {
                    built.Add(go.AddComponent(types[type.Trim()]));
                    if (built.Last() is RootGame rootGame) DataTables.Assign(rootGame);
                }
                foreach (var word in words.Select(w => w.Replace("$", copy)))
                {
                    if (word == "!") go.SetActive(false);
                    if (word[0] == '#') go.tag = word.Substring(1);
                    if (word[0] == '@') Assign(go, word.Length > 1 ? word.Substring(1) : go.name.Split('_')[0].ToLower() + go.name.Split('_')[1]);
                    if (word[0] == '>') wiring.Add(() => Wire(go, word.Substring(1).Split('.')));
                }
                foreach (var kid in node.Kids) Make(kid, go.transform, copies.Success ? copy : value);
            }
            return first;
        }

        // The inspector reference: the object, its Transform or its component of the field's type, in the nearest
        // parent component that declares the field.
        static void Assign(GameObject go, string field)
        {
            for (var p = go.transform.parent; p != null; p = p.parent)
                foreach (var c in built.Where(c => c.gameObject == p.gameObject))
                {
                    var f = Prefabs.Field(c.GetType(), field);
                    if (f != null)
                    {
                        f.SetValue(c, f.FieldType == typeof(GameObject) ? go : f.FieldType == typeof(Transform) ? go.transform : (object)On(go, f.FieldType));
                        return;
                    }
                }
            throw new MissingFieldException(go.name, field);
        }

        // The button's inspector-wired handler: Type.Method (OnProcessUI by default) on the nearest such component.
        static void Wire(GameObject go, string[] handler)
        {
            var type = types[handler[0]];
            Component target = null;
            for (var p = go.transform; p != null && target == null; p = p.parent) target = On(p.gameObject, type);
            target = target ?? built.First(type.IsInstanceOfType);
            var method = type.GetMethod(handler.Length > 1 ? handler[1] : "OnProcessUI");
            UnityAction call;
            if (method.GetParameters().Length == 0) call = (UnityAction)method.CreateDelegate(typeof(UnityAction), target);
            else
            {
                var process = (Action<GameObject>)method.CreateDelegate(typeof(Action<GameObject>), target);
                call = () => process(go);
            }
            var button = On(go, typeof(Button)) as Button;
            if (button != null) button.onClick.AddListener(call);
            else ((InputField)On(go, typeof(InputField))).onValueChanged.AddListener(_ => call());
        }
    }
}
