/*
 * Turns trophy data text into TrophyAC types, multipliers and effect words, either by keyword
 * search or by splitting on single spaces.
 */
using UnityEngine;

public class TrophyAcParser
{

    /// <summary>
    /// The first keyword found wins, and matching is case-sensitive; "Foragin" also matches
    /// "Foraging", and "All" is tested last, so it only catches text without any earlier key.
    /// </summary>
    public static TrophyAC.EType ParseType(string trophySource)
    {
        if (trophySource.Contains("Shelter"))
            return TrophyAC.EType.ShelterBuilding;
        else if (trophySource.Contains("Foragin"))
            return TrophyAC.EType.Foraging;
        else if (trophySource.Contains("Water"))
            return TrophyAC.EType.WaterFiltration;
        else if (trophySource.Contains("Fire"))
            return TrophyAC.EType.FireMaking;
        else if (trophySource.Contains("Hunting"))
            return TrophyAC.EType.Hunting;
        else if (trophySource.Contains("First"))
            return TrophyAC.EType.FirstAid;
        else if (trophySource.Contains("Land"))
            return TrophyAC.EType.LandOrienteering;
        else if (trophySource.Contains("Weapon"))
            return TrophyAC.EType.WeaponMaking;
        else if (trophySource.Contains("Bartering"))
            return TrophyAC.EType.Bartering;
        else if (trophySource.Contains("Vehicle"))
            return TrophyAC.EType.VehicleRepair;
        else if (trophySource.Contains("Mental"))
            return TrophyAC.EType.MentalStrength;
        else if (trophySource.Contains("Marine"))
            return TrophyAC.EType.MarineNavigation;
        else if (trophySource.Contains("Language"))
            return TrophyAC.EType.Language;
        else if (trophySource.Contains("Leadership"))
            return TrophyAC.EType.Leadership;
        else if (trophySource.Contains("All"))
            return TrophyAC.EType.All;

        Debug.Log("Unknown AC Trophy Type str =" + trophySource);
        throw new System.Exception("Unknown Trophy Type");
    }

    /// <summary>
    /// Takes the last space-separated token, drops its first character and parses the rest with
    /// invariant culture, so "Hunting Damage x2.5" gives 2.5; text ending in a space leaves an
    /// empty last token, and that throws.
    /// </summary>
    public static double ParseMultiplier(string rewardStr)
    {
        string multiplierStr = string.Empty;

        string[] data = rewardStr.Split(' ');
        multiplierStr = data[data.Length - 1].Substring(1);

        return System.Convert.ToDouble(multiplierStr, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Returns the second token, so text with only one token throws.
    /// </summary>
    public static string ParseEffect(string rewardStr)
    {
        string[] data = rewardStr.Split(' ');
        return data[1];
    }

    /// <summary>
    /// Only the first token is matched, so the keyword must sit inside it.
    /// </summary>
    public static TrophyAC.EType ParseEffectToType(string rewardStr)
    {
        string[] data = rewardStr.Split(' ');
        return ParseType(data[0]);
    }
}
