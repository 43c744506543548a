/*
 * Shows a badge image on each shop tab of the skill building when something there has become
 * affordable since the player last opened that tab. After Start, HandleOnAction drives everything:
 * currency-change messages run the matching Check methods, and a tab change hides that tab's badge
 * and records what was affordable as seen. Each item tab keeps two index lists, ready-to-buy and
 * viewed, and its badge is on while their counts differ. The sages tab instead uses a doubling
 * threshold on the reset reward. All game data is read from RootGame.Instance, and Awake must run
 * before Start so the badge objects are found.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Alert : BaseBehaviour
{
    /// <summary>
    /// Badge images, one per tab, looked up by name in Awake; Start and the Check methods call
    /// SetActive on them without null checks, so each name must exist under this object.
    /// </summary>
    GameObject skillTrainersAlertGo;
    GameObject upgradesAlertGo;
    GameObject sagesAlertGo;
    GameObject weaponsAlertGo;
    GameObject partnersAlertGo;
    GameObject boostersAlertGo;

    /// <summary>
    /// Reset-reward level at which the sages badge next appears; doubled each time it is reached
    /// and restored to the initial constant after either sages reset message.
    /// </summary>
    double sagesAlertCount;
    /// <summary>
    /// Paired lists per tab: ReadyToBuy holds indexes of unowned items the player can currently
    /// afford, and Viewed is the snapshot taken while the tab was open. Viewed only ever receives a
    /// copy of ReadyToBuy or loses an index together with it, so it stays a subset and a larger
    /// ReadyToBuy count means something new became affordable.
    /// </summary>
    List<int> sTrainersReadyToBuyIndexes = new List<int>();
    List<int> sTrainersViewedIndexes = new List<int>();
    List<int> upgradesACReadyToBuyIndexes = new List<int>();
    List<int> upgradesACViewedIndexes = new List<int>();
    List<int> weaponsReadyToBuyIndexes = new List<int>();
    List<int> weaponsViewedIndexes = new List<int>();
    List<int> partnersReadyToBuyIndexes = new List<int>();
    List<int> partnersViewedIndexes = new List<int>();
    List<int> boostersReadyToBuyIndexes = new List<int>();
    List<int> boostersViewedIndexes = new List<int>();

    public override void Awake()
    {
        base.Awake();

        skillTrainersAlertGo = gameObject.FindInTree("IMG_SkillTrainersAlert");
        upgradesAlertGo = gameObject.FindInTree("IMG_UpgradesAlert");
        sagesAlertGo = gameObject.FindInTree("IMG_SagesAlert");
        weaponsAlertGo = gameObject.FindInTree("IMG_WeaponsAlert");
        partnersAlertGo = gameObject.FindInTree("IMG_PartnersAlert");
        boostersAlertGo = gameObject.FindInTree("IMG_BoostersAlert");
    }

    public override void Start()
    {
        base.Start();

        RootBase.Instance.OnAction += new GameActionHandler(HandleOnAction);

        // Every badge starts hidden; since all lists start empty, the checks below turn on only
        // badges with affordable items.
        skillTrainersAlertGo.SetActive(false);
        upgradesAlertGo.SetActive(false);
        sagesAlertGo.SetActive(false);
        weaponsAlertGo.SetActive(false);
        partnersAlertGo.SetActive(false);
        boostersAlertGo.SetActive(false);

        double sagesCount = RootGame.Instance.SagesOnResetCount;
        // The threshold starts at twice what would be earned on reset, floored at 50, so a fresh
        // session does not badge for sages already available; e.g. 30 gives 50, 120 gives 240.
        sagesAlertCount = sagesCount >= Constants.SagesInitialAlertCount ? sagesCount * 2 : Constants.SagesInitialAlertCount;

        CheckSkillTrainersAlert();
        CheckUpgradesAlert();
        CheckSagesAlert();
        CheckWeaponsAlert();
        CheckPartnersAlert();
        CheckBoostersAlert();
    }

    public override void HandleOnAction(object sender, GameActionArgs e)
    {
        base.HandleOnAction(sender, e);

        // Read once before the switch; for a tab change this is the tab just opened.
        SkillBuilding.EState currentState = RootGame.Instance.skillBuilding.State;

        switch (e.Message)
        {
            case EMessage.SkillBuildingStateChanged:

                // Opening a tab hides its badge and marks everything affordable there as seen,
                // e.g. ready {1,4} makes viewed {1,4}, so the counts match until a new index is
                // added.
                if (currentState == SkillBuilding.EState.SkillTrainers)
                {
                    skillTrainersAlertGo.SetActive(false);
                    sTrainersViewedIndexes = new List<int>(sTrainersReadyToBuyIndexes);
                }
                else if (currentState == SkillBuilding.EState.Upgrades)
                {
                    upgradesAlertGo.SetActive(false);
                    upgradesACViewedIndexes = new List<int>(upgradesACReadyToBuyIndexes);
                }
                else if (currentState == SkillBuilding.EState.Sages)
                {
                    sagesAlertGo.SetActive(false);
                }
                else if (currentState == SkillBuilding.EState.Weapons)
                {
                    weaponsAlertGo.SetActive(false);
                    weaponsViewedIndexes = new List<int>(weaponsReadyToBuyIndexes);
                }
                else if (currentState == SkillBuilding.EState.Partners)
                {
                    partnersAlertGo.SetActive(false);
                    partnersViewedIndexes = new List<int>(partnersReadyToBuyIndexes);
                }
                else if (currentState == SkillBuilding.EState.Boosters)
                {
                    boostersAlertGo.SetActive(false);
                    boostersViewedIndexes = new List<int>(boostersReadyToBuyIndexes);
                }

                break;

            // Experience pays for trainers and upgrades, total experience decides the sages
            // reward, and gold covers weapons, partners and boosters; each message rechecks only
            // the tabs priced in that currency.
            case EMessage.CurrencyExpChanged:

                CheckSkillTrainersAlert();
                CheckUpgradesAlert();

                break;

            case EMessage.CurrencyTotalExpChanged:

                CheckSagesAlert();

                break;

            case EMessage.CurrencyGoldChanged:

                CheckWeaponsAlert();
                CheckPartnersAlert();
                CheckBoostersAlert();

                break;

            case EMessage.CurrencyPlatinumBarsCountChanged:

                // Only weapons can be priced in platinum bars.
                CheckWeaponsAlert();

                break;

            case EMessage.AfterSagesReset:

                // This reset restores the threshold but leaves the badge as it is; the platinum
                // reset below also hides it.
                sagesAlertCount = Constants.SagesInitialAlertCount;

                break;

            case EMessage.AfterSagesPlatinumReset:

                sagesAlertGo.SetActive(false);
                sagesAlertCount = Constants.SagesInitialAlertCount;

                break;
        }
    }

    void CheckSkillTrainersAlert()
    {
        // Once every trainer is hired the loop and badge update are skipped, leaving the lists and
        // badge as they last were.
        if (SkillTrainersManager.IsAllSkillTrainersHired)
            return;

        for (int i = 0; i < RootGame.Instance.SKILL_TRAINERS_COUNT; i++)
        {
            var skillTrainer = RootGame.Instance.sTrainList[i];
            if (skillTrainer.isOwned)
                continue;

            // An affordable index is added once; one that falls out of reach leaves both lists, so
            // if it becomes affordable again it counts as new.
            if (RootGame.Instance.Exp >= skillTrainer.ExpNeedToHire)
            {
                if (!sTrainersReadyToBuyIndexes.Contains(i))
                    sTrainersReadyToBuyIndexes.Add(i);
            }
            else
            {
                sTrainersReadyToBuyIndexes.Remove(i);
                sTrainersViewedIndexes.Remove(i);
            }
        }

        // While this tab is open the viewed list is kept equal to the ready list and the badge is
        // left alone, so items that become affordable while the player is watching never badge
        // later.
        if (RootGame.Instance.skillBuilding.State == SkillBuilding.EState.SkillTrainers)
        {
            if (sTrainersReadyToBuyIndexes.Count != sTrainersViewedIndexes.Count)
            {
                sTrainersViewedIndexes = new List<int>(sTrainersReadyToBuyIndexes);
            }
            return;
        }

        // Example: ready {0,2} and viewed {0} show the badge; losing the exp for trainer 2 removes
        // it from both, giving {0} and {0}, which hides it.
        skillTrainersAlertGo.SetActive(sTrainersReadyToBuyIndexes.Count != sTrainersViewedIndexes.Count);
    }

    /// <summary>
    /// Same two-list scheme as trainers, using the purchased flag and a price in experience, with
    /// no all-bought early exit.
    /// </summary>
    void CheckUpgradesAlert()
    {
        for (int i = 0; i < RootGame.Instance.UPGRADES_AC_COUNT; i++)
        {
            var upgradeAC = RootGame.Instance.upgradesAcList[i];
            if (upgradeAC.wasPurchased)
                continue;

            if (RootGame.Instance.Exp >= upgradeAC.Price)
            {
                if (!upgradesACReadyToBuyIndexes.Contains(i))
                    upgradesACReadyToBuyIndexes.Add(i);
            }
            else
            {
                upgradesACReadyToBuyIndexes.Remove(i);
                upgradesACViewedIndexes.Remove(i);
            }
        }

        if (RootGame.Instance.skillBuilding.State == SkillBuilding.EState.Upgrades)
        {
            if (upgradesACReadyToBuyIndexes.Count != upgradesACViewedIndexes.Count)
            {
                upgradesACViewedIndexes = new List<int>(upgradesACReadyToBuyIndexes);
            }
            return;
        }

        upgradesAlertGo.SetActive(upgradesACReadyToBuyIndexes.Count != upgradesACViewedIndexes.Count);
    }

    void CheckSagesAlert()
    {
        // Only one doubling per call: with threshold 50, reaching 60 badges and sets 100; a later
        // rise to 500 badges again and sets only 200, one step per CurrencyTotalExpChanged.
        if (RootGame.Instance.SagesOnResetCount >= sagesAlertCount)
        {
            // On the sages tab the badge stays off but the threshold still doubles, so that level
            // is treated as seen.
            if (RootGame.Instance.skillBuilding.State != SkillBuilding.EState.Sages)
                sagesAlertGo.SetActive(true);
            sagesAlertCount *= 2;
        }
    }

    void CheckWeaponsAlert()
    {
        // Once every weapon is bought the loop and badge update are skipped, as for trainers.
        if (WeaponsManager.IsAllWeaponsPurchased)
            return;

        for (int i = 0; i < RootGame.Instance.WEAPONS_COUNT; i++)
        {
            var weapon = RootGame.Instance.weaponsList[i];
            if (WeaponsManager.WasWeaponPurchased(weapon))
                continue;

            // The equipped weapon is never listed as ready to buy.
            if (weapon == RootGame.Instance.Hero.SelectedWeapon)
                continue;

            // The cost is compared against gold or platinum bars depending on the weapon's price
            // type.
            if ((weapon.PriceType == Weapon.EPriceType.Gold && RootGame.Instance.Gold >= weapon.BuyCost)
                || (weapon.PriceType == Weapon.EPriceType.PlatinumBars && RootGame.Instance.PlatinumBars >= weapon.BuyCost))
            {
                if (!weaponsReadyToBuyIndexes.Contains(i))
                    weaponsReadyToBuyIndexes.Add(i);
            }
            else
            {
                weaponsReadyToBuyIndexes.Remove(i);
                weaponsViewedIndexes.Remove(i);
            }
        }

        if (RootGame.Instance.skillBuilding.State == SkillBuilding.EState.Weapons)
        {
            if (weaponsReadyToBuyIndexes.Count != weaponsViewedIndexes.Count)
            {
                weaponsViewedIndexes = new List<int>(weaponsReadyToBuyIndexes);
            }
            return;
        }

        weaponsAlertGo.SetActive(weaponsReadyToBuyIndexes.Count != weaponsViewedIndexes.Count);
    }

    void CheckPartnersAlert()
    {
        // Same scheme, checked against gold with the partner's owned flag.
        for (int i = 0; i < RootGame.Instance.PARTNERS_COUNT; i++)
        {
            var partner = RootGame.Instance.partnersList[i];
            if (partner.isOwned)
                continue;

            if (RootGame.Instance.Gold >= partner.Price)
            {
                if (!partnersReadyToBuyIndexes.Contains(i))
                    partnersReadyToBuyIndexes.Add(i);
            }
            else
            {
                partnersReadyToBuyIndexes.Remove(i);
                partnersViewedIndexes.Remove(i);
            }
        }

        if (RootGame.Instance.skillBuilding.State == SkillBuilding.EState.Partners)
        {
            if (partnersReadyToBuyIndexes.Count != partnersViewedIndexes.Count)
            {
                partnersViewedIndexes = new List<int>(partnersReadyToBuyIndexes);
            }
            return;
        }

        partnersAlertGo.SetActive(partnersReadyToBuyIndexes.Count != partnersViewedIndexes.Count);
    }

    void CheckBoostersAlert()
    {
        // Same scheme as partners, using each booster's owned flag and gold price.
        for (int i = 0; i < RootGame.Instance.BOOSTERS_COUNT; i++)
        {
            var booster = RootGame.Instance.boostersList[i];
            if (booster.isOwned)
                continue;
            
            if (RootGame.Instance.Gold >= booster.Price)
            {
                if (!boostersReadyToBuyIndexes.Contains(i))
                    boostersReadyToBuyIndexes.Add(i);
            }
            else
            {
                boostersReadyToBuyIndexes.Remove(i);
                boostersViewedIndexes.Remove(i);
            }
        }

        if (RootGame.Instance.skillBuilding.State == SkillBuilding.EState.Boosters)
        {
            if (boostersReadyToBuyIndexes.Count != boostersViewedIndexes.Count)
            {
                boostersViewedIndexes = new List<int>(boostersReadyToBuyIndexes);
            }
            return;
        }

        boostersAlertGo.SetActive(boostersReadyToBuyIndexes.Count != boostersViewedIndexes.Count);
    }
}
