/*
 * Buys sages-priced upgrades from button clicks, following the same flow as the experience
 * upgrades. A button matching "BTN_UpgradeTT" + type and "Buy" gives a list index. If the sages
 * count covers the price, it is deducted, the upgrade is marked bought and the next element is
 * made. Per-skill upgrades either multiply that skill's profit or give free purchases, chosen by
 * the effect type. All multiplies every skill, and SagesEffectiveness is raised by adding.
 */
#region Using Statements

using System.Collections.Generic;

using UnityEngine;

#endregion

/// <summary>
/// Upgrades transcension manager.
/// </summary>
public class UpgradesTtManager : GameElementsManager
{
    #region Fields

    private List<UpgradeTT> upgradesTtList;

    #endregion // Fields

    #region BaseBehaviour

    public override void Awake()
    {
        base.Awake();

        upgradesTtList = RootGame.Instance.upgradesTtList;
    }

    #endregion // BaseBehaviour

    #region GameElementsManager

    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);

        Debug.Log("go.name =" + go.name);

        foreach (UpgradeTT.EType type in System.Enum.GetValues(typeof(UpgradeTT.EType)))
        {
            if (go.name.Contains("BTN_UpgradeTT" + type) && go.name.Contains("Buy"))
            {
                int index = UpgradeTtParser.GetUpgradeIndex(go.name, "BTN_UpgradeTT" + type, "Buy");

                Debug.Log("UpgradeTT = " + go.name);
                Debug.Log("UpgradeTT Name =" + upgradesTtList[index].Name);

                // The price is paid in sages, not experience.
                if (RootGame.Instance.SagesCount >= upgradesTtList[index].Price)
                {
                    RootGame.Instance.SagesCount -= upgradesTtList[index].Price;
                    Debug.Log("SagesCount =" + RootGame.Instance.SagesCount);
                    upgradesTtList[index].wasPurchased = true;

                    upgradesTtList[index].CreateNextElement();

                    UpgradeTT.EEffectType effectType = upgradesTtList[index].EffectType;

                    if (type != UpgradeTT.EType.All && type != UpgradeTT.EType.SagesEffectiveness)
                    {
                        // Multi multiplies profit. Any other effect type treats Multiplier as a
                        // number of free purchases, cut down to an integer, so 5.9 gives 5.
                        if (effectType == UpgradeTT.EEffectType.Multi)
                        {
                            // The enum value is used as the skill index, so per-skill types must
                            // match positions in sList.
                            RootGame.Instance.sList[(int)type].upgradesProfitMultiplier *= upgradesTtList[index].Multiplier;
                        }
                        else
                        {
                            Debug.Log(type + " " + (int)upgradesTtList[index].Multiplier);
                            RootGame.Instance.sList[(int)type].BuyForFree((int)upgradesTtList[index].Multiplier);
                        }
                    }
                    else if (type == UpgradeTT.EType.All)
                    {
                        foreach (Skill skill in RootGame.Instance.sList)
                            skill.upgradesProfitMultiplier *= upgradesTtList[index].Multiplier;
                    }
                    else if (type == UpgradeTT.EType.SagesEffectiveness)
                    {
                        // Added, not multiplied, as in the experience upgrades.
                        RootGame.Instance.SagesEffectiveness += upgradesTtList[index].Multiplier;
                    }

                    AudioHandler.Instance.PlaySound(ESoundType.SoftClick);
                    RootGame.Instance.Notify(EMessage.UpgradePurchasedForSages);
                }
            }
        }
    }

    #endregion // GameElementsManager
}
