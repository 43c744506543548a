/*
 * Handles partner buttons and combines partner bonuses from RootGame's shared partner list. A hire
 * press spends gold, marks the partner owned, upgrades it, shows its hero and sends an analytics
 * event. A skills press opens the partner's skill table, and an exit press returns every partner
 * to Normal. The static properties combine the first PARTNERS_COUNT partners, multiplying the
 * multipliers from 1 and summing the critical chance from 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PartnersManager : GameElementsManager
{
    List<Partner> partnersList;  

    #region [Rubics]
    public override void Awake()
    {
        base.Awake();

        // Holds a reference to RootGame's list, so entries changed elsewhere show up here.
        partnersList = RootGame.Instance.partnersList;
    }

    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Each partner recomputes its price only in the Max buy-in-bulk state; in any other state
    /// nothing changes.
    /// </summary>
    void CalculatePartnersBuyInBulkCountAndCost()
    {
        if (RootGame.Instance.buyInBulk.State == BuyInBulk.EBuyState.Max)
        {
            for (int i = 0; i < RootGame.Instance.PARTNERS_COUNT; i++)
            {
                partnersList[i].UpdatePrice();
            }
        }
    }



    /// <summary>
    /// Indexes partnersList by the enum value, so the list order must follow Partner.EType.
    /// </summary>
    public override void CheckHired()
    {     
        foreach (Partner.EType type in System.Enum.GetValues(typeof(Partner.EType)))
        {
            if (RootGame.Instance.partnersList[(int)type].isOwned && RootGame.Instance.partnersList[(int)type].partnerGo.activeSelf) //If hero does not appeared anymore after reset than activate him back.
                RootGame.Instance.partnersList[(int)type].partnerHeroGo.SetActive(true);
        }
    }


    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);

        foreach (Partner.EType type in System.Enum.GetValues(typeof(Partner.EType)))
        {
            Partner partner = partnersList[(int)type];
            //HIRE
            if (go.name == "BTN_" + type + "Hire")
            {
                // With 100 gold and a price of 40, gold drops to 60. The price is taken before
                // Upgrade runs, so the charge is the pre-upgrade price.
                if (RootGame.Instance.Gold >= partner.Price)                                                //If you have enough money
                {
                    RootGame.Instance.Gold -= partner.Price;

                    partner.isOwned = true;
                    //For the Upgrade(first purchase) and every Upgrade after:
                    partner.Upgrade();

                    if (!partner.partnerHeroGo.activeSelf)                                              //If hero hasn't appeared yet then activate
                        partner.partnerHeroGo.SetActive(true);

                    AudioHandler.Instance.PlaySound(ESoundType.SoftClick);
                    // Level 1 after Upgrade means this press was the hire; any higher level is
                    // reported as an upgrade.
                    if (partner.Level == 1)
                    {
                        AnalyticsEvents.Send(   "partner_hire",
                                               new string[] { "partner_name" },
                                               new object[] { partner.Type });
                    }
                    else
                    {
                        AnalyticsEvents.Send(   "partner_upgrade",
                                               new string[] { "partner_name", "partner_level" },
                                               new object[] { partner.Type, partner.Level });
                    }
                }
            }
            else if (go.name == "BTN_" + type + "Skills" && Tutorial.IsPartnersSkillTableButtonsInteractable)
            {
                Debug.Log("<b>Partner =</b>" + partner.Name);
                partner.State = Partner.EState.SkillsTable;
                AudioHandler.Instance.PlaySound(ESoundType.HardClick);
            }

            //Close Skill table button
            if (go.name == "BTN_Exit")
            {
                // This line runs for every partner in the loop, because the exit check sits
                // outside the hire/skills chain, so one exit press resets them all.
                partner.State = Partner.EState.Normal;                    
                AudioHandler.Instance.PlaySound(ESoundType.HardClick);
            }
        }
    }

    /// <summary>
    /// Closes any open skill table and leaves partners in other states as they are.
    /// </summary>
    public static void DeactivateSkillTables()
    {
        for (int i = 0; i < RootGame.Instance.PARTNERS_COUNT; i++)
        {
            Partner partner = RootGame.Instance.partnersList[i];
            if (partner.State == Partner.EState.SkillsTable)
            {
                partner.State = Partner.EState.Normal;
            }
        }
    }


    #endregion


    #region [Interface]

    /// <summary>
    /// Product over the partners, starting at 1. Values 1.5 and 2 give 3.0, a partner at 1 changes
    /// nothing, and a 0 makes the whole product 0.
    /// </summary>
    public static float AllDamageMultiplier
    { 
        get 
        { 
            float multiplier = 1;
            for (int i = 0; i < RootGame.Instance.PARTNERS_COUNT; i++)
            {
                multiplier *= RootGame.Instance.partnersList[i].allDamageMultiplier;
            }
            return multiplier;
        }
    }

    public static float HeroTapDamageMultiplier
    {
        get
        {
            float multiplier = 1;
            for (int i = 0; i < RootGame.Instance.PARTNERS_COUNT; i++)
            {
                multiplier *= RootGame.Instance.partnersList[i].heroTapDamageMultiplier;
            }
            return multiplier;
        }
    }

    /// <summary>
    /// Summed rather than multiplied, starting from 0, so chances of 0.02 and 0.03 give 0.05.
    /// </summary>
    public static float HeroCriticalChance
    {
        get
        {
            float heroCriticalChance = 0;
            for (int i = 0; i < RootGame.Instance.PARTNERS_COUNT; i++)
            {
                heroCriticalChance += RootGame.Instance.partnersList[i].heroCriticalChance;
            }
            return heroCriticalChance;
        }
    }

    public static float HeroCriticalDamageMultiplier
    {
        get
        {
            float multiplier = 1;
            for (int i = 0; i < RootGame.Instance.PARTNERS_COUNT; i++)
            {
                multiplier *= RootGame.Instance.partnersList[i].heroCriticalDamageMultiplier;
            }
            return multiplier;
        }
    }

    public static float EnemyGoldProfitMultiplier
    {
        get
        {
            float multiplier = 1;
            for (int i = 0; i < RootGame.Instance.PARTNERS_COUNT; i++)
            {
                multiplier *= RootGame.Instance.partnersList[i].enemyGoldProfitMultiplier;
            }
            return multiplier;
        }
    }

    /// <summary>
    /// Passes straight through to the statistics in RootBase.GP; nothing is stored here.
    /// </summary>
    public static int LifeTimePartnersUpgradesCount
    {
        get { return RootBase.GP.Statistics.LifeTimePartnersUpgradesCount; }
        set { RootBase.GP.Statistics.LifeTimePartnersUpgradesCount = value; }
    }

    #endregion


}
