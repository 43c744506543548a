/*
 * Drives the player's hero: it turns taps into attacks, runs the timed auto-attack modes, and
 * keeps the animator, shadow, booster overlays and level-up price in step. Each frame, Update
 * advances the animation pose, then reads touches when the tutorial allows, then ticks the
 * auto-attack timers. Taps and both timer modes call Attack, which plays the weapon sound, rolls
 * the critical and Inner Rage bonuses, and sends a HeroAttack message with the rounded damage.
 * Level and selected weapon live in RootBase.GP.Combat, not in fields. HandleOnAction, subscribed
 * in Start, reacts to gold, bulk-buy, weapon and booster messages.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class Hero : Creature
{
    private EAttackType mAttackType;
    private EType mType;

    public Animator animator = null;
    private AudioSource audio = null;
    /// <summary>
    /// The cost to level up from level n is levelUpCosts[n-1] for levels 1 to 25. Above 25,
    /// GetCostFromLevel switches to 25 * 1.074^level, which gives about 160 at level 26, just above
    /// the table's 149.
    /// </summary>
    public float[] levelUpCosts = new float[] { 5f, 6f, 8f, 10f, 12f, 14f, 17f, 20f, 23f, 27f, 31f, 36f, 41f, 47f, 53f, 60f, 68f, 76f, 86f, 96f, 108f, 121f, 130f, 139f, 149f };

    private float ANIM_SPEED_NORMAL = 1f;
    private float ANIM_SPEED_FAST = 2f;

    private Shadow mShadow = null;

    /// <summary>
    /// Set by Attack when its own critical roll succeeds and cleared again before Attack returns.
    /// While it is set, the Damage getter skips its own critical roll.
    /// </summary>
    private bool isCriticalShot;

    /// <summary>
    /// Manual attacks only on taps. Auto attacks on a timer and keeps looping the attack animation.
    /// AutoManual repeats timed attacks while a finger stays down.
    /// </summary>
    public enum EAttackType
    {
        Manual,
        Auto,
        AutoManual
    }

    /// <summary>
    /// Each value is the City level at which that rank starts; Rank picks the highest one reached.
    /// </summary>
    public enum ERank
    {
        Baby = 1,
        Tenderfoot = 5,
        Neophyte = 20,
        Trainee = 30,
        Amateur = 40,
        Apprentice = 50,
        Adept = 60,
        Skilled = 70,
        Crack = 80,
        Ace = 90,
        Chief = 100,
        Commander = 125,
        Master = 150,
        Lord = 175,
        Ultimate = 200
    }

    /// <summary>
    /// Level count and gold cost of the next LevelUp, cached by CalculateLevelUpInBulkCountAndCost
    /// and recomputed only on gold or bulk-multiplier messages.
    /// </summary>
    int mLevelUpInBulkCount;
    double mLevelUpInBulkCost;

    public int LevelUpInBulkCount
    {
        get { return mLevelUpInBulkCount; }
    }

    public double LevelUpInBulkCost
    {
        get { return mLevelUpInBulkCost; }
    }

    /// <summary>
    /// The animator's State integer packs weapon and pose as weapon index * 2 + EState. With weapon
    /// 3 attacking, 3 * 2 + 1 = 7 is written, and the getter subtracts the same offset to get
    /// FirstAttack1 back. Even values put the shadow in Idle and odd values make it Move.
    /// </summary>
    public EState State
    {
        get { return (EState)(animator.GetInteger("State") - (int)SelectedWeaponType * 2); }
        set
        {
            animator.SetInteger("State", (int)value + (int)SelectedWeaponType * 2);
            if ((int)value % 2 == 0)
                mShadow.State = Shadow.EState.Idle;
            else
                mShadow.State = Shadow.EState.Move;
        }
    }

    public EAttackType AttackType
    {
        get { return mAttackType; }
        set { mAttackType = value; }
    }

    /// <summary>
    /// Stored as an index in RootBase.GP.Combat. It indexes RootGame.Instance.weaponsList and
    /// supplies the animator offset in State.
    /// </summary>
    public Weapon.EType SelectedWeaponType
    {
        get { return (Weapon.EType)RootBase.GP.Combat.HeroSelectedWeaponIndex; }
        set { RootBase.GP.Combat.HeroSelectedWeaponIndex = (int)value; }
    }

    public Weapon SelectedWeapon
    {
        get { return RootGame.Instance.weaponsList[(int)SelectedWeaponType]; }
    }

    /// <summary>
    /// Null when the selected weapon is the last one in the list.
    /// </summary>
    public Weapon NextWeapon
    {
        get
        {
            int index = (int)SelectedWeaponType + 1;
            return index < RootGame.Instance.weaponsList.Count ? RootGame.Instance.weaponsList[index] : null;
        }
    }

    public int Level
    {
        // Values below 1 are stored as 1. GetCostFromLevel needs a level of at least 1 because it
        // reads levelUpCosts[level - 1].
        set { RootBase.GP.Combat.HeroLevel = Math.Max(value, 1); }
        get { return RootBase.GP.Combat.HeroLevel; }
    }

    public ERank Rank
    {
        // Based on the City level, not the hero's level. Enum.GetValues returns the members sorted
        // by value, so the last threshold not above the level wins. City level 65 gives Adept
        // (60), and anything below 5, including 0, stays Baby.
        get
        {
            ERank rank = ERank.Baby;

            foreach (ERank r in Enum.GetValues(typeof(ERank)))
            {
                if (RootGame.Instance.City.Level >= (int)r)
                    rank = r;
            }

            return rank;
        }
    }

    private EType Type
    {
        get { return mType; }
        set { mType = value; }
    }

    private double BaseDamage
    {
        // Grows as Level * 1.05^Level; for example, level 10 gives 10 * 1.629 ≈ 16.3 before
        // multipliers.
        get { return Level * Math.Pow(1.05, Level); }
    }

    public double Damage
    {
        
        // Each read rolls its own critical chance, so two reads in a row can differ. Inner Rage
        // applies while its counter is above zero. This getter changes neither isCriticalShot nor
        // the statistics.
        get
        {
            double d = BaseDamage * RootGame.Instance.AllDamageMultiplier * RootGame.Instance.HeroTapDamageMultiplier;

            if (!isCriticalShot && UnityEngine.Random.value <= RootGame.Instance.HeroCriticalChance)
            {
                d *= RootGame.Instance.HeroCriticalDamageMultiplier;
            }

            if(InnerRageCounter > 0)
                d *= Constants.HeroInnerRageDamageMultiplier;

            return Math.Round(d);
        }
    }

    double mDamage2;

    /// <summary>
    /// Rounded damage of the most recent Attack, the same value sent with the HeroAttack message.
    /// </summary>
    public double Damage2
    {
        get { return mDamage2; }
        set { mDamage2 = value; }
    }

    /// <summary>
    /// Uses the same multipliers as Damage but without the critical and Inner Rage bonuses, so it
    /// gives the same result on every read.
    /// </summary>
    public double NonCriticalDamage
    {

        get
        {
            double d = BaseDamage * RootGame.Instance.AllDamageMultiplier * RootGame.Instance.HeroTapDamageMultiplier;

            return Math.Round(d);
        }
    }

    public double AutoAttackDPS
    {
        get
        {
            // Damage per second while the attack clip loops: one hit per clip, and a clip lasts
            // length / speed seconds. For 100 damage, a 0.5 s clip and speed 2, this gives 100 /
            // 0.5 * 2 = 400. Because Damage rolls criticals, the result varies between calls.
            return Damage / animator.GetCurrentAnimatorStateInfo(0).length * animator.speed;
        }
    }

    /// <summary>
    /// Only two poses exist, so names built with a weapon number above 1 fail to parse, and the
    /// catch blocks fall back to the 1 variant. The weapon still reaches the animator through the
    /// offset added in State.
    /// </summary>
    public enum EState
    { 
        FirstIdle1,
        FirstAttack1
    };

    public enum EType
    { 
        First,
        Second
    };

    /// <summary>
    /// Remaining Inner Rage shots. Attack decrements the counter before checking it, so after it is
    /// set to N the boost covers the next N - 1 attacks. Afterwards it keeps going negative, which
    /// the &gt; 0 checks treat as off.
    /// </summary>
    private int InnerRageCounter { get; set; } 

    public override void Awake()
    {
        base.Awake();

        animator = GetComponent<Animator>();
        audio = GetComponent<AudioSource>();
        mShadow = gameObject.FindInTree<Shadow>("Shadow");

        // Starts as one level priced at the current level, until the first gold or multiplier
        // message triggers a full recalculation.
        mLevelUpInBulkCount = 1;
        mLevelUpInBulkCost = GetCostFromLevel(Level);
    }

    Image imgSmokinBarrellEffect;
    Image imgFocusStrikeEffect;
    Image imgWetworkEffect;

    public override void Start()
    {
        base.Start();

        RootGame.Instance.OnAction += HandleOnAction;
        // Puts the animator in the idle pose of the current weapon: offset weapon * 2, plus
        // FirstIdle1, which is 0.
        animator.SetInteger("State", (int)SelectedWeaponType * 2);

        // The booster overlays start hidden; the booster messages in HandleOnAction show and hide
        // them.
        imgSmokinBarrellEffect = gameObject.FindInTree<Image>("IMG_SmokinBarrellEffect");
        imgSmokinBarrellEffect.enabled = false;
        imgFocusStrikeEffect = gameObject.FindInTree<Image>("IMG_FocusStrikeEffect");
        imgFocusStrikeEffect.enabled = false;
        imgWetworkEffect = gameObject.FindInTree<Image>("IMG_WetworkEffect");
        imgWetworkEffect.enabled = false;
    }

    public override void OnApplicationPause(bool paused)
    {
        base.OnApplicationPause(paused);

        // The shot sound stops both when the application pauses and when it resumes.
        audio.Stop();
    }

    bool positionChanged = false;

    public override void Update()
    {
        base.Update();

        // The animation step runs first, so a tap in the same frame sets the attack pose after any
        // end-of-clip switch back to idle.
        AnimationHandle();

        if (Tutorial.IsHeroAttackEnabled)
        {
            InputHandle();
        }

        HandleAutoAttack();
    }

    private void SetRandomHero()
    {
        Type = EType.Second;
    }

    private void AnimationHandle()
    {
        // A normalizedTime above 1 means the current clip has played through at least once; only
        // then does the pose change.
        if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
        {
            // In Manual mode, a finished attack returns to idle at normal speed. In Auto mode, a
            // finished idle goes straight into another attack. In AutoManual, the attack loops at
            // double speed while a finger is down in combat, and otherwise returns to idle.
            if (State.ToString().Contains("Attack") && AttackType == EAttackType.Manual)
            {
                animator.speed = ANIM_SPEED_NORMAL;
                IdleAnimHandle();
            }

            if (State.ToString().Contains("Idle") && AttackType == EAttackType.Auto)
            {
                animator.speed = ANIM_SPEED_NORMAL;
                AttackAnimHandle();
            }

            if (State.ToString().Contains("Attack") && AttackType == EAttackType.AutoManual)
            {
                animator.speed = ANIM_SPEED_FAST;

                if (RootGame.Instance.CenterState == RootGame.ECenterState.Combat)
                {
                    if (RootGame.Instance.State == global::EState.Game || RootGame.Instance.State == global::EState.ThophyNotification)
                    {
                        if (Input.touchCount > 0)
                            AttackAnimHandle();
                        else
                            IdleAnimHandle();
                    }
                }
            }
        }
    }

    private void IdleAnimHandle()
    {
        // Keeps the weapon suffix of the current name. 'FirstAttack1' has 12 characters, so only
        // its final '1' is kept and 'FirstIdle1' is parsed. Other lengths keep the last two
        // characters, and a name that fails to parse falls back to Type + 'Idle1'.
        string state = State.ToString();
        int startIndex = 0;

        if (state.Length == 12)
            startIndex = state.Length - 1;
        else
            startIndex = state.Length - 2;

        try
        {
            State = (EState)Enum.Parse(typeof(EState), Type + "Idle" + state.Substring(startIndex));
        }
        catch (Exception e)
        {
            State = (EState)Enum.Parse(typeof(EState), Type + "Idle" + (1));
        }
    }

    private void AttackAnimHandle()
    {
        State = (EState)Enum.Parse(typeof(EState), Type + "Attack" + (1));
    }

    bool IsTouchBlockedByUI()
    {
        // Any selected UI object counts as blocking, wherever the touch lands.
        return EventSystem.current.currentSelectedGameObject != null;
    }

    /// <summary>
    /// StartCoroutine runs this at once up to its yield, so the flag is already false for the rest
    /// of the current touch loop. As a result, at most one touch per frame attacks, and the flag
    /// turns true again next frame.
    /// </summary>
    IEnumerator DisableMultiTouchForOneFrame()
    {
        isMultiTouchEnabled = false;

        yield return null;

        isMultiTouchEnabled = true;
    }

    bool isMultiTouchEnabled = true;

    void InputHandle()
    {
        if (RootGame.Instance.State == global::EState.Game || RootGame.Instance.State == global::EState.ThophyNotification)
        {
            if (RootGame.Instance.CenterState == RootGame.ECenterState.Combat)
            {
                if (Input.touchCount > 0)
                {
                    for (int i = 0; i < Input.touchCount; i++)
                    {
                        Touch t = Input.GetTouch(i);

                        // Only new touches inside the playfield band count, and a touch blocked by
                        // UI is skipped without attacking.
                        if (isMultiTouchEnabled && t.phase == TouchPhase.Began && IsTouchPositionValid(t.position))
                        {
                            if (IsTouchBlockedByUI())
                            {
                                continue;
                            }
                            
                            // A tap restarts both auto timers from their full values.
                            AutoAttackTimer = Constants.HeroAutoAttackTimerValue;
                            AutoManualAttackTimer = Constants.HeroAutoManualAttackTimerValue;

                            Attack();

                            StartCoroutine(DisableMultiTouchForOneFrame());
                        }
                    }
                }
            }
        }
    }

    void HandleMouseInput()
    {
        if (Input.touchCount == 0)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(1))
            {
                if (IsTouchPositionValid(Input.mousePosition) && IsTouchBlockedByUI() == false)
                {
                    AutoAttackTimer = Constants.HeroAutoAttackTimerValue;
                    Attack();

                    if (RootGame.Instance.CenterState == RootGame.ECenterState.Combat)
                    {
                        SwipeDetector.TapsPerSecond++;
						SwipeDetector.Instance.TapTimes++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each timer counts down by deltaTime. The exact == tests against the constants hold because
    /// the timers are only reset by assigning those same constants.
    /// </summary>
    float AutoAttackTimer = Constants.HeroAutoAttackTimerValue;
    float AutoManualAttackTimer = Constants.HeroAutoManualAttackTimerValue;

    /// <summary>
    /// Auto fires on the frame its timer is reset to full, then counts it down, giving one attack
    /// every HeroAutoAttackTimerValue seconds. AutoManual does the same with its own timer, but
    /// only while a finger is down in combat; lifting the finger freezes that timer.
    /// </summary>
    void HandleAutoAttack()
    {
        if (AttackType == EAttackType.Auto)
        {
            if (AutoAttackTimer <= 0.0f)
            {
                AutoAttackTimer = Constants.HeroAutoAttackTimerValue;
            }

            if (AutoAttackTimer == Constants.HeroAutoAttackTimerValue)
            {
                Attack();
            }

            AutoAttackTimer -= Time.deltaTime;
        }
        else if (AttackType == EAttackType.AutoManual)
        {
            if (Input.touchCount > 0 && RootGame.Instance.CenterState == RootGame.ECenterState.Combat)
            {
                if (AutoManualAttackTimer <= 0.0f)
                {
                    AutoManualAttackTimer = Constants.HeroAutoManualAttackTimerValue;
                }

                if (AutoManualAttackTimer == Constants.HeroAutoManualAttackTimerValue)
                {
                    Attack();
                }

                AutoManualAttackTimer -= Time.deltaTime;
            }
        }
    }

    bool IsTouchPositionValid(Vector2 position)
    {
        // Unity's screen y grows upward, so this accepts the band between 15% and 80% of the
        // height. On a 1920-pixel-high screen, that is 288 < y < 1536.
        return position.y < Screen.height * 0.80f && position.y > Screen.height * 0.15f;
    }

    void Attack()
    {
        // Weapon index 0 gives 'FirstAttack1'. Higher indices build names that EState lacks and
        // take the catch branch to 'FirstAttack1'. In both cases the State setter adds the weapon
        // offset.
        int shift = 1;

        try
        {
            State = (EState)Enum.Parse(typeof(EState), Type + "Attack" + ((int)SelectedWeaponType + shift));
        }
        catch (Exception e)
        {
            State = (EState)Enum.Parse(typeof(EState), Type + "Attack" + (1));
        }

        // Decremented on every attack, before the rage check below, whether or not rage is active.
        InnerRageCounter--;

        if (RootGame.Instance.CenterState == RootGame.ECenterState.Combat)
        {
            if (RootGame.Instance.State == global::EState.Game || RootGame.Instance.State == global::EState.ThophyNotification)
            {
                // The weapon's clip plays only in combat while the game or trophy notification
                // state is active; the damage is sent in every case.
                audio.clip = AudioHandler.Instance.GetWeaponClip(SelectedWeaponType);
                audio.Play();
            }
        }

        // Rolls its own critical instead of reading Damage, so the flag sent with the message
        // matches the damage value.
        double dmg = BaseDamage * RootGame.Instance.AllDamageMultiplier * RootGame.Instance.HeroTapDamageMultiplier;
         

        if (UnityEngine.Random.value <= RootGame.Instance.HeroCriticalChance)
        {
            dmg *= RootGame.Instance.HeroCriticalDamageMultiplier;
            isCriticalShot = true;
        }

        if (InnerRageCounter > 0)
            dmg *= Constants.HeroInnerRageDamageMultiplier;

        mDamage2 = Math.Round(dmg);
        RootGame.Instance.Notify(EMessage.HeroAttack, mDamage2, isCriticalShot);

        // Cleared here so the next Damage read rolls again, and each critical attack adds one to
        // the statistics.
        if (isCriticalShot)
        {
            isCriticalShot = false;
			Statistics.TotalCriticalShots++;
        }
    }

    private void HandleOnAction(object sender, GameActionArgs e)
    {
        // Gold and bulk-multiplier changes refresh the cached level-up count and cost.
        if (e.Message == EMessage.CurrencyGoldChanged || e.Message == EMessage.BuyInBulkMultiplierChanged)
        {
            CalculateLevelUpInBulkCountAndCost();
        }
        else if (e.Message == EMessage.WeaponChanged)
        {
            // Switching weapons puts the hero into that weapon's idle pose. As in Attack, indices
            // above 0 fall back to 'FirstIdle1', and the State setter adds the new weapon's
            // offset.
            int shift = 1;

            try
            {
                State = (EState)Enum.Parse(typeof(EState), Type + "Idle" + ((int)SelectedWeaponType + shift));
            }
            catch (Exception ex)
            {
                State = (EState)Enum.Parse(typeof(EState), Type + "Idle" + (1));
            }
        }
        else if (e.Message == EMessage.BoosterDeadshotDeactivated)
        {
            State = (EState)Enum.Parse(typeof(EState), Type + "Attack" + (1));
        }
        else if (e.Message == EMessage.BoosterSmokinBarrellActivated)
        {
            SetSmokinBarrellBoosterEffect(true);
        }
        else if (e.Message == EMessage.BoosterSmokinBarrellDeactivated)
        {
            SetSmokinBarrellBoosterEffect(false);
        }
        else if (e.Message == EMessage.BoosterFocusStrikeActivated)
        {
            SetFocusStrikeBoosterEffect(true);
        }
        else if (e.Message == EMessage.BoosterFocusStrikeDeactivated)
        {
            SetFocusStrikeBoosterEffect(false);
        }
        else if (e.Message == EMessage.BoosterWetworkActivated)
        {
            SetWetworkBoosterEffect(true);
        }
        else if (e.Message == EMessage.BoosterWetworkDeactivated)
        {
            SetWetworkBoosterEffect(false);
        }
        else if (e.Message == EMessage.DepotHeroGoingNutsPurchased)
        {
            ExecuteGoingNuts();
        }
        else if (e.Message == EMessage.DepotHeroInnerRagePurchased)
        {
            ExecuteInnerRage();
        }
        else if (e.Message == EMessage.ScreenRatioScaleCorrections)
        {
            // Multiplies the current scale, so repeated messages compound: two messages with 0.9
            // take a scale of 1 down to 0.81.
            gameObject.transform.localScale = new Vector2(gameObject.transform.localScale.x * (float)e.Data, gameObject.transform.localScale.y * (float)e.Data);
        }
    }

    /// <summary>
    /// Uses AutoManual for HeroGoingNutsTimeValue seconds, then switches to Manual whatever mode
    /// was active before, and then sends the done message.
    /// </summary>
    private IEnumerator GoingNuts()
    {
        AttackType = EAttackType.AutoManual;

        yield return new WaitForSeconds(Constants.HeroGoingNutsTimeValue);

        AttackType = EAttackType.Manual;
        RootGame.Instance.Notify(EMessage.DepotHeroGoingNutsWorkDone, null, null);
    }

    private void ExecuteGoingNuts()
    {
        StartCoroutine(GoingNuts());
    }

    private void ExecuteInnerRage()
    {
        InnerRageCounter = Constants.HeroInnerRageShotsNumber;
    }

    /// <summary>
    /// Returns to manual attacks in the current weapon's idle pose with no booster overlays; the
    /// Smokin Barrell call also sets Manual again.
    /// </summary>
    public void Reset()
    {
        AttackType = EAttackType.Manual;
        State = EState.FirstIdle1;
        SetSmokinBarrellBoosterEffect(false);
        SetFocusStrikeBoosterEffect(false);
        SetWetworkBoosterEffect(false);
    }

    public void LevelUp()
    {
        // Applies the cached bulk values as they are, so those values must be current;
        // HandleOnAction refreshes them on gold and multiplier changes.
        Level += LevelUpInBulkCount;
        RootGame.Instance.Gold -= LevelUpInBulkCost;
        RootGame.Instance.Notify(EMessage.HeroLeveledUp, null, null);
    }

    private double GetCostFromLevel(int level)
    {
        if (level > 25)
            return 25d * Math.Pow(1.074, level); 

        return levelUpCosts[level-1];
    }

    /// <summary>
    /// Sums the cost of each step from fromLevel up to toLevel - 1. From 1 to 4 that is 5 + 6 + 8 =
    /// 19, and equal levels give 0.
    /// </summary>
    private double GetTotalCostFromTo(int fromLevel, int toLevel)
    {
        double cost = 0;

        for (int i = fromLevel; i < toLevel; i++)
        {
            cost += GetCostFromLevel(i);
        }

        return cost;
    }

    private void CalculateLevelUpInBulkCountAndCost()
    {
        // Max buys as many levels as the gold allows. Any other state uses its integer value as
        // the level count; for example, 3 levels from level 1 cost 19.
        if (RootGame.Instance.buyInBulk.State == BuyInBulk.EBuyState.Max)
        {
            CalculateMaxLevelUpInBulkCountAndCost(out mLevelUpInBulkCount, out mLevelUpInBulkCost);
        }
        else
        {
            mLevelUpInBulkCount = (int)RootGame.Instance.buyInBulk.State;
            mLevelUpInBulkCost = GetTotalCostFromTo(Level, Level + mLevelUpInBulkCount);
        }

        RootGame.Instance.Notify(this, EMessage.HeroLevelUpCostRecalculated, null, null);
    }

    private void CalculateMaxLevelUpInBulkCountAndCost(out int count, out double cost)
    {
        count = 0;
        cost = 0;

        int i = Level;

        // Adds level costs until the total exceeds the gold. With 20 gold at level 1, the totals
        // 5, 11 and 19 fit but 29 does not, giving count 3 and cost 19. With 3 gold nothing fits,
        // so count is forced to 1 with cost 5, which is above the gold.
        while (true)
        {
            var levelCost = GetCostFromLevel(i++);
            cost += levelCost;

            if (cost <= RootGame.Instance.Gold)
                count++;
            else
            {
                if (count == 0)
                    count = 1;
                else
                    cost -= levelCost;

                break;
            }
        }
    }

    private void SetSmokinBarrellBoosterEffect(bool enabled)
    {
        imgSmokinBarrellEffect.enabled = enabled;
        // Goes through RootGame.Instance.Hero, and switching the booster off sets Manual whatever
        // mode was active.
        RootGame.Instance.Hero.AttackType = enabled ? EAttackType.Auto : EAttackType.Manual;
    }

    private void SetFocusStrikeBoosterEffect(bool enabled)
    {
        imgFocusStrikeEffect.enabled = enabled;
    }

    private void SetWetworkBoosterEffect(bool enabled)
    {
        imgWetworkEffect.enabled = enabled;
    }
}
