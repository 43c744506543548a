/*
 * Describes one purchasable weapon: its category, price currency, cost, flavour text and six stat
 * bonuses, all set by the constructor from the weapon's EType. The enum's declaration order
 * carries meaning. Contiguous ranges define pistols, rifles, automatic rifles and special guns,
 * and those ranges drive the price currency, the per-category bonus caps and the icon lookup.
 * Special guns share one platinum-bar price from Constants, while the others cost a figure scaled
 * by GetAmountFromPrefix.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Weapon : GameElement
{
	/// <summary>
	/// Currency a weapon is bought with; PriceType picks it from the type.
	/// </summary>
	public enum EPriceType
	{
		Gold,
		PlatinumBars
	}

	/// <summary>
	/// Order matters: values 0–9 are pistols, 10–19 rifles, 20–29 automatic rifles and 30–36
	/// special guns. The same integer also indexes WeaponInfo's icon array, so inserting or moving
	/// a member shifts all of these.
	/// </summary>
	public enum EType
	{
		/// <summary>
		/// Value 0; the constructor gives it no cost and no bonuses.
		/// </summary>
		PeaShooter,
		LittleFriend,
		GoBang,
		DocHoliday,
		BlackLabel,
		GoldLabel,
		BlueLabel,
		SmokeWagon,
		MasterK,
		/// <summary>
		/// Last pistol; IsPistol covers every type up to and including this one.
		/// </summary>
		TheDirty,
		/// <summary>
		/// First rifle.
		/// </summary>
		RedRyder,
		Ranger,
		Rosco,
		LongPump,
		ThePCR,
		Baller,
		Vasya,
		Hammer,
		Mankiller,
		/// <summary>
		/// Last rifle.
		/// </summary>
		BlackMamba,
		/// <summary>
		/// First automatic rifle.
		/// </summary>
		Rule303,
		GangstaGutr,
		ThePig,
		BulletDispenser,
		Toaster,
		Reaper,
		LeadSpitter,
		WidowMaker,
		MaDeuce,
		/// <summary>
		/// Last automatic rifle.
		/// </summary>
		Choppa,
		/// <summary>
		/// First special gun; this member and every later one are priced in platinum bars.
		/// </summary>
		ThunderStick,
		SenorGage,
		PestControl,
		Liberator,
		Zook,
		StalinsOrgan,
		Flamethrower
	}

	/// <summary>
	/// Set only by the constructor; every derived property reads from it.
	/// </summary>
	private Weapon.EType mType;

	/// <summary>
	/// Stays 0 for PeaShooter, because its branch sets no cost.
	/// </summary>
	private double buyCost;

	/// <summary>
	/// Left out of serialization; only the constructor fills it.
	/// </summary>
	[NonSerialized]
	private string description;

	/// <summary>
	/// This and the five bonuses below default to 0, and each constructor branch sets only the ones
	/// it uses; pistols, for example, set only all-damage and gold profit.
	/// </summary>
	public float allDamageMultiplier;

	public float heroTapDamageMultiplier;

	public float partnersDamageMultiplier;

	public float heroCriticalChance;

	public float heroCriticalDamageMultiplier;

	public float enemyGoldProfitMultiplier;

	public Weapon.EType Type
	{
		get
		{
			return this.mType;
		}
	}

	public Weapon.EPriceType PriceType
	{
		get
		{
			// ThunderStick and later give PlatinumBars, for example Zook; anything earlier, for
			// example Choppa, gives Gold.
			return (this.mType >= Weapon.EType.ThunderStick) ? Weapon.EPriceType.PlatinumBars : Weapon.EPriceType.Gold;
		}
	}

	public string Name
	{
		get
		{
			// The display name is derived from the enum member's text, not from a stored field.
			return this.GetElementNameFromEnum(this.mType.ToString(), true);
		}
	}

	public double BuyCost
	{
		get
		{
			return this.buyCost;
		}
		set
		{
			this.buyCost = value;
		}
	}

	public string Description
	{
		get
		{
			return this.description;
		}
	}

	public Sprite Sprite
	{
		get
		{
			// Indexed by the enum's integer; Rosco (12) reads iconSprites[12], so the array must
			// list icons in enum order.
			return WeaponInfo.Instance.iconSprites[(int)this.mType];
		}
	}

	public bool IsPistol
	{
		get
		{
			// True for values 0 to 9, PeaShooter through TheDirty.
			return this.mType <= Weapon.EType.TheDirty;
		}
	}

	public bool IsRifle
	{
		get
		{
			// True for values 10 to 19.
			return this.mType >= Weapon.EType.RedRyder && this.mType <= Weapon.EType.BlackMamba;
		}
	}

	public bool IsAutomaticRifle
	{
		get
		{
			// True for values 20 to 29.
			return this.mType >= Weapon.EType.Rule303 && this.mType <= Weapon.EType.Choppa;
		}
	}

	public bool IsSpecialGun
	{
		get
		{
			// True for 30 and above. This is the same test PriceType uses, so special guns and
			// platinum pricing always coincide.
			return this.mType >= Weapon.EType.ThunderStick;
		}
	}

	public float MaxAllDamageMultiplier
	{
		get
		{
			// Caps per category: pistol 1.5, rifle 12.5, everything else 30. Each equals the
			// largest value the constructor assigns in that category, for example TheDirty's 1.5
			// and BlackMamba's 12.5.
			return (!this.IsPistol) ? ((!this.IsRifle) ? 30f : 12.5f) : 1.5f;
		}
	}

	public float MaxHeroTapDamageMultiplier
	{
		get
		{
			// Pistol 0, rifle 0.1, automatic 0.3, special 0.5; ThunderStick is the special gun
			// that reaches 0.5.
			return (!this.IsPistol) ? ((!this.IsRifle) ? ((!this.IsAutomaticRifle) ? 0.5f : 0.3f) : 0.1f) : 0f;
		}
	}

	public float MaxPartnersDamageMultiplier
	{
		get
		{
			// 0 for pistols and rifles, 0.25 for automatics and 0.5 for special guns, reached by
			// Choppa and Flamethrower.
			return (!this.IsPistol && !this.IsRifle) ? ((!this.IsAutomaticRifle) ? 0.5f : 0.25f) : 0f;
		}
	}

	public float MaxHeroCriticalChance
	{
		get
		{
			// Same tiers as the partners cap; Choppa at 0.25 and Zook at 0.5 reach them.
			return (!this.IsPistol && !this.IsRifle) ? ((!this.IsAutomaticRifle) ? 0.5f : 0.25f) : 0f;
		}
	}

	public float MaxHeroCriticalDamageMultiplier
	{
		get
		{
			// Pistol 0, rifle 0.74 (BlackMamba), automatic 1.75 (Choppa), special 2.5 (Zook).
			return (!this.IsPistol) ? ((!this.IsRifle) ? ((!this.IsAutomaticRifle) ? 2.5f : 1.75f) : 0.74f) : 0f;
		}
	}

	public float MaxEnemyGoldProfitMultiplier
	{
		get
		{
			// Pistol 1 (TheDirty), rifle 2.5 (BlackMamba), automatic 6.5 (Choppa), special 7.5
			// (PestControl).
			return (!this.IsPistol) ? ((!this.IsRifle) ? ((!this.IsAutomaticRifle) ? 7.5f : 6.5f) : 2.5f) : 1f;
		}
	}

	/// <summary>
	/// Fills every stat from the type in one if-else chain; any field a branch doesn't mention
	/// stays 0.
	/// </summary>
	public Weapon(Weapon.EType type)
	{
		this.mType = type;
		if (this.mType == Weapon.EType.PeaShooter)
		{
			// PeaShooter gets a description only, so its cost and every bonus remain 0.
			this.description = "Hey it’s better than a slingshot, OK maybe not.";
		}
		else if (this.mType == Weapon.EType.LittleFriend)
		{
			this.description = "Packs a punch...wait, who we kidding, this is weak.";
			// Non-special costs are a figure multiplied by the amount GetAmountFromPrefix returns
			// for a suffix. Down the list, each weapon either raises the figure or moves on to the
			// next suffix.
			this.buyCost = 7.38 * this.GetAmountFromPrefix("k");
			this.allDamageMultiplier = 0.1f;
		}
		else if (this.mType == Weapon.EType.GoBang)
		{
			this.description = "Makes a bang when the trigger is pulled.";
			this.buyCost = 38.3 * this.GetAmountFromPrefix("k");
			this.allDamageMultiplier = 0.15f;
		}
		else if (this.mType == Weapon.EType.DocHoliday)
		{
			this.description = "The real Doc Holiday would be so impressed, not.";
			this.buyCost = 119.1 * this.GetAmountFromPrefix("k");
			this.allDamageMultiplier = 0.25f;
		}
		else if (this.mType == Weapon.EType.BlackLabel)
		{
			this.description = "About as strong as the drink.";
			this.buyCost = 320.57 * this.GetAmountFromPrefix("k");
			this.allDamageMultiplier = 0.5f;
		}
		else if (this.mType == Weapon.EType.GoldLabel)
		{
			this.description = "Smoother and stronger than Black.";
			// GoldLabel is the first pistol with a nonzero enemyGoldProfitMultiplier.
			this.buyCost = 2.4 * this.GetAmountFromPrefix("m");
			this.allDamageMultiplier = 0.75f;
			this.enemyGoldProfitMultiplier = 0.05f;
		}
		else if (this.mType == Weapon.EType.BlueLabel)
		{
			this.description = "The good stuff, hang on to this one!";
			this.buyCost = 21.45 * this.GetAmountFromPrefix("m");
			this.allDamageMultiplier = 1f;
			this.enemyGoldProfitMultiplier = 0.25f;
		}
		else if (this.mType == Weapon.EType.SmokeWagon)
		{
			this.description = "A quality revolver that has some giddyup.";
			this.buyCost = 110.2 * this.GetAmountFromPrefix("m");
			this.allDamageMultiplier = 1.11f;
			this.enemyGoldProfitMultiplier = 0.33f;
		}
		else if (this.mType == Weapon.EType.MasterK)
		{
			this.description = "More damage, more gold drop profit.";
			this.buyCost = 957.41 * this.GetAmountFromPrefix("m");
			this.allDamageMultiplier = 1.25f;
			this.enemyGoldProfitMultiplier = 0.45f;
		}
		else if (this.mType == Weapon.EType.TheDirty)
		{
			this.description = "The best pistol you can find in the Wasteland.";
			this.buyCost = 6.06 * this.GetAmountFromPrefix("b");
			// TheDirty's 1.5 and 1 equal the pistol caps in MaxAllDamageMultiplier and
			// MaxEnemyGoldProfitMultiplier.
			this.allDamageMultiplier = 1.5f;
			this.enemyGoldProfitMultiplier = 1f;
		}
		else if (this.mType == Weapon.EType.RedRyder)
		{
			this.buyCost = 70.23 * this.GetAmountFromPrefix("b");
			this.description = "On every kid’s Christmas List.";
			this.allDamageMultiplier = 2f;
			// Rifles add critical damage, starting at 0.05 here and reaching 0.74 at BlackMamba.
			this.heroCriticalDamageMultiplier = 0.05f;
			this.enemyGoldProfitMultiplier = 1.2f;
		}
		else if (this.mType == Weapon.EType.Ranger)
		{
			this.buyCost = 842.25 * this.GetAmountFromPrefix("b");
			this.description = "The equipped scope allows greater accuracy.";
			this.allDamageMultiplier = 3.03f;
			this.heroCriticalDamageMultiplier = 0.1f;
			this.enemyGoldProfitMultiplier = 1.3f;
		}
		else if (this.mType == Weapon.EType.Rosco)
		{
			this.buyCost = 8.27 * this.GetAmountFromPrefix("t");
			this.description = "A quality rifle that gets the job done.";
			this.allDamageMultiplier = 4.04f;
			this.heroCriticalDamageMultiplier = 0.15f;
			this.enemyGoldProfitMultiplier = 1.4f;
		}
		else if (this.mType == Weapon.EType.LongPump)
		{
			this.buyCost = 167.0 * this.GetAmountFromPrefix("t");
			this.description = "Pump action rifle with increased gold drop profit.";
			this.allDamageMultiplier = 5.45f;
			this.heroCriticalDamageMultiplier = 0.23f;
			this.enemyGoldProfitMultiplier = 1.45f;
		}
		else if (this.mType == Weapon.EType.ThePCR)
		{
			this.buyCost = 3.08 * this.GetAmountFromPrefix("aa");
			this.description = "What does PCR stand for? Thats for you to find out.";
			this.allDamageMultiplier = 6.66f;
			this.heroCriticalDamageMultiplier = 0.31f;
			this.enemyGoldProfitMultiplier = 1.66f;
		}
		else if (this.mType == Weapon.EType.Baller)
		{
			this.buyCost = 66.75 * this.GetAmountFromPrefix("aa");
			this.description = "Don’t be fooled by its vintage look, this is a powerful rifle.";
			this.allDamageMultiplier = 7.47f;
			// Baller is the first weapon with a hero tap bonus.
			this.heroTapDamageMultiplier = 0.02f;
			this.heroCriticalDamageMultiplier = 0.4f;
			this.enemyGoldProfitMultiplier = 1.77f;
		}
		else if (this.mType == Weapon.EType.Vasya)
		{
			this.buyCost = 2.57 * this.GetAmountFromPrefix("ab");
			this.description = "Pump action rifle with a critical damage boost.";
			this.allDamageMultiplier = 8f;
			this.heroTapDamageMultiplier = 0.04f;
			this.heroCriticalDamageMultiplier = 0.5f;
			this.enemyGoldProfitMultiplier = 1.8f;
		}
		else if (this.mType == Weapon.EType.Hammer)
		{
			this.buyCost = 73.5 * this.GetAmountFromPrefix("ab");
			this.description = "Aptly named, this rifle hits hard.";
			this.allDamageMultiplier = 9.99f;
			this.heroTapDamageMultiplier = 0.06f;
			this.heroCriticalDamageMultiplier = 0.58f;
			this.enemyGoldProfitMultiplier = 1.99f;
		}
		else if (this.mType == Weapon.EType.Mankiller)
		{
			this.buyCost = 4.44 * this.GetAmountFromPrefix("ac");
			this.description = "Other than zombies, animals, what else is there to kill?";
			this.allDamageMultiplier = 10f;
			this.heroTapDamageMultiplier = 0.08f;
			this.heroCriticalDamageMultiplier = 0.66f;
			this.enemyGoldProfitMultiplier = 2.25f;
		}
		else if (this.mType == Weapon.EType.BlackMamba)
		{
			this.buyCost = 245.58 * this.GetAmountFromPrefix("ac");
			this.description = "The best rifle the Wasteland has but... ...shouldn't this rifle be black?";
			this.allDamageMultiplier = 12.5f;
			this.heroTapDamageMultiplier = 0.1f;
			this.heroCriticalDamageMultiplier = 0.74f;
			this.enemyGoldProfitMultiplier = 2.5f;
		}
		else if (this.mType == Weapon.EType.Rule303)
		{
			// From Rule303 on, the figure stays 5.56 and only the suffix changes from weapon to
			// weapon.
			this.buyCost = 5.56 * this.GetAmountFromPrefix("ad");
			this.description = "Sub & full auto with scope.";
			this.allDamageMultiplier = 15f;
			this.heroTapDamageMultiplier = 0.12f;
			// Automatic rifles add partners damage, starting at 0.05 here and reaching 0.25 at
			// Choppa.
			this.partnersDamageMultiplier = 0.05f;
			this.heroCriticalDamageMultiplier = 1f;
			this.enemyGoldProfitMultiplier = 5f;
		}
		else if (this.mType == Weapon.EType.GangstaGutr)
		{
			this.buyCost = 5.56 * this.GetAmountFromPrefix("ae");
			this.description = "Serious damage with strong gold drop profit.";
			this.allDamageMultiplier = 16.75f;
			this.heroTapDamageMultiplier = 0.14f;
			this.partnersDamageMultiplier = 0.07f;
			this.heroCriticalDamageMultiplier = 1.05f;
			this.enemyGoldProfitMultiplier = 5.25f;
		}
		else if (this.mType == Weapon.EType.ThePig)
		{
			this.buyCost = 5.56 * this.GetAmountFromPrefix("af");
			this.description = "A quality weapon to dispatch Wasteland foes.";
			this.allDamageMultiplier = 18.5f;
			this.heroTapDamageMultiplier = 0.16f;
			this.partnersDamageMultiplier = 0.1f;
			this.heroCriticalDamageMultiplier = 1.15f;
			this.enemyGoldProfitMultiplier = 5.5f;
		}
		else if (this.mType == Weapon.EType.BulletDispenser)
		{
			this.buyCost = 5.56 * this.GetAmountFromPrefix("ah");
			this.description = "Well it does dispense bullets doesn’t it?";
			this.allDamageMultiplier = 20.25f;
			this.heroTapDamageMultiplier = 0.18f;
			this.partnersDamageMultiplier = 0.12f;
			this.heroCriticalDamageMultiplier = 1.25f;
			this.enemyGoldProfitMultiplier = 5.55f;
		}
		else if (this.mType == Weapon.EType.Toaster)
		{
			this.buyCost = 5.56 * this.GetAmountFromPrefix("ak");
			this.description = "We like it burnt!";
			this.allDamageMultiplier = 22.25f;
			this.heroTapDamageMultiplier = 0.2f;
			this.partnersDamageMultiplier = 0.14f;
			// Toaster is the first weapon with a critical chance bonus, which rises through the
			// later automatics to Choppa's 0.25.
			this.heroCriticalChance = 0.04f;
			this.heroCriticalDamageMultiplier = 1.35f;
			this.enemyGoldProfitMultiplier = 5.75f;
		}
		else if (this.mType == Weapon.EType.Reaper)
		{
			this.buyCost = 5.56 * this.GetAmountFromPrefix("an");
			this.description = "He will follow you, looking for fresh souls.";
			this.allDamageMultiplier = 24f;
			this.heroTapDamageMultiplier = 0.22f;
			this.partnersDamageMultiplier = 0.16f;
			this.heroCriticalChance = 0.08f;
			this.heroCriticalDamageMultiplier = 1.4f;
			this.enemyGoldProfitMultiplier = 6f;
		}
		else if (this.mType == Weapon.EType.LeadSpitter)
		{
			this.buyCost = 5.56 * this.GetAmountFromPrefix("aq");
			this.description = "Killing enemies with hot lead spit from a short barrel.";
			this.allDamageMultiplier = 26.75f;
			this.heroTapDamageMultiplier = 0.24f;
			this.partnersDamageMultiplier = 0.18f;
			this.heroCriticalChance = 0.12f;
			this.heroCriticalDamageMultiplier = 1.45f;
			this.enemyGoldProfitMultiplier = 6.25f;
		}
		else if (this.mType == Weapon.EType.WidowMaker)
		{
			this.buyCost = 5.56 * this.GetAmountFromPrefix("at");
			this.description = "Do female zombies have husbands?";
			this.allDamageMultiplier = 29f;
			this.heroTapDamageMultiplier = 0.26f;
			this.partnersDamageMultiplier = 0.2f;
			this.heroCriticalChance = 0.16f;
			this.heroCriticalDamageMultiplier = 1.5f;
			this.enemyGoldProfitMultiplier = 6.3f;
		}
		else if (this.mType == Weapon.EType.MaDeuce)
		{
			this.buyCost = 5.56 * this.GetAmountFromPrefix("aw");
			this.description = "Serving the military for years, it should be just fine for you.";
			this.allDamageMultiplier = 29.99f;
			this.heroTapDamageMultiplier = 0.28f;
			this.partnersDamageMultiplier = 0.23f;
			this.heroCriticalChance = 0.2f;
			this.heroCriticalDamageMultiplier = 1.6f;
			this.enemyGoldProfitMultiplier = 6.4f;
		}
		else if (this.mType == Weapon.EType.Choppa)
		{
			this.buyCost = 5.56 * this.GetAmountFromPrefix("az");
			this.description = "Standard looks but extremely capable.";
			this.allDamageMultiplier = 30f;
			this.heroTapDamageMultiplier = 0.3f;
			this.partnersDamageMultiplier = 0.25f;
			this.heroCriticalChance = 0.25f;
			this.heroCriticalDamageMultiplier = 1.75f;
			this.enemyGoldProfitMultiplier = 6.5f;
		}
		else if (this.mType == Weapon.EType.ThunderStick)
		{
			// Special-gun branches set no cost; it is assigned after the chain.
			this.description = "The power of Thor in a machine gun.";
			// Every special gun keeps all-damage at the 30 cap and differs only in the other five
			// bonuses.
			this.allDamageMultiplier = 30f;
			this.heroTapDamageMultiplier = 0.5f;
			this.partnersDamageMultiplier = 0.2f;
			this.heroCriticalChance = 0.25f;
			this.heroCriticalDamageMultiplier = 1.75f;
			this.enemyGoldProfitMultiplier = 6.5f;
		}
		else if (this.mType == Weapon.EType.SenorGage)
		{
			this.description = "Speak the universal language of lead.";
			this.allDamageMultiplier = 30f;
			this.heroTapDamageMultiplier = 0.3f;
			this.partnersDamageMultiplier = 0.35f;
			this.heroCriticalChance = 0.25f;
			this.heroCriticalDamageMultiplier = 1.75f;
			this.enemyGoldProfitMultiplier = 7f;
		}
		else if (this.mType == Weapon.EType.PestControl)
		{
			this.description = "Multiple barrels equals bug tested and mother approved.";
			this.allDamageMultiplier = 30f;
			this.heroTapDamageMultiplier = 0.3f;
			this.partnersDamageMultiplier = 0.3f;
			this.heroCriticalChance = 0.25f;
			this.heroCriticalDamageMultiplier = 2f;
			this.enemyGoldProfitMultiplier = 7.5f;
		}
		else if (this.mType == Weapon.EType.Liberator)
		{
			this.description = "Liberate the brains of zombies and ultimately you will liberate their bodies as well.";
			this.allDamageMultiplier = 30f;
			this.heroTapDamageMultiplier = 0.3f;
			this.partnersDamageMultiplier = 0.2f;
			this.heroCriticalChance = 0.35f;
			this.heroCriticalDamageMultiplier = 2f;
			this.enemyGoldProfitMultiplier = 6.5f;
		}
		else if (this.mType == Weapon.EType.Zook)
		{
			this.description = "No problem cannot be solved with the help of Zook.";
			this.allDamageMultiplier = 30f;
			this.heroTapDamageMultiplier = 0.3f;
			this.partnersDamageMultiplier = 0.15f;
			this.heroCriticalChance = 0.5f;
			this.heroCriticalDamageMultiplier = 2.5f;
			this.enemyGoldProfitMultiplier = 6.5f;
		}
		else if (this.mType == Weapon.EType.StalinsOrgan)
		{
			this.description = "Death is the solution to all problems. No man = no problem.";
			this.allDamageMultiplier = 30f;
			this.heroTapDamageMultiplier = 0.35f;
			this.partnersDamageMultiplier = 0.2f;
			this.heroCriticalChance = 0.35f;
			this.heroCriticalDamageMultiplier = 2.25f;
			this.enemyGoldProfitMultiplier = 7f;
		}
		else if (this.mType == Weapon.EType.Flamethrower)
		{
			this.description = "Always remember to pillage before you b*u*r*n.";
			this.allDamageMultiplier = 30f;
			this.heroTapDamageMultiplier = 0.35f;
			this.partnersDamageMultiplier = 0.5f;
			this.heroCriticalChance = 0.25f;
			this.heroCriticalDamageMultiplier = 1.75f;
			this.enemyGoldProfitMultiplier = 6.5f;
		}
		// Runs after the chain, so every type from ThunderStick on gets the shared platinum-bar
		// price.
		if (this.IsSpecialGun)
		{
			this.buyCost = Constants.SpecialGunsPlatinumBarsPrice;
		}
	}

	/// <summary>
	/// Does nothing; all state is set in the constructor.
	/// </summary>
	public override void Init()
	{
	}
}
