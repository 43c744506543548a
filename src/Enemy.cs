/*
 * Runs the single enemy in the combat view: it spawns normal mobs and bosses, tracks their health,
 * pays gold when they die and moves the player through stages and city farming modes. Most
 * progress (stage, mob counter, boss flags and indices) lives in RootBase.GP.Combat and
 * RootBase.GP.Statistics, and the properties here are thin wrappers that also refresh the UI on
 * write. Damage arrives as game messages in HandleOnAction and lowers Health; the Health setter
 * calls Die at zero. Die pays gold, updates progress through MobDefeated or BossDefeated (which
 * may switch Type), then schedules Spawn after the death animation. Spawn reads Type and
 * FarmingMode to decide what appears next and which buttons show.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class Enemy : Creature
{
	#region Public Enums

	public enum EType
	{
		Normal,
		Boss
	}
	
	/// <summary>
	/// Only the first two values are named. The animator "State" integer holds an enemy's slot
	/// times two for idle and times two plus one for hurt, so most values cast to this type have no
	/// name.
	/// </summary>
	public enum EState
	{
		FirstIdle,
		FirstHurt
	}
	
    /// <summary>
    /// None counts mobs toward the boss fight. FarmingCityInfected means a boss fight was left or
    /// lost, so the start-battle button shows. FarmingCityCleared means the city's last boss is
    /// beaten, so the next-city button shows.
    /// </summary>
    public enum EFarmingMode
    {
        None,
        FarmingCityInfected,
        FarmingCityCleared
    }
	
	#endregion


	#region Public Classes

	[Serializable] 
	public class BodyParts
	{
		public Sprite body;
		public Sprite head;
		public Sprite rightLeg1;
		public Sprite rightLeg2;
		public Sprite rightHand1;
		public Sprite rightHand2;
		public Sprite leftLeg1;
		public Sprite leftLeg2;
		public Sprite leftHand1;
		public Sprite leftHand2;
	}
	
	#endregion


	#region Private Methods

	private EType Type { get; set; }

	/// <summary>
	/// Backed by the animator's "State" integer rather than a field, so reading it returns whatever
	/// the animator currently holds.
	/// </summary>
	private EState State
	{
		get { return (EState)animator.GetInteger("State"); }
		set { animator.SetInteger("State", (int)value); }
	}

	/// <summary>
	/// Boss health and gold multipliers for the five stages of a cycle, picked by BossMultiplier.
	/// </summary>
	private readonly int[] mBossMultipliers = new[] {2, 4, 6, 7, 10};

	/// <summary>
	/// True on every stage that is not a multiple of 5. For example, stages 1 to 4 fight
	/// mini-bosses and stage 5 fights the full boss.
	/// </summary>
	private bool IsMiniBossStage { get { return !(Stage % 5 == 0); } }
	/// <summary>
	/// Becomes true once enough mobs have been killed this stage. MobDefeated then switches Type to
	/// Boss.
	/// </summary>
	private bool IsReadyForBattle { get { return MobsKilledInStage >= Constants.MobsInStage; } }

	private bool IsBossWaitingForBattle
	{
		get { return RootBase.GP.Combat.IsBossWaitingForBattle; }
		set { RootBase.GP.Combat.IsBossWaitingForBattle = value; }
	}
	
	private bool IsBossDefeated
	{
		get { return RootBase.GP.Combat.IsBossDefeated; }
		set { RootBase.GP.Combat.IsBossDefeated = value; }
	}

	private int EnemyIndex { get; set; }
	
	private int BossCurrentStageIndex
	{
		get { return RootBase.GP.Combat.BossCurrentStageIndex; }
		set { RootBase.GP.Combat.BossCurrentStageIndex = value; }
	}
	
	private int BossPreviousStageIndex
	{
		get { return RootBase.GP.Combat.BossPreviousStageIndex; }
		set { RootBase.GP.Combat.BossPreviousStageIndex = value; }
	}

	/// <summary>
	/// Slot numbers 0 to 64 index this array, and the same slot number picks the animator state and
	/// the damagedParts entry. GetUniqueRandomEnemyIndex leaves out the last 20 slots until the
	/// city level is above 23.
	/// </summary>
	private string[] enemyNames = new []
	{
		"Oswald Lee",
		"Mars Clifton",
		"Arronax Newt",
		"Alban Sparks",
		"Nemo Truth",
		"Simeon Mal",
		"Wild Bull",
		"Alban Pankhurst",
		"Isaac Grimm",
		"Elium Zaren",
		"Hallam Shark",
		"Wild Caulder",		
		"Quinby Arranax",
		"Shockrun",
		"Amos Gunn",
		"Silas Devil",
		"Chikatilo",
		"Coinmiser",
		"Boneskull",
		"Reaper Kane",
		"Dix Thurmond",
		"Storm Rai",
		"Charmthunder",
		"Balthasar Atwater",
		"Terrax Sword",
		"Lynette Stern",
		"Alene Potter",
		"Byron Earls",
		"Terri David",
		"Dr. Zed",
		"Edwyn Babcock",
		"Lindon Wootton",
		"Jeanine Pratt",
		"Esmund Blythe",
		"Hayden Abel",
		"Fane Darkmore",
		"Mazus Depraysie",
		"Forrest Void",
		"Cidolfus Redwood",
		"Lucifer Hook",
		"Klyn Frost",
		"Lynk Ripper",
		"Romulus Murik",
		"Mitrik Brack",
		"Figus Naheris",
		"Jinad Dionla",
		"Virimund Isori",
		"Albile Orn",
		"Mess Otar",
		"Boridu Rida",
		"Ravia Eneeva",
		"Gedisu Aniom",
		"Idnair Ocimio",
		"Riter Merlig",
		"Ladaer Erejo",
		"Sieny Miralud",
		"Watha Bamer",
		"Mibrin Ligo",
		"Itevin Brinki",
		"Rekis Gernergic",
		"Nol Raspary",
		"Aninor Krap",
		"Kreebloni Zyzo",
		"Gopkila Parad",	
		"Intee Arrouse"			
	};	
	
    /// <summary>
    /// Slots reserved for full bosses. GetUniqueRandomEnemyIndex never returns them, and
    /// GetBossIndex picks one per city.
    /// </summary>
    private List<int> bossesIds = new List<int> {35,36,37,38,39,40,41,42,43,44};	

    /// <summary>
    /// Indexed by enemy slot. SetBodyParts and CheckDamagedEffectActivating index it for boss
    /// slots, including the reserved slots 35 to 44, so it needs at least that many entries.
    /// </summary>
    [SerializeField]
    private BodyParts[] damagedParts;
    private Image imgHead;
    private Image imgBody;
    private Image imgRightLeg1;
    private Image imgRightLeg2;
    private Image imgRightHand1;
    private Image imgRightHand2;
    private Image imgLeftLeg1;
    private Image imgLeftLeg2;
    private Image imgLeftHand1;
    private Image imgLeftHand2;

    private Image uiEnemyImg;
    private Image uiHealthImg;
    private Image uiBossTimerForegroundImg;
    private Text uiStageTxt;
    private Text uiNameTxt;
    private Text uiHealhtTxt;
    private Text uiEnemyCounterTxt;
    private Text uiBossTimerTxt;
    private Button uiLeaveBattleBtn;
    private Button uiStartBattleBtn;
    private Button uiNextCityBtn;

    private Transform bodyTransform;
    private RectTransform rectTransform;
    private GameObject goHeroInfo;

    private GameObject goEnemyCounter;
    private GameObject goBossTimer;
    private GameObject goLeaveBattleBtn;
    private GameObject goStartBattleBtn;
    private GameObject goNextCityBtn;
    
    private GameObject txtMiniBossGo;
    private GameObject txtBossGo;

    private Vector2 enemyScale = new Vector2(0.55f, 0.55f);
    private Vector2 enemyPivot = new Vector2(0.5f, 0.5f);
    private Vector2 bossScale = new Vector2(0.65f, 0.65f);
    private Vector2 bossPivot = new Vector2(0.5f, 1f);

    private GameObject flameExplosion;
    private GameObject deadshotCrosshair;
    
    /// <summary>
    /// Seconds left in the boss fight. It counts down in Update and is reset whenever a fight
    /// starts, ends or is left.
    /// </summary>
    private float bossTimer = Constants.BossBattleTime;
    private Animator animator;

    /// <summary>
    /// Set by Die and cleared at the end of Spawn, so SetBodyParts leaves the sprites alone during
    /// the death animation.
    /// </summary>
    private bool isSpawning;

   
    /// <summary>
    /// Writing this also refreshes the timer text with one decimal, so every reset goes through it.
    /// </summary>
    public float BossTimer
    {
        get { return bossTimer; }

        set
        {
            bossTimer = value;
            uiBossTimerTxt.text = value.ToString("0.0");
        }
    }
    
    /// <summary>
    /// Grows by a factor of 1.57 per stage, plus an extra exponent term that is largest near stage
    /// 150 and fades away from it. At stage 1 that term is 15 / 1.17^149, which is near zero, so
    /// health is about 18.5 × 1.57 ≈ 29.
    /// </summary>
    private double BaseHealth
    {
        get { return 18.5 * Math.Pow(1.57, Stage + 15 / Math.Pow(1.17, Math.Abs(Stage - 150))); }
    }

    /// <summary>
    /// Bosses take the stage multiplier. For example, about 29 × 2 ≈ 58 at stage 1.
    /// </summary>
    private double InitialHealth { get { return Type == EType.Normal ? BaseHealth : BaseHealth * BossMultiplier; } }
    
    private EFarmingMode FarmingMode;    

    private double health;
    
    /// <summary>
    /// The setter rounds the value and clamps it at zero. It then updates the text, the bar fill
    /// (against rounded InitialHealth) and the boss damage effects, and calls Die when the value
    /// reaches zero. Any write that lands at or below zero therefore kills the enemy.
    /// </summary>
    private double Health
    {
        get { return health; }

        set
        {
            value = Math.Round(value);
            value = Math.Max(0f, value);
            health = value;
            uiHealhtTxt.text = ChangeResourceAmountFormat(value) + " HP";

            uiHealthImg.fillAmount = (float)(value / Math.Round(InitialHealth));
            CheckDamagedEffectActivating();

            if (value <= 0)
                Die();
        }
    }
    
    /// <summary>
    /// A share of BaseHealth that grows with the stage until stage 150. At stage 1 it is 29 ×
    /// 0.02045 ≈ 0.59.
    /// </summary>
    private double BaseGold
    {
        get { return BaseHealth * (0.02 + 0.00045 * Math.Min(Stage, 150)); }
    }
    
    private double MobGold
    {
        // Rounds up after adding 0.05. With a profit multiplier of 1 at stage 1, ceil(0.59 + 0.05)
        // = 1 gold.
        get { return Math.Ceiling(BaseGold * RootGame.Instance.EnemyGoldProfitMultiplier + 0.05); }
    }
    
    private double BossGold
    {
        get { return Math.Ceiling(BaseGold * BossMultiplier * RootGame.Instance.EnemyGoldProfitMultiplier + 0.05); }
    }

    public double HiddenPackageGold
    {
        get { return BaseGold * Constants.HiddenPackageMultiplier; }
    }
    
    public double GoldDrop
    {
        get { return Type == EType.Normal ? MobGold : BossGold; }
    }
    
    public double EarnedGoldOffline
    {
        // Treats each kill as taking BaseHealth / DPS plus 0.5 time units and pays BaseGold per
        // kill over OfflineTime. Zero DPS yields 0, which also keeps the division away from zero.
        get { return RootGame.Instance.DPS > 0 ? BaseGold * RootGame.Instance.OfflineTime / (BaseHealth / RootGame.Instance.DPS + 0.5f) : 0; }
    }
    
    private int BossMultiplier
    {
        get
        {
            // Stage 1 maps to 2, stage 5 to 10 and stage 6 back to 2.
            return mBossMultipliers[(Stage - 1) % 5];
        }
    }
    
    private int MobsKilledInStage
    {
        get { return RootBase.GP.Combat.MobsKilledInStage; }

        set
        {
            RootBase.GP.Combat.MobsKilledInStage = value;
            // Writing here also refreshes the "killed/needed" counter text.
            uiEnemyCounterTxt.text = value + "/" + Constants.MobsInStage;
        }
    }

    /// <summary>
    /// Raising the stage also lifts the lifetime record, clears IsBossDefeated and sends an
    /// analytics event for every stage past 1. BossDefeated relies on that clearing order.
    /// </summary>
    public int Stage
    {
        get { return RootBase.GP.Combat.Stage; }

        set
        {
            RootBase.GP.Combat.Stage = value;

            if (value > LifetimeHighestStage)
                LifetimeHighestStage = value;
            
            uiStageTxt.text = RootBase.GP.Combat.Stage.ToString();
            IsBossDefeated = false;

            if (value > 1) 
                AnalyticsEvents.Send("new_stage_reached", new[] { "stage_level" }, new object[] { value });			
        }
    }

    public int LifetimeHighestStage
    {
        get { return RootBase.GP.Statistics.LifetimeHighestStage; }
        set { RootBase.GP.Statistics.LifetimeHighestStage = value; }
    }

    public int LifetimeMobsKilled
    {
        get { return RootBase.GP.Statistics.LifetimeMobsKilled; }
        
        set 
        { 
            RootBase.GP.Statistics.LifetimeMobsKilled = value;
            // Every write re-checks kill trophies against the new lifetime total.
            RootGame.TrophiesTtManager.CheckTrophiesTtEarned(value, TrophyTT.EType.KillMonsters);
        }
    }

    public int LifetimeBossesKilled
    {
        get { return RootBase.GP.Statistics.LifetimeBossesKilled; }
        
        set 
        { 
            RootBase.GP.Statistics.LifetimeBossesKilled = value;
            RootGame.TrophiesTtManager.CheckTrophiesTtEarned(value, TrophyTT.EType.KillBosses);
        }
    }
    
    public int BossesKilledInStage
    {
        // Counts the bosses passed in the current five-stage cycle. Stage 3 gives 2 and stage 6
        // gives 0. A cleared city always reports 5.
        get { return FarmingMode == EFarmingMode.FarmingCityCleared ? 5 : (Stage - 1) % 5; }

    }

    #endregion


    #region Functions
    
    /// <summary>
    /// Caches the UI and body references by their names in the scene tree. Every lookup must
    /// succeed, because later code uses these fields without null checks.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        animator = GetComponent<Animator>();
        goHeroInfo = RootGame.Instance.gsCombatGo.FindInTree("HeroInfo");
        
        imgHead = gameObject.FindInTree<Image>("Head");
        imgBody = gameObject.FindInTree<Image>("Body");
        imgRightLeg1 = gameObject.FindInTree<Image>("RightLeg1");
        imgRightLeg2 = gameObject.FindInTree<Image>("RightLeg2");
        imgRightHand1 = gameObject.FindInTree<Image>("RightHand1");
        imgRightHand2 = gameObject.FindInTree<Image>("RightHand2");
        imgLeftLeg1 = gameObject.FindInTree<Image>("LeftLeg1");
        imgLeftLeg2 = gameObject.FindInTree<Image>("LeftLeg2");
        imgLeftHand1 = gameObject.FindInTree<Image>("LeftHand1");
        imgLeftHand2 = gameObject.FindInTree<Image>("LeftHand2");
        
        uiHealthImg = goHeroInfo.gameObject.FindInTree<Image>("IMG_Health");
        uiBossTimerForegroundImg = goHeroInfo.gameObject.FindInTree<Image>("IMG_BossTimerForeground");
        uiStageTxt = RootGame.Instance.gameObject.FindInTree<Text>("TXT_StageValue");
        
        uiNameTxt = goHeroInfo.FindInTree<Text>("TXT_Name");
        uiHealhtTxt = goHeroInfo.FindInTree<Text>("TXT_Health");
        uiEnemyCounterTxt = goHeroInfo.FindInTree<Text>("TXT_EnemyCounter");
        uiBossTimerTxt = goHeroInfo.FindInTree<Text>("TXT_BossTimer");
        uiLeaveBattleBtn = goHeroInfo.FindInTree<Button>("BTN_LeaveBattle");
        uiStartBattleBtn = goHeroInfo.FindInTree<Button>("BTN_StartBattle");
        uiNextCityBtn = goHeroInfo.FindInTree<Button>("BTN_GotoNextCity");
        
        goEnemyCounter = uiEnemyCounterTxt.gameObject;
        goBossTimer = uiBossTimerTxt.gameObject;
        goLeaveBattleBtn = uiLeaveBattleBtn.gameObject;
        goStartBattleBtn = uiStartBattleBtn.gameObject;
        goNextCityBtn = uiNextCityBtn.gameObject;

        txtMiniBossGo = goHeroInfo.FindInTree("TXT_MiniBoss");
        txtBossGo = goHeroInfo.FindInTree("TXT_Boss");
        
        bodyTransform = transform.Find("Body");
        rectTransform = GetComponent<RectTransform>();

        flameExplosion = transform.Find("FlameExplosion").gameObject;
        deadshotCrosshair = transform.Find("DeadshotCrosshair").gameObject;
    }

    /// <summary>
    /// Restores the farming mode from saved flags. A beaten full boss on a multiple-of-5 stage
    /// means the city is cleared, and a boss still waiting means the city is infected. Otherwise
    /// the mode keeps its default, None.
    /// </summary>
    public override void Start()
    {
        base.Start();

        RootGame.Instance.OnAction += HandleOnAction;
        
        Type = EType.Normal;

        if (IsBossDefeated && !IsMiniBossStage) 
            FarmingMode = EFarmingMode.FarmingCityCleared;		
        
        else if (IsBossWaitingForBattle) 
            FarmingMode = EFarmingMode.FarmingCityInfected;

        // Spawn runs a frame later through DoSpawn instead of during Start.
        StartCoroutine(DoSpawn());

        uiEnemyCounterTxt.text = MobsKilledInStage + "/" + Constants.MobsInStage;
        uiStageTxt.text = RootBase.GP.Combat.Stage.ToString();
        RootGame.Instance.uiBossesDefeatedTxtValue.text = BossesKilledInStage + "/5";
    }

    IEnumerator DoSpawn()
    {
        yield return null;
        Spawn();
    }
    
    /// <summary>
    /// Counts down only during a boss fight that the tutorial allows. When time runs out, the fight
    /// is dropped through LeaveBattle.
    /// </summary>
    public override void Update()
    {
        base.Update();

        AnimationHandle();

        if (Type == EType.Boss
            && Tutorial.IsReadyToFightWithBoss)
        {
            BossTimer -= Time.deltaTime;
            // Scales the timer ring from 1 down to 0 as time runs out.
            uiBossTimerForegroundImg.fillAmount = BossTimer / Constants.BossBattleTime;

            if (BossTimer <= 0) 
                LeaveBattle();
        }
    }

    /// <summary>
    /// Sprite swaps happen after the animator has updated this frame, so they sit on top of what
    /// the animation set.
    /// </summary>
    public override void LateUpdate()
    {
        base.LateUpdate();
        SetBodyParts();
    }

    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);

        // Ignores the battle buttons while the tutorial keeps them locked, and also skips the
        // click sound.
        if (!Tutorial.IsCombatBattleButtonsInteractable)
            return;
        
        if (go.name == "BTN_LeaveBattle")		
            LeaveBattle();		

        else if (go.name == "BTN_StartBattle")
        {
			// Starting the fight from an infected city spawns the stage's waiting boss, because
			// Spawn checks IsBossWaitingForBattle.
			Type = EType.Boss;
            FarmingMode = EFarmingMode.None;
            Spawn();
        }
        else if (go.name == "BTN_GotoNextCity")
        {
            if (RootGame.Instance.TotalExp >= RootGame.Instance.City.ExpRequirementForNextCity)
                RootGame.Instance.gotoNextCityView.Activate();
            else
                RootGame.Instance.nextCityRequirementsView.Activate();			
        }

        // Plays for every click that passes the tutorial check, including names that match no
        // button.
        AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1);
    }    
    
    private void HandleOnAction(object sender, GameActionArgs e)
    {
        if (e.Message == EMessage.PartnerAttack)
        {
            // The health check keeps hits that land during the death delay from calling Die again.
            if (Health > 0)
                Health -= (double)e.Data;
        }
        
        else if (e.Message == EMessage.HeroAttack)
        {
            if (Health > 0)
            {
                // Sets the hurt state for the current slot (slot × 2 + 1) before the damage, so
                // the hurt animation plays even on a killing blow.
                State = Type == EType.Normal ? (EState)((EnemyIndex) * 2 + 1) : (EState)((BossCurrentStageIndex) * 2 + 1);
                Health -= (double)e.Data;
  
                if (RootGame.Instance.Hero.SelectedWeaponType == Weapon.EType.Flamethrower)
                    flameExplosion.GetComponent<Explosion>().Activate();
                
                if (RootGame.Instance.Hero.AttackType != Hero.EAttackType.Auto)
                    RootGame.Instance.nextCityRequirementsView.Deactivate();
            }
        }
        
        else if (e.Message == EMessage.BoosterDeadshotActivated)
        {
            deadshotCrosshair.gameObject.SetActive(true);
        }
        
        else if (e.Message == EMessage.BoosterDeadshotDeactivated)
        {
            deadshotCrosshair.gameObject.SetActive(false);
        }

        else if (e.Message == EMessage.DepotEnemyHiddenPackagePurchased)
        {
            ExecuteHiddenPackage();
        }
        
        else if (e.Message == EMessage.DepotEnemyInstantDeathPurchased)
        {
            // Kills the enemy without the health check used for attacks, paying its gold drop at
            // once.
            Die();
        }
        
        else if (e.Message == EMessage.ScreenRatioScaleCorrections)
        {
            // Multiplies the current scale, so each message of this kind compounds the scaling.
            gameObject.transform.localScale = new Vector2(gameObject.transform.localScale.x * (float) e.Data, gameObject.transform.localScale.y * (float) e.Data);
        }

        else if (e.Message == EMessage.GotoNextCityYesBtnPressed || e.Message == EMessage.OutroScreenContinueBtnPressed)
        {
            // Moving to the next city raises the stage and the city level by one and starts
            // farming mobs again.
            Stage++;
            RootGame.Instance.City.Level++;

            Type = EType.Normal;
            FarmingMode = EFarmingMode.None;
            Spawn();
            
            RootGame.Instance.uiBossesDefeatedTxtValue.text = BossesKilledInStage + "/5";

            RootGame.Instance.nextCityFlashScreen.Activate();
        }
        
        else if (e.Message == EMessage.GamePlotCompleted1)
        {
            RootGame.Instance.nextCityFlashScreen.Activate();
        }

        else if (e.Message == EMessage.GamePlotCompleted2)
        {
            RootGame.Instance.nextCityFlashScreen.Activate();
        }
    }

    public void Reset()
    {
        Stage = 1;
        MobsKilledInStage = 0;
        Type = EType.Normal;
        FarmingMode = EFarmingMode.None;
        BossTimer = Constants.BossBattleTime;

        Spawn();
        RootGame.Instance.uiBossesDefeatedTxtValue.text = BossesKilledInStage + "/5";
    }
        
    private void AnimationHandle()
    { 	
		// Runs after the current layer-0 clip has played through once. An odd State is a hurt
		// state, and lowering it by one returns to that slot's idle.
		if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f)
        {
			bool isHurtAnimation = ((EState)((int)State % 2)).ToString().Contains("Hurt");
			if (isHurtAnimation) 			
				State -= 1;						
		}
    }
    
    /// <summary>
    /// Abandoning or timing out a boss fight falls back to mobs in infected mode. That shows the
    /// start-battle button, and the boss stays marked as waiting for the next try.
    /// </summary>
    private void LeaveBattle()
    {
        Type = EType.Normal;
        FarmingMode = EFarmingMode.FarmingCityInfected;
        BossTimer = Constants.BossBattleTime;
        Spawn();
        RootBase.Instance.Notify(EMessage.BossBattleFailed, null);	
    }
    
    /// <summary>
    /// Sets the UI first, then picks the slot and state, name and full health. This order matters
    /// because InitialHealth and the name depend on Type and the chosen slot. Die also calls this
    /// method by name through Invoke.
    /// </summary>
    private void Spawn()
    {	
        UpdateUI();
        
        if (Type == EType.Normal) 
        {
            SpawnRandomEnemy();        
            uiBossTimerForegroundImg.transform.parent.gameObject.SetActive(false);
        }

        else if (Type == EType.Boss)
        {
            BossTimer = Constants.BossBattleTime;
            
            uiBossTimerForegroundImg.fillAmount = 1f;
            uiBossTimerForegroundImg.transform.parent.gameObject.SetActive(true);

            // A boss that was left earlier keeps its slot, so retrying faces the same boss.
            if (IsBossWaitingForBattle)
                SpawnCurrentStageBoss();            
            else
                SpawnRandomBoss();

            // Marks the boss as pending until BossDefeated clears the flag.
            IsBossWaitingForBattle = true;
            RootBase.Instance.Notify(IsMiniBossStage ? EMessage.MiniBossBattleStarted : EMessage.BossBattleStarted, null);
        }

        SetName(enemyNames[Type == EType.Normal ? EnemyIndex : BossCurrentStageIndex]);
        Health = InitialHealth;	
        animator.SetTrigger("Spawn");

        isSpawning = false;                
    }
    
    private void SpawnRandomEnemy()
    {
        EnemyIndex = GetUniqueRandomEnemyIndex();
        // Even animator state values are idle poses, one per slot.
        State = (EState)(EnemyIndex * 2);
    }
    
    private void SpawnRandomBoss()
    {
        BossCurrentStageIndex = GetBossIndex();
        State = (EState)(BossCurrentStageIndex * 2);
    }
    
    private void SpawnCurrentStageBoss() { State = (EState)(BossCurrentStageIndex * 2); }
    
    private void SetName(string newName)
    {
        uiNameTxt.text = newName.ToUpper();
    }
    
    /// <summary>
    /// Hides every mode-specific widget first, then shows the set that fits Type and FarmingMode,
    /// so no widget from a previous mode stays visible.
    /// </summary>
    private void UpdateUI()
    {
        goEnemyCounter.gameObject.SetActive(false);
        goBossTimer.gameObject.SetActive(false);
        goLeaveBattleBtn.gameObject.SetActive(false);
        goStartBattleBtn.gameObject.SetActive(false);
        goNextCityBtn.gameObject.SetActive(false);
        txtMiniBossGo.SetActive(false);
        txtBossGo.SetActive(false);
        
        if (Type == EType.Normal)
        {
            bodyTransform.localScale = enemyScale;
            
            if (FarmingMode == EFarmingMode.None)				
                goEnemyCounter.SetActive(true);            
            
            else if (FarmingMode == EFarmingMode.FarmingCityInfected)
                goStartBattleBtn.SetActive(true);

            else if (FarmingMode == EFarmingMode.FarmingCityCleared) 
                goNextCityBtn.SetActive(true);
        }

        else if (Type == EType.Boss)
        {
            bodyTransform.localScale = bossScale;	
            goBossTimer.SetActive(true);
            goLeaveBattleBtn.SetActive(true);
            
            txtMiniBossGo.SetActive(IsMiniBossStage);
            txtBossGo.SetActive(!IsMiniBossStage);
        }
    }

    /// <summary>
    /// Swaps boss sprites for damaged ones as health falls past 90, 75, 60, 45 and 30 percent. A
    /// part is swapped only when the entry has a sprite for it. At 50 percent, for example, the
    /// right leg, right hand and left leg have changed.
    /// </summary>
    private void SetBodyParts()
    {
        if (isSpawning)
            return;

        var hpPercentages = health / InitialHealth;
        int partsIndex = Type == EType.Normal ? EnemyIndex : BossCurrentStageIndex;
        
        if (Type == EType.Boss)
        {
            if (hpPercentages <= 0.9f && damagedParts[partsIndex].rightLeg1)
            {
                imgRightLeg1.sprite = damagedParts[partsIndex].rightLeg1;
            }
            if (hpPercentages <= 0.75f && damagedParts[partsIndex].rightHand1)
            {
                imgRightHand1.sprite = damagedParts[partsIndex].rightHand1;
            }
            if (hpPercentages <= 0.6f && damagedParts[partsIndex].leftLeg1)
            {
                imgLeftLeg1.sprite = damagedParts[partsIndex].leftLeg1;
            }
            if (hpPercentages <= 0.45f && damagedParts[partsIndex].head)
            {
                imgHead.sprite = damagedParts[partsIndex].head;
            }
            if (hpPercentages <= 0.3f && damagedParts[partsIndex].body)
            {
                imgBody.sprite = damagedParts[partsIndex].body;
            }
        }
    }

    /// <summary>
    /// Runs on every Health write. Each threshold already passed fires its effect again, tilted by
    /// a random angle between -15 and 15 degrees with trigger "Damage0" or "Damage1". The integer
    /// Range excludes its upper bound.
    /// </summary>
    private void CheckDamagedEffectActivating()
    {

        var hpPercentages = health / InitialHealth;
        int partsIndex = Type == EType.Normal ? EnemyIndex : BossCurrentStageIndex;

        float minAngle = -15;
        float maxAngle = 15;
        int effectsCount = 2;
        GameObject go;

        if (Type == EType.Boss)
        {
            if (hpPercentages <= 0.9f && damagedParts[partsIndex].rightLeg1)
            {
                go = gameObject.FindInTree("RightLeg1_DamageEffect");
                go.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(minAngle, maxAngle));
                go.GetComponentInChildren<Animator>().SetTrigger("Damage" + UnityEngine.Random.Range(0, effectsCount));
            }
            if (hpPercentages <= 0.75f && damagedParts[partsIndex].rightHand1)
            {
                go = gameObject.FindInTree("RightHand1_DamageEffect");
                go.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(minAngle, maxAngle));
                go.GetComponentInChildren<Animator>().SetTrigger("Damage" + UnityEngine.Random.Range(0, effectsCount));
            }
            if (hpPercentages <= 0.6f && damagedParts[partsIndex].leftLeg1)
            {
                go = gameObject.FindInTree("LeftLeg1_DamageEffect");
                go.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(minAngle, maxAngle));
                go.GetComponentInChildren<Animator>().SetTrigger("Damage" + UnityEngine.Random.Range(0, effectsCount));
            }
            if (hpPercentages <= 0.45f && damagedParts[partsIndex].head)
            {
                go = gameObject.FindInTree("Head_DamageEffect");
                go.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(minAngle, maxAngle));
                go.GetComponentInChildren<Animator>().SetTrigger("Damage" + UnityEngine.Random.Range(0, effectsCount));
            }
            if (hpPercentages <= 0.3f && damagedParts[partsIndex].body)
            {
                go = gameObject.FindInTree("Body_DamageEffect");
                go.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(minAngle, maxAngle));
                go.GetComponentInChildren<Animator>().SetTrigger("Damage" + UnityEngine.Random.Range(0, effectsCount));
            }
        }
    }
    
    #endregion


    #region Core Functions

    /// <summary>
    /// Lifetime kills always count. Stage progress counts only when not farming, so farming a
    /// cleared or infected city never brings up a boss.
    /// </summary>
    private void MobDefeated()
    {
        LifetimeMobsKilled++;
        if (FarmingMode == EFarmingMode.None)
            MobsKilledInStage++;

        // The delayed Spawn after the death animation reads this new Type, which is how the boss
        // appears.
        if (IsReadyForBattle && FarmingMode == EFarmingMode.None) 
            Type = EType.Boss;	
    }

    private void BossDefeated()
    {
        LifetimeBossesKilled++;

        // Kept so that GetUniqueRandomEnemyIndex also skips the boss just beaten.
        BossPreviousStageIndex = BossCurrentStageIndex;

        MobsKilledInStage = 0;			
        BossTimer = Constants.BossBattleTime;			

        uiBossTimerForegroundImg.fillAmount = 1f;
        uiBossTimerForegroundImg.transform.parent.gameObject.SetActive(false);

        // On multiple-of-5 stages this flag is only kept when the stage does not advance, because
        // the Stage setter clears it.
        if (!IsMiniBossStage) 		
            IsBossDefeated = true;		
        
        IsBossWaitingForBattle = false;
        Type = EType.Normal;
        FarmingMode = EFarmingMode.None;

        // Below the city's stage requirement the stage advances. At the requirement, a beaten full
        // boss clears the city, while a mini-boss leaves the stage unchanged.
        if (Stage < RootGame.Instance.City.StagesCountRequirementForNextCity)		
            Stage++;
            
        else if (!IsMiniBossStage)		
            FarmingMode = EFarmingMode.FarmingCityCleared;
        
        RootGame.Instance.uiBossesDefeatedTxtValue.text = BossesKilledInStage + "/5";

        RootGame.Instance.Notify(EMessage.BossDefeated, null);
    }
    
    /// <summary>
    /// Builds the list of allowed slots and picks one at random. At city level 23 or below, only
    /// slots 0 to 44 are considered. Reserved boss slots, the current mob and the current and
    /// previous boss are left out, so the same mob never appears twice in a row.
    /// </summary>
    private int GetUniqueRandomEnemyIndex()
    {
        // Level 24 and above opens all 65 slots. With the reserved boss slots removed, that leaves
        // up to 55 candidates.
        bool areAllMobsAllowed = RootGame.Instance.City.Level > 23;
        int tmpMaxMobs = areAllMobsAllowed ? enemyNames.Length : enemyNames.Length - 20;
        var tmpMobsIndexes = new List<int>(tmpMaxMobs);
 
        for (int i = 0; i < tmpMaxMobs; i++)            
            if (i != EnemyIndex &&
                i != BossCurrentStageIndex &&
                i != BossPreviousStageIndex &&
                !bossesIds.Contains(i))
                tmpMobsIndexes.Add(i);
 
        int tmpRandom = UnityEngine.Random.Range(0, tmpMobsIndexes.Count);
 
        return tmpMobsIndexes[tmpRandom];
    }
    
    /// <summary>
    /// Mini-boss stages reuse a random mob slot. Full bosses come from bossesIds by city, and
    /// several cities share a boss.
    /// </summary>
    private int GetBossIndex()
    {
        if (IsMiniBossStage)
            return GetUniqueRandomEnemyIndex();

        City.EType tmpCurCityType = RootGame.Instance.City.GetCityTypeFromCurLevel();
        
        int tmpBossIndex = 0;		
        
        switch (tmpCurCityType)
        {
            case City.EType.RioDeJaneiro:
                tmpBossIndex = bossesIds[0];
                break;
            
            case City.EType.Florence:
                tmpBossIndex = bossesIds[0];
                break;

            case City.EType.Shanghai:
                tmpBossIndex = bossesIds[1];
                break;
            
            case City.EType.TelAviv:
                tmpBossIndex = bossesIds[1];		
                break;

            case City.EType.Kharkiv:
                tmpBossIndex = bossesIds[2];
                break;

            case City.EType.Sydney:
                tmpBossIndex = bossesIds[2];
                break;

            case City.EType.Barcelona:
                tmpBossIndex = bossesIds[3];
                break;

            case City.EType.MexicoCity:
                tmpBossIndex = bossesIds[4];
                break;

            case City.EType.Toronto:
                tmpBossIndex = bossesIds[5];
                break;
            
            case City.EType.Rome:
                tmpBossIndex = bossesIds[6];
                break;
            
            case City.EType.Bangkok:
                tmpBossIndex = bossesIds[7];
                break;
            
            case City.EType.Istanbul:
                tmpBossIndex = bossesIds[8];
                break;
            
            case City.EType.Cairo:
                tmpBossIndex = bossesIds[9];
                break;
            
            default:
                // Any other city uses its enum value, clamped into range, as the index into
                // bossesIds.
                int tmpClampedIndex = Mathf.Clamp((int)tmpCurCityType, 0, bossesIds.Count - 1);
                tmpBossIndex = bossesIds[tmpClampedIndex];
                break;
        }

        return tmpBossIndex;
    }    
    
    /// <summary>
    /// isSpawning is set first so SetBodyParts stops for the death animation. Gold is paid before
    /// MobDefeated or BossDefeated changes Type, so a mob kill that unlocks the boss still pays mob
    /// gold.
    /// </summary>
    private void Die()
    {		
        isSpawning = true;
		bool isCombatShown = (RootGame.Instance.State == global::EState.Game || RootGame.Instance.State == global::EState.ThophyNotification) && RootGame.Instance.CenterState == RootGame.ECenterState.Combat;
        // The second argument is true when the combat view is not on screen.
        RootGame.Instance.IncreaseGold(GoldDrop, !isCombatShown);

        RootGame.Instance.Notify(EMessage.EnemyDefeated, null);
        
        if (Type == EType.Normal) 		
            MobDefeated();        
        
        else if (Type == EType.Boss) 		
            BossDefeated();        
        
        animator.SetTrigger("Death");		
        // Spawn runs after the length of the current layer-1 animator state. During that delay the
        // attack handlers skip hits because Health is already zero.
        Invoke("Spawn", animator.GetCurrentAnimatorStateInfo(1).length);
    }

    /// <summary>
    /// Pays the hidden-package reward for the current stage: BaseGold times the package multiplier.
    /// </summary>
    private void ExecuteHiddenPackage()
    {
        double tmpHiddenPackageGold = HiddenPackageGold;
        Debug.Log("HiddenPackage value =" + tmpHiddenPackageGold);

        RootGame.Instance.IncreaseGold(tmpHiddenPackageGold, true);		
    }

    #endregion
}
