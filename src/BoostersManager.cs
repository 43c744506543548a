/*
 * Routes booster button presses from the UI to the shared booster list held by RootGame, and
 * answers two static queries over that list. A plain "BTN_<type>" name activates a booster that is
 * Off, and "BTN_Booster<type>Buy" levels it up when gold covers its price; both paths send an
 * analytics event. Every resume after the first pause callback makes each booster refresh its
 * state. The static properties scan the first BOOSTERS_COUNT boosters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


using UnityEngine.Purchasing;
using UnityEngine.UI;



public class BoostersManager : GameElementsManager
{  
    List<Booster> boostersList;

    #region [Rubics]   

    public override void Awake()
    {
        base.Awake();

        // Keeps a reference to RootGame's list, so changes made elsewhere to that list are seen
        // here.
        boostersList = RootGame.Instance.boostersList;        
    }
    #endregion

    #region [App]   

    bool isPausedForTheFirstTime = true;    //Set false, because we want to execute code about but not in the first time.
    public override void OnApplicationPause(bool paused)
    {
        base.OnApplicationPause(paused);

        // Runs only on resume, when paused is false. The flag is cleared after any call, pause or
        // resume, so only the very first callback is skipped.
        if (!paused && !isPausedForTheFirstTime)
        {
            for (int i = 0; i < boostersList.Count; i++)
            {
                boostersList[i].UpdateStateAfterGameRestored();
            }
        }
        isPausedForTheFirstTime = false;

    }


    #endregion

    #region [Methods]   


    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);

        foreach (Booster.EType type in System.Enum.GetValues(typeof(Booster.EType)))
        {
            // The list is indexed by the enum's integer value, so the list order must match the
            // order of Booster.EType.
            Booster booster = RootGame.Instance.boostersList[(int)type];

            if (go.name == "BTN_" + type)
            {
                CurI = (int)type;

                //ACTIVATE
                if (booster.State == Booster.EState.Off)
                {
                    booster.Activate();

                    AudioHandler.Instance.PlaySound(ESoundType.SoftClick);
                    AnalyticsEvents.Send("booster_use", 
                                         new string[] { "booster_name", "booster_level", "stage_level" },
                                         new object[] { booster.Type, booster.Level, RootGame.Instance.Enemy.Stage });
                }
            }
            //BUY
            else if (go.name == "BTN_Booster" + type + "Buy")
            {                
                // Returning here ends the whole method, so no later booster type is checked for
                // this press.
                if (booster.State == Booster.EState.On)
                    return;

                if (RootGame.Instance.Gold >= booster.Price)
                {
                    booster.LevelUp();

                    AudioHandler.Instance.PlaySound(ESoundType.SoftClick);
                    // Level 1 after LevelUp marks the first purchase; higher levels are reported
                    // as upgrades.
                    if (booster.Level == 1)
                    {
                        AnalyticsEvents.Send(  "booster_purchase",
                                               new string[] { "booster_name" }, 
                                               new object[] { booster.Type});
                    }
                    else 
                    {
                        AnalyticsEvents.Send("booster_upgrade",
                                               new string[] { "booster_name", "booster_level"},
                                               new object[] { booster.Type , booster.Level});
                    }
                }
            }
        }
    }
    #endregion

    #region [Interface]

    public static float AllBoostersRefreshPrice
    {
        get
        {
            float price = 0;
            for (int i = 0; i < RootGame.Instance.BOOSTERS_COUNT; i++)
            {
                Booster booster = RootGame.Instance.boostersList[i];
                // Only boosters in Cooldown add their refresh price. With none in cooldown the
                // total is 0; two costing 5 and 10 give 15.
                if (booster.State == Booster.EState.Cooldown)
                {
                    price += booster.CooldownRefreshPrice;
                }
            }
            return price;
        }
    }
    public static bool IsAnyBoosterWorking
    {
        get 
        {
            for (int i = 0; i < RootGame.Instance.BOOSTERS_COUNT; i++)
            {
                Booster booster = RootGame.Instance.boostersList[i];
                if (booster.State == Booster.EState.On)
                {
                    return true;
                }
            }
            return false;
        }
    }



    #endregion
}
