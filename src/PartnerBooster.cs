/*
 * Applies one partner skill to the owning partner's bonus fields. The percentage is divided by
 * 100. For every type but CriticalChance, 1 is added and the field is multiplied, so repeated
 * skills compound. CriticalChance adds the plain fraction. Example: 25 on HeroDamage multiplies by
 * 1.25, and 5 on CriticalChance adds 0.05.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;

public class PartnerBooster
{
    private readonly Partner mPartner;

    public PartnerBooster(Partner partner)
    {
        mPartner = partner;
    }

    public enum EType
    {
        HeroDamage,
        AllDamage,
        TapDamage,
        CriticalChance,
        CriticalDamage,
        GoldDropAmount
    }

    public void Execute(EType type, float increaseValuePercents)
    {
        // Float division, so 5 percent gives 0.05 rather than 0.
        var increaseValueMultiplier = increaseValuePercents / 100;

        if(type != EType.CriticalChance)
        {
            increaseValueMultiplier += 1;
        }

        if (type == EType.HeroDamage)
        {
            mPartner.partnerDamageMultiplier *= increaseValueMultiplier;
        }
        else if (type == EType.AllDamage)
        {
            mPartner.allDamageMultiplier *= increaseValueMultiplier;
        }
        else if (type == EType.TapDamage)
        {
            mPartner.heroTapDamageMultiplier *= increaseValueMultiplier;
        }
        else if (type == EType.CriticalChance)
        {
            mPartner.heroCriticalChance += increaseValueMultiplier;
        }
        else if (type == EType.CriticalDamage)
        {
            mPartner.heroCriticalDamageMultiplier *= increaseValueMultiplier;
        }
        else if (type == EType.GoldDropAmount)
        {
            mPartner.enemyGoldProfitMultiplier *= increaseValueMultiplier;
        }
    }
}
