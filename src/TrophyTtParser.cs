/*
 * Turns trophy data text into TrophyTT types and numeric goals.
 */
using UnityEngine;

public class TrophyTtParser 
{
    /// <summary>
    /// The first case-sensitive keyword found wins; anything else is logged and then throws.
    /// </summary>
    public static TrophyTT.EType ParseType(string trophySource)
    {
        if (trophySource.Contains("Monsters"))
            return TrophyTT.EType.KillMonsters;
        else if (trophySource.Contains("Bosses"))
            return TrophyTT.EType.KillBosses;
        else if (trophySource.Contains("Tap"))
            return TrophyTT.EType.TapTimes;
        else if (trophySource.Contains("GI"))
            return TrophyTT.EType.CollectGI;
        else if (trophySource.Contains("Partners"))
            return TrophyTT.EType.LevelUpPartnersTimes;
        else if (trophySource.Contains("Restart"))
            return TrophyTT.EType.RestartGameTimes;

        Debug.Log("Unknown TT Trophy Type str =" + trophySource);
        throw new System.Exception("Unknown Trophy Type");
    }

    /// <summary>
    /// A single token is parsed as a plain number; with two or more tokens, the first is multiplied
    /// by what BaseBehaviour.GetAmountFromPrefix returns for the second, and any later tokens are
    /// ignored. An empty string fails to parse and throws.
    /// </summary>
    public static double ParseGoal(string goalStr)
    {
        string[] data = goalStr.Split(' ');
        double goal = 0;
        if(data.Length == 1)
            goal = System.Convert.ToDouble(data[0], System.Globalization.CultureInfo.InvariantCulture);
        else if(data.Length > 1)
            goal = System.Convert.ToDouble(data[0], System.Globalization.CultureInfo.InvariantCulture) * BaseBehaviour.GetAmountFromPrefix(data[1]);

        return goal;
    }
}
