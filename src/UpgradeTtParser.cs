/*
 * Parses sage upgrade text into UpgradeTT types, values, effect kinds, prices and indices, with
 * instance properties backed by the Tt counters in the saved GameProgress. ParseEffectType and
 * ParseMultiplier read the same description and both key on '+'. Together they decide whether the
 * parsed number is added or multiplied.
 */
using System;
using UnityEngine;

public class UpgradeTtParser
{

    public static int MaxCount = 16;

    /// <summary>
    /// Stored in GameProgress.Upgrades, so a change persists with the next save.
    /// </summary>
    public int Correction
    {
        get { return RootBase.GP.Upgrades.TtCorrection; }
        set { RootBase.GP.Upgrades.TtCorrection = value; }
    }

    public int CurrentPosition
    {
        get
        {
            return RootBase.GP.Upgrades.TtCurrentPosition;
        }

        set
        {
            // Bounded by the length of the sagesUpgrages data; out-of-range values are dropped
            // without error.
            if (value < RootGame.Instance.sagesUpgrages.dataArray.Length)
            {
                RootBase.GP.Upgrades.TtCurrentPosition = value;
            }
        }
    }

    /// <summary>
    /// Works like the AC parser, except that "Angel" also maps to SagesEffectiveness alongside
    /// "Sages"; all earlier keys are tested first.
    /// </summary>
    public static UpgradeTT.EType ParseType(string upgradeSource)
    {
        if (upgradeSource.Contains("Shelter"))
            return UpgradeTT.EType.ShelterBuilding;
        else if (upgradeSource.Contains("Foragin"))
            return UpgradeTT.EType.Foraging;
        else if (upgradeSource.Contains("Water"))
            return UpgradeTT.EType.WaterFiltration;
        else if (upgradeSource.Contains("Fire"))
            return UpgradeTT.EType.FireMaking;
        else if (upgradeSource.Contains("Hunting"))
            return UpgradeTT.EType.Hunting;
        else if (upgradeSource.Contains("First"))
            return UpgradeTT.EType.FirstAid;
        else if (upgradeSource.Contains("Land"))
            return UpgradeTT.EType.LandOrienteering;
        else if (upgradeSource.Contains("Weapon"))
            return UpgradeTT.EType.WeaponMaking;
        else if (upgradeSource.Contains("Bartering"))
            return UpgradeTT.EType.Bartering;
        else if (upgradeSource.Contains("Vehicle"))
            return UpgradeTT.EType.VehicleRepair;
        else if (upgradeSource.Contains("Mental"))
            return UpgradeTT.EType.MentalStrength;
        else if (upgradeSource.Contains("Marine"))
            return UpgradeTT.EType.MarineNavigation;
        else if (upgradeSource.Contains("Language"))
            return UpgradeTT.EType.Language;
        else if (upgradeSource.Contains("Leadership"))
            return UpgradeTT.EType.Leadership;
        else if (upgradeSource.Contains("All"))
            return UpgradeTT.EType.All;
        else if (upgradeSource.Contains("Sages") || upgradeSource.Contains("Angel"))
            return UpgradeTT.EType.SagesEffectiveness;

        throw new System.Exception("Unknown Upgrade Type");
    }

    /// <summary>
    /// '%' is tested before '+', so "+10%" drops its first character, strips the '%' and yields
    /// 0.1. "+5" without '%' parses the whole last token, sign included, as 5. Otherwise the first
    /// character is dropped, so "x2" gives 2.
    /// </summary>
    public static double ParseMultiplier(string description)
    {
        string multiplierStr = string.Empty;
        string[] data = description.Split(' ');

        if (description.Contains("%"))
        {
            multiplierStr = data[data.Length - 1].Substring(1).TrimEnd('%');
            return System.Convert.ToDouble(multiplierStr, System.Globalization.CultureInfo.InvariantCulture) / 100;
        }
        else if (description.Contains("+"))
        {
            multiplierStr = data[data.Length - 1];
            return System.Convert.ToDouble(multiplierStr, System.Globalization.CultureInfo.InvariantCulture);
        }
        else
        {
            multiplierStr = data[data.Length - 1].Substring(1);
            return System.Convert.ToDouble(multiplierStr, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A '+' anywhere in the text means Add, so "+10%" is an Add of 0.1 according to
    /// ParseMultiplier; everything else is Multi.
    /// </summary>
    public static UpgradeTT.EEffectType ParseEffectType(string description)
    {
        if (description.Contains("+"))
            return UpgradeTT.EEffectType.Add;
        else
            return UpgradeTT.EEffectType.Multi;
    }

    /// <summary>
    /// Here the number is the first token and the prefix the second, one position earlier than in
    /// the AC parser's ParsePrice; a failed parse is logged and leaves 0.
    /// </summary>
    public static double ParsePrice(string priceStr)
    {
        string[] data = priceStr.Split(' ');
        double priceDb = 0;
        try
        {
            priceDb = System.Convert.ToDouble(data[0], System.Globalization.CultureInfo.InvariantCulture);
        }
        catch
        {
            Debug.LogWarning("data[1] =" + data[0]);
        }
        return priceDb * BaseBehaviour.GetAmountFromPrefix(data[1]);
    }


    /// <summary>
    /// Removes every occurrence of prefix and postfix before an integer parse; an empty remainder
    /// or any other leftover text throws.
    /// </summary>
    public static int GetUpgradeIndex(string upgradeGoNameStr, string prefix, string postfix)
    {
        string indexStr = upgradeGoNameStr.Replace(prefix, string.Empty).Replace(postfix, string.Empty);
        return System.Convert.ToInt32(indexStr);
    }

}
