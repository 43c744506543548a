/*
 * Maps text from partner data onto Partner and PartnerBooster enum values; text that is not
 * recognised is logged and raises an exception instead of producing a default.
 */
using UnityEngine;

public class PartnerParser
{
    /// <summary>
    /// Tests keywords in a fixed order with case-sensitive ordinal Contains and returns the first
    /// match, so the order decides text that holds several keys. Text holding both "Blue" and
    /// "Green" skips BlueMan and falls through to the final "Green" test, so "GreenBlue" maps to
    /// GreenBlue.
    /// </summary>
    public static Partner.EType ParseType(string partnerSource)
    {
        if (partnerSource.Contains("Vadra"))
            return Partner.EType.Vadra;
        else if (partnerSource.Contains("Grimson"))
            return Partner.EType.Grimson;
        else if (partnerSource.Contains("Storm"))
            return Partner.EType.StormOwl;
        else if (partnerSource.Contains("Flying"))
            return Partner.EType.FlyingFox;
        else if (partnerSource.Contains("Blue") && !partnerSource.Contains("Green"))
            return Partner.EType.BlueMan;
        else if (partnerSource.Contains("Master"))
            return Partner.EType.MasterX;
        else if (partnerSource.Contains("Lone"))
            return Partner.EType.LoneWolf;
        else if (partnerSource.Contains("Dead"))
            return Partner.EType.DeadSoul;
        else if (partnerSource.Contains("Mr"))
            return Partner.EType.MrGrimm;
        else if (partnerSource.Contains("Grund"))
            return Partner.EType.Grund;
        else if (partnerSource.Contains("Valu"))
            return Partner.EType.Valu;
        else if (partnerSource.Contains("Glebe"))
            return Partner.EType.Glebe;
        else if (partnerSource.Contains("Murmas"))
            return Partner.EType.Murmas;
        else if (partnerSource.Contains("Zadra"))
            return Partner.EType.Zadra;
        else if (partnerSource.Contains("Baharg"))
            return Partner.EType.Baharg;
        else if (partnerSource.Contains("Darkmo"))
            return Partner.EType.Darkmo;
        else if (partnerSource.Contains("Catli"))
            return Partner.EType.Catli;
        else if (partnerSource.Contains("Amax"))
            return Partner.EType.Amax;
        else if (partnerSource.Contains("Orewall"))
            return Partner.EType.Orewall;
        else if (partnerSource.Contains("Green"))
            return Partner.EType.GreenBlue;

        // Reached only when no keyword matched; the whole input is logged before the throw.
        Debug.Log("Unknown Partner Type str =" + partnerSource);
        throw new System.Exception("Unknown Partner Type");
    }

    /// <summary>
    /// Unlike ParseType, this needs an exact, case-sensitive match of the whole string, so
    /// surrounding spaces or a different casing fail.
    /// </summary>
    public static PartnerBooster.EType ParseBoosterType(string boosterTypeSource)
    {
        if (boosterTypeSource == "HeroDamage")
            return PartnerBooster.EType.HeroDamage;
        else if (boosterTypeSource == "AllDamage")
            return PartnerBooster.EType.AllDamage;
        else if (boosterTypeSource == "CriticalDamage")
            return PartnerBooster.EType.CriticalDamage;
        else if (boosterTypeSource == "GoldDropAmount")
            return PartnerBooster.EType.GoldDropAmount;
        else if (boosterTypeSource == "CriticalChance")
            return PartnerBooster.EType.CriticalChance;
        else if (boosterTypeSource == "TapDamage")
            return PartnerBooster.EType.TapDamage;

        Debug.Log("Unknown Partner Booster Type str =" + boosterTypeSource);
        throw new System.Exception("Unknown Partner Booster Type");
    }
}
