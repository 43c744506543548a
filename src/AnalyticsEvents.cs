/*
 * Holds the custom analytics event names as constants, with two helpers that forward an event to
 * Unity Analytics, either without data or with named parameters.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

public static class AnalyticsEvents
{
    public const string INTRO_COMPLETE = "intro_complete";
    public const string TUTORIAL_START = "tutorial_start";
    public const string TUTORIAL_SKIP = "tutorial_skip";
    public const string TUTORIAL_COMPLETE = "tutorial_complete";
    public const string SKILL_PURCHASE = "skill_purchase";
    public const string SKILL_TRAINER_HIRE = "skill_trainer_hire";
    public const string WEAPON_PURCHASE = "weapon_purchase";
    public const string WEAPON_UPGRADE = "weapon_upgrade";
    public const string WEAPON_SELECT = "weapon_select";
    public const string PARTNER_HIRE = "partner_hire";
    public const string PARTNER_UPGRADE = "partner_upgrade";
    public const string BOOSTER_PURCHASE = "booster_purchase";
    public const string BOOSTER_UPGRADE = "booster_upgrade";
    public const string BOOSTER_USE = "booster_use";
    public const string NEW_CITY_TRANSITION = "new_city_transition";
    public const string NEW_STAGE_REACHED = "new_stage_reached";
    public const string SAGES_RESET = "sages_reset";
    public const string SAGES_PLATINUM_RESET = "sages_platinum_reset";
    public const string GAME_RESET = "game_reset";
    public const string AD_START = "ad_start";
    public const string AD_SKIP = "ad_skip";
    public const string AD_COMPLETE = "ad_complete";
    public const string DEPOT_ITEM_USE = "depot_item_use";
    public const string IAP_ITEM_CLICK = "iap_item_click";
    public const string IAP_TRANSACTION = "iap_transaction";

    public static void Send(string eventName)
    {
        Analytics.CustomEvent(eventName);
    }

    public static void Send(string eventName, string[] paramNames, System.Object[] paramValues)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();

        // Pairs names and values by index. A values array shorter than the names array throws
        // IndexOutOfRangeException, a repeated name throws ArgumentException from Dictionary.Add,
        // and extra values are ignored.
        for (int i = 0; i < paramNames.Length; i++)
        {
            eventData.Add(paramNames[i], paramValues[i]);
        }

        Analytics.CustomEvent(eventName, eventData);
    }
}
