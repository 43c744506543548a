/*
 * Parses upgrade data text into UpgradeAC types, multipliers, prices and indices. It also exposes
 * two instance properties that read and write upgrade counters inside the saved GameProgress
 * through RootBase.GP. The static parsers split on single spaces and parse numbers with invariant
 * culture, so the decimal separator is always '.'.
 */
using System;
using UnityEngine;

public class UpgradeAcParser
{

    public static int MaxCount = 16;

    /// <summary>
    /// Lives in GameProgress, so it is saved and loaded with the rest of the progress, and it needs
    /// RootBase.Instance to be set.
    /// </summary>
    public int Correction
    {
        get { return RootBase.GP.Upgrades.AcCorrection; }
        set { RootBase.GP.Upgrades.AcCorrection = value; }
    }

    public int CurrentPosition
    {
        get
        {
            return RootBase.GP.Upgrades.AcCurrentPosition;
        }

        set
        {
            // Values at or beyond the length of the cashUpgrades data are ignored without error,
            // while negative values are stored.
            if (value < RootGame.Instance.cashUpgrades.dataArray.Length)
            {
                RootBase.GP.Upgrades.AcCurrentPosition = value;
            }
        }
    }


    /// <summary>
    /// Uses the same keyword order as the trophy parser plus a final "Sages" test; unknown text
    /// throws without logging.
    /// </summary>
    public static UpgradeAC.EType ParseType(string upgradeSource)
    {
        if (upgradeSource.Contains("Shelter"))
            return UpgradeAC.EType.ShelterBuilding;
        else if (upgradeSource.Contains("Foragin"))
            return UpgradeAC.EType.Foraging;
        else if (upgradeSource.Contains("Water"))
            return UpgradeAC.EType.WaterFiltration;
        else if (upgradeSource.Contains("Fire"))
            return UpgradeAC.EType.FireMaking;
        else if (upgradeSource.Contains("Hunting"))
            return UpgradeAC.EType.Hunting;
        else if (upgradeSource.Contains("First"))
            return UpgradeAC.EType.FirstAid;
        else if (upgradeSource.Contains("Land"))
            return UpgradeAC.EType.LandOrienteering;
        else if (upgradeSource.Contains("Weapon"))
            return UpgradeAC.EType.WeaponMaking;
        else if (upgradeSource.Contains("Bartering"))
            return UpgradeAC.EType.Bartering;
        else if (upgradeSource.Contains("Vehicle"))
            return UpgradeAC.EType.VehicleRepair;
        else if (upgradeSource.Contains("Mental"))
            return UpgradeAC.EType.MentalStrength;
        else if (upgradeSource.Contains("Marine"))
            return UpgradeAC.EType.MarineNavigation;
        else if (upgradeSource.Contains("Language"))
            return UpgradeAC.EType.Language;
        else if (upgradeSource.Contains("Leadership"))
            return UpgradeAC.EType.Leadership;
        else if (upgradeSource.Contains("All"))
            return UpgradeAC.EType.All;
        else if (upgradeSource.Contains("Sages"))
            return UpgradeAC.EType.SagesEffectiveness;

        throw new System.Exception("Unknown Upgrade Type");
    }

    /// <summary>
    /// Uses the last token without its first character; when '%' appears, trailing percent signs
    /// are stripped and the value is divided by 100, so "x25%" gives 0.25 while "x3" gives 3.
    /// </summary>
    public static double ParseMultiplier(string description)
    {
        string multiplierStr = string.Empty;
        string[] data = description.Split(' ');
        if (description.Contains("%"))
        {
            multiplierStr = data[data.Length - 1].Substring(1).TrimEnd('%'); 
            Debug.Log("Contains, multiplier = " + multiplierStr);
            return System.Convert.ToDouble(multiplierStr, System.Globalization.CultureInfo.InvariantCulture) / 100;
        }
        else
        {
            multiplierStr = data[data.Length - 1].Substring(1);
            return System.Convert.ToDouble(multiplierStr, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Expects at least three tokens: the second is the number and the third is the prefix passed
    /// to GetAmountFromPrefix. A number that fails to parse is logged and counts as 0, which makes
    /// the price 0.
    /// </summary>
    public static double ParsePrice(string priceStr)
    {
        string[] data = priceStr.Split(' ');
        double priceDb = 0;
        try
        {
            priceDb = System.Convert.ToDouble(data[1], System.Globalization.CultureInfo.InvariantCulture);
        }
        catch
        {
            Debug.LogWarning("data[1] =" + data[1]);
        }
        return priceDb * BaseBehaviour.GetAmountFromPrefix(data[2]);
    }

    /// <summary>
    /// Removes every occurrence of prefix and postfix and parses what remains, so "Upgrade12Btn"
    /// with "Upgrade" and "Btn" gives 12; any leftover non-digit text throws.
    /// </summary>
    public static int GetUpgradeIndex(string upgradeGoNameStr, string prefix, string postfix)
    {
        string indexStr = upgradeGoNameStr.Replace(prefix, string.Empty).Replace(postfix, string.Empty);
        return System.Convert.ToInt32(indexStr);
    }

}
