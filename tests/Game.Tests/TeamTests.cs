/*
 * Exercises combat progression through clicks on named buttons: hero levels, weapons bought with
 * gold or platinum bars, partners hired and levelled with their skill unlocks, and the five
 * boosters from purchase through effect and cooldown. Tests start with StartInCombat, often with
 * an amount of gold, then read label text, component state and RootGame fields. The Boosters array
 * sets the order in which they are bought and activated, Deadshot first, and the negative tests
 * check that too little currency changes nothing.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

// Issue 6: the hero and his weapons, partners and their skills, boosters (jobs J14-J17).
public class TeamTests
{
    /// <summary>
    /// Deadshot comes first because the booster test activates it alone and the rest through
    /// Boosters[1..].
    /// </summary>
    static readonly string[] Boosters = { "Deadshot", "SmokinBarrell", "FocusStrike", "QuickFire", "Wetwork" };

    /// <summary>
    /// Reads only the Image component's enabled flag, not whether its GameObject is active.
    /// </summary>
    static bool Lit(string path) => Driver.Find(path).GetComponent<Image>().enabled;
    /// <summary>
    /// Matches the enum name as text; List.Find yields null when no booster has that type.
    /// </summary>
    static Booster Booster(string type) => RootGame.Instance.boostersList.Find(b => b.Type.ToString() == type);

    [Fact]
    public void TheHeroLevelsUpAndWeaponsAreBoughtSelectedAndViewed()
    {
        StartInCombat(100000);
        Assert.True(Driver.Click("BTN_Weapons"));
        Assert.Equal("Lv.1", Driver.Text("EL_PeaShooter/TXT_HeroLevel"));
        var damage = Driver.Text("EL_PeaShooter/TXT_HeroDamage");
        // The level-up cost is parsed from its label before the click so the drop in gold can be
        // checked.
        var cost = double.Parse(Driver.Text("EL_PeaShooter/TXT_LevelUpCost"));

        Assert.True(Driver.Click("EL_PeaShooter/BTN_LevelUp"));
        Assert.Equal("Lv.2", Driver.Text("EL_PeaShooter/TXT_HeroLevel"));
        Assert.NotEqual(damage, Driver.Text("EL_PeaShooter/TXT_HeroDamage"));
        Assert.Equal(100000 - cost, RootGame.Instance.Gold);
        Assert.Equal(2, RootBase.GP.Combat.HeroLevel);

        // The second weapon costs gold. Buying it shows its level and its icon in the info panel,
        // and makes the first weapon selectable.
        var price = RootGame.Instance.weaponsList[1].BuyCost;
        Assert.True(Driver.Click("EL_LittleFriend/BTN_Buy"));
        Assert.Equal(100000 - cost - price, RootGame.Instance.Gold);
        Assert.True(Shown("EL_LittleFriend/TXT_HeroLevel"));
        Assert.True(Shown("EL_PeaShooter/BTN_Select"));
        Assert.Equal("LittleFriend", Driver.Find("UI_Info/IMG_Icon").GetComponent<Image>().sprite.name);

        // Platinum is set to exactly this weapon's cost, so the purchase must spend all the
        // platinum and leave gold untouched.
        RootGame.Instance.PlatinumBars = double.Parse(Driver.Text("EL_ThunderStick/TXT_BuyCost"));
        Assert.True(Driver.Click("EL_ThunderStick/BTN_Buy"));
        Assert.Equal(0, RootGame.Instance.PlatinumBars);
        Assert.Equal(100000 - cost - price, RootGame.Instance.Gold);
        Assert.Equal(new[] { 0, 1, 30 }, RootBase.GP.Combat.OwnedWeaponIndexes);

        // Selecting the first weapon restores its level-up button and offers Select on the
        // platinum weapon.
        Assert.True(Driver.Click("EL_PeaShooter/BTN_Select"));
        Assert.Equal(0, RootBase.GP.Combat.HeroSelectedWeaponIndex);
        Assert.True(Shown("EL_PeaShooter/BTN_LevelUp"));
        Assert.True(Shown("EL_ThunderStick/BTN_Select"));

        // The detail view steps from the first weapon to the second. Two steps back from there
        // pass the first weapon and land on the Flamethrower row.
        Assert.True(Driver.Click("EL_PeaShooter/BTN_DetailedView"));
        Assert.True(Shown("WeaponDetailedView"));
        Assert.Equal(Driver.Text("EL_PeaShooter/TXT_Name"), Driver.Text("TXT_WeaponName"));
        Assert.True(Driver.Click("BTN_NextWeapon"));
        Assert.Equal(Driver.Text("EL_LittleFriend/TXT_Name"), Driver.Text("TXT_WeaponName"));
        Driver.Click("BTN_PrevWeapon");
        Assert.True(Driver.Click("BTN_PrevWeapon"));
        Assert.Equal(Driver.Text("EL_Flamethrower/TXT_Name"), Driver.Text("TXT_WeaponName"));
        Assert.True(Driver.Click("BTN_WeaponDetailedViewExit"));
        Assert.False(Shown("WeaponDetailedView"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TooLittleCurrencyNeitherLevelsTheHeroNorBuysAWeapon()
    {
        StartInCombat();
        Driver.Click("BTN_Weapons");
        // Platinum one short of the cost and the starting gold must both be refused.
        RootGame.Instance.PlatinumBars = double.Parse(Driver.Text("EL_ThunderStick/TXT_BuyCost")) - 1;
        Driver.Click("EL_PeaShooter/BTN_LevelUp");
        Driver.Click("EL_LittleFriend/BTN_Buy");
        Driver.Click("EL_ThunderStick/BTN_Buy");

        Assert.Equal("Lv.1", Driver.Text("EL_PeaShooter/TXT_HeroLevel"));
        Assert.True(Shown("EL_LittleFriend/BTN_Buy"));
        Assert.True(Shown("EL_ThunderStick/BTN_Buy"));
        Assert.Equal(new[] { 0 }, RootBase.GP.Combat.OwnedWeaponIndexes);
        // The level-up cost is greyed while gold falls short, white once it is there.
        Assert.Equal(GameElement.HexToColor32("323232"), Driver.Find("EL_PeaShooter/TXT_LevelUpCost").GetComponent<Text>().color);
        // Gold equal to the cost counts as enough.
        RootGame.Instance.Gold = double.Parse(Driver.Text("EL_PeaShooter/TXT_LevelUpCost"));
        Assert.Equal(GameElement.HexToColor32("ffffff"), Driver.Find("EL_PeaShooter/TXT_LevelUpCost").GetComponent<Text>().color);
    }

    [Fact]
    public void AHiredPartnerJoinsTheFightAndLevelsUp()
    {
        StartInCombat(1000);
        Assert.True(Driver.Click("BTN_Partners"));
        Assert.Equal("HIRE", Driver.Text("TXT_VadraHire"));
        // The hire price is read from its label. After hiring, the button reads upgrade and the
        // partner appears in the fight.
        var price = double.Parse(Driver.Text("TXT_VadraGiNeedToHire"));

        Assert.True(Driver.Click("BTN_VadraHire"));
        Assert.Equal(1000 - price, RootGame.Instance.Gold);
        Assert.Equal("LV. 1", Driver.Text("TXT_VadraLevel"));
        Assert.Equal("UPGRADE", Driver.Text("TXT_VadraHire"));
        Assert.True(Shown("PartnerHeroes/Vadra"));

        // Its attack clip's event hits the enemy once a second; the DPS label counts it.
        var vadra = RootGame.Instance.partnersList[0];
        // Health is the first space-separated token of its label.
        var health = double.Parse(Driver.Text("TXT_Health").Split(' ')[0]);
        Driver.Run(2);
        Assert.Equal(health - 2 * vadra.Damage, double.Parse(Driver.Text("TXT_Health").Split(' ')[0]));
        Assert.Equal(vadra.DPS, double.Parse(Driver.Text("TXT_DpsValue")));

        var gold = RootBase.GP.Currency.Gold;
        // An upgrade costs the partner's current Price, checked to six decimals.
        price = vadra.Price;
        Assert.True(Driver.Click("BTN_VadraHire"));
        Assert.Equal("LV. 2", Driver.Text("TXT_VadraLevel"));
        Assert.Equal(gold - price, RootBase.GP.Currency.Gold, 6);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void APartnerSkillUnlocksAtItsLevelAndShowsInTheSkillsTable()
    {
        StartInCombat(1e6);
        Driver.Click("BTN_Partners");
        var skill = RootGame.Instance.partnerSkills.dataArray[0];
        // Levels are bought until the label reaches the first skill's level. The next click buys
        // the skill itself and leaves the level unchanged.
        while (Driver.Text("TXT_VadraLevel") != "LV. " + skill.LEVEL)
            Driver.Click("BTN_VadraHire");
        Assert.Equal("UPGRADE: NEW SKILL", Driver.Text("TXT_VadraUpgrade"));
        var vadra = RootGame.Instance.partnersList[0];
        // Reads the x10 price: one press to x10, then three more presses wrap back to x1.
        double BulkPrice() { Press("BTN_BuyInBulk"); var price = vadra.Price; Press("BTN_BuyInBulk", "BTN_BuyInBulk", "BTN_BuyInBulk"); return price; }
        // These values are captured while the skill is pending: the DPS, the single price (which
        // is the skill's price) and the x10 price.
        double dps = vadra.DPS, skillPrice = vadra.Price, pending = BulkPrice();

        Assert.True(Driver.Click("BTN_VadraHire"));
        Assert.Equal("LV. " + skill.LEVEL, Driver.Text("TXT_VadraLevel"));
        // Taking the skill raises DPS by NUMBER percent, for example 1.5 times for NUMBER 50,
        // compared to zero decimals.
        Assert.Equal(dps * (1 + skill.NUMBER / 100.0), RootGame.Instance.partnersList[0].DPS, 0);
        double taken = BulkPrice();

        Assert.True(Driver.Click("BTN_VadraSkills"));
        // One frame lets the table fill. The Lvl10 row gets the achieved colour and the Lvl25 row
        // the unachieved one.
        Driver.Run(Driver.Frame);
        var table = RootGame.Instance.partnerSkillsTable;
        Assert.True(Shown("PartnerSkillsTable"));
        Assert.Equal(skill.LEVEL.ToString(), Driver.Text("PartnerSkillsTable/TXT_Level"));
        Assert.Equal("Lvl." + skill.LEVEL, Driver.Text("UI_Lvl10/TXT_LevelNeed"));
        Assert.Equal(skill.DESCRIPTION + " " + skill.NUMBER + "%", Driver.Text("UI_Lvl10/TXT_Description"));
        Assert.Equal(table.skillAchievedClr, Driver.Find("UI_Lvl10/TXT_LevelNeed").GetComponent<Text>().color);
        Assert.Equal(table.skillUnachievedClr, Driver.Find("UI_Lvl25/TXT_LevelNeed").GetComponent<Text>().color);
        Assert.True(Driver.Click("PartnerSkillsTable/BTN_Exit"));
        Assert.False(Shown("PartnerSkillsTable"));

        // x10 from the skill level, pending or taken, costs what the same ten purchases cost one by one.
        var singles = new double[10];
        // Each level's price is recorded before it is bought. The pending x10 adds the skill price
        // to the first nine, so the skill itself is one of the ten.
        for (int i = 0; i < 10; i++)
        {
            singles[i] = vadra.Price;
            Press("BTN_VadraHire");
        }
        Assert.Equal(skillPrice + singles[..9].Sum(), pending, 6);
        Assert.Equal(singles.Sum(), taken, 6);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TooLittleGoldHiresNoPartnerAndEachSkillsTableListsThatPartnersOwnSkills()
    {
        StartInCombat();
        Driver.Click("BTN_Partners");
        // One gold short of the hire price leaves the partner at level 0, out of the fight and
        // with zero DPS.
        RootGame.Instance.Gold = double.Parse(Driver.Text("TXT_VadraGiNeedToHire")) - 1;
        Driver.Click("BTN_VadraHire");
        Assert.Equal("LV. 0", Driver.Text("TXT_VadraLevel"));
        Assert.False(Shown("PartnerHeroes/Vadra"));
        Assert.Equal(" 0", Driver.Text("TXT_DpsValue"));

        foreach (var name in new[] { "Orewall", "Vadra" })
        {
            // Each partner's rows are filtered from the shared data by NAME. The Lvl50 row must
            // show that partner's third row, after the other partner's table was shown first.
            var rows = System.Array.FindAll(RootGame.Instance.partnerSkills.dataArray, row => row.NAME == name);
            Assert.True(Driver.Click("BTN_" + name + "Skills"));
            Driver.Run(Driver.Frame);
            Assert.Equal(rows[2].DESCRIPTION + " " + rows[2].NUMBER + "%", Driver.Text("UI_Lvl50/TXT_Description"));
            Assert.True(Driver.Click("PartnerSkillsTable/BTN_Exit"));
        }
    }

    [Fact]
    public void BoostersAreBoughtThenWorkForTheirTimeThenCoolDown()
    {
        StartInCombat(1e15);
        Driver.Click("BTN_Partners");
        // The first partner is hired so that QuickFire has a partner to mark.
        Driver.Click("BTN_VadraHire");
        Driver.Click("BTN_TextTitle_PartnersExit");
        Assert.True(Driver.Click("BTN_Boosters"));
        // Each booster is bought once, from level 1 to 2, at its listed Price.
        foreach (var type in Boosters)
        {
            var gold = RootGame.Instance.Gold;
            var price = Booster(type).Price;
            Assert.True(Driver.Click("BTN_Booster" + type + "Buy"));
            Assert.Equal("LEVEL 2", Driver.Text("TXT_Booster" + type + "Level"));
            Assert.Equal(gold - price, RootGame.Instance.Gold);
        }
        Driver.Click("BTN_BoostersExit");
        // One second lets DPS settle before the baseline figures are taken.
        Driver.Run(1);
        var dps = double.Parse(Driver.Text("TXT_DpsValue"));
        var crit = RootGame.Instance.HeroCriticalChance;
        var tap = RootGame.Instance.HeroTapDamageMultiplier;

        // Deadshot shows its crosshair, clears within two seconds and kills one mob.
        Assert.True(Driver.Click("BTN_Deadshot"));
        Assert.True(Shown("DeadshotCrosshair"));
        Driver.Run(2);
        Assert.False(Shown("DeadshotCrosshair"));
        Assert.Equal(1, RootBase.GP.Statistics.LifetimeMobsKilled);

        // Activating the other four lights their effects and switches the hero to auto attack. It
        // also raises critical chance and tap damage and sets the static partner multiplier to 2.
        foreach (var type in Boosters[1..])
            Assert.True(Driver.Click("BTN_" + type));
        Assert.True(Lit("IMG_SmokinBarrellEffect") && Lit("IMG_FocusStrikeEffect") && Lit("IMG_WetworkEffect") && Lit("Vadra/IMG_QuickFireEffect"));
        Assert.Equal(Hero.EAttackType.Auto, RootGame.Instance.Hero.AttackType);
        Assert.True(RootGame.Instance.HeroCriticalChance > crit);
        Assert.True(RootGame.Instance.HeroTapDamageMultiplier > tap);
        Assert.Equal(2f, global::Booster.partnersQuickFireDamageMultiplier);
        // The DPS label reads the auto attack's damage; a shot counted critical still hits harder than a plain one.
        var hero = RootGame.Instance.Hero;
        // Seeding Unity's Random fixes the crit rolls across the 400 frames. A frame whose crit
        // counter did not rise passes either way.
        Random.InitState(1);
        for (int i = 0; i < 400; i++)
        {
            int crits = Statistics.TotalCriticalShots;
            Driver.Run(Driver.Frame);
            Assert.True(Statistics.TotalCriticalShots == crits || hero.Damage2 > hero.NonCriticalDamage);
        }
        Assert.True(double.Parse(Driver.Text("TXT_DpsValue")) > dps);

        // Twenty-one more seconds end all four effects, restore manual attack and the saved
        // figures, and leave every icon unfilled.
        Driver.Run(21);
        Assert.False(Lit("IMG_SmokinBarrellEffect") || Lit("IMG_FocusStrikeEffect") || Lit("IMG_WetworkEffect") || Lit("Vadra/IMG_QuickFireEffect"));
        Assert.Equal(Hero.EAttackType.Manual, RootGame.Instance.Hero.AttackType);
        Assert.Equal(crit, RootGame.Instance.HeroCriticalChance);
        Assert.Equal(tap, RootGame.Instance.HeroTapDamageMultiplier);
        foreach (var type in Boosters)
            Assert.False(Lit("IMG_" + type + "IconFilled"));

        // After 600 more seconds Deadshot's icon is filled again but Wetwork's is not, so their
        // cooldowns differ in length.
        Driver.Run(600);
        Assert.True(Lit("IMG_DeadshotIconFilled"));
        Assert.False(Lit("IMG_WetworkIconFilled"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ABoosterNotOwnedInUseOrCoolingDownCannotBeActivatedAndTooLittleGoldBuysNone()
    {
        StartInCombat();
        Driver.Click("BTN_Boosters");
        // One gold short leaves Deadshot at level 1, and clicking it leaves the booster Disabled.
        RootGame.Instance.Gold = Booster("Deadshot").Price - 1;
        Driver.Click("BTN_BoosterDeadshotBuy");
        Assert.Equal("LEVEL 1", Driver.Text("TXT_BoosterDeadshotLevel"));
        Driver.Click("BTN_BoostersExit");
        Driver.Click("BTN_Deadshot");
        Assert.Equal(global::Booster.EState.Disabled, Booster("Deadshot").State);

        RootGame.Instance.Gold = 1e15;
        Driver.Click("BTN_Boosters");
        // FocusStrike is bought and activated; buying again while it runs still raises its level.
        Driver.Click("BTN_BoosterFocusStrikeBuy");
        Driver.Click("BTN_BoostersExit");
        Driver.Click("BTN_FocusStrike");
        Driver.Click("BTN_Boosters");
        Driver.Click("BTN_BoosterFocusStrikeBuy");
        Assert.Equal("LEVEL 2", Driver.Text("TXT_BoosterFocusStrikeLevel"));
        Driver.Click("BTN_BoostersExit");
        // After twenty seconds and another click, eleven more seconds find FocusStrike cooling
        // down with its effect off. A click during the cooldown neither lights the effect nor
        // changes the state.
        Driver.Run(20);
        Driver.Click("BTN_FocusStrike");
        Driver.Run(11);
        Assert.Equal(global::Booster.EState.Cooldown, Booster("FocusStrike").State);
        Assert.False(Lit("IMG_FocusStrikeEffect"));
        Driver.Click("BTN_FocusStrike");
        Assert.False(Lit("IMG_FocusStrikeEffect"));
        Assert.Equal(global::Booster.EState.Cooldown, Booster("FocusStrike").State);
    }
}
