/*
 * Buys experience-priced upgrades from button clicks. For each enum type, a button whose name
 * contains "BTN_UpgradeAC" + type and "Buy" is parsed into a list index. If there is enough
 * experience, the price is deducted, the upgrade is marked bought and the next element is made.
 * The effect then goes to one skill, to all skills, or to sages effectiveness, and a sound and a
 * notification follow.
 */
#region Using Statements

using System.Collections.Generic;

using UnityEngine;
#endregion

/// <summary>
/// Upgrades achievements manager.
/// </summary>
public class UpgradesAcManager : GameElementsManager
{
    #region Fields

    private List<UpgradeAC> upgradesAcList;

    #endregion // Fields

    #region BaseBehaviour

    public override void Awake()
    {
        base.Awake();

        upgradesAcList = RootGame.Instance.upgradesAcList;
    }

    #endregion // BaseBehaviour

    #region GameElementsManager

    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);

        foreach (UpgradeAC.EType type in System.Enum.GetValues(typeof(UpgradeAC.EType)))
        {
            if (go.name.Contains("BTN_UpgradeAC" + type) && go.name.Contains("Buy"))
            {
                // The parser turns the button name into an index into upgradesAcList.
                int index = UpgradeAcParser.GetUpgradeIndex(go.name, "BTN_UpgradeAC" + type, "Buy");

                Debug.Log("UpgradeAC = " + go.name);
                Debug.Log("UpgradeAC Name =" + upgradesAcList[index].Name);

                // Experience is charged and the upgrade marked as bought before the next element
                // is made; at the end of the data no next element comes, but the effect applies.
                if (RootGame.Instance.Exp >= upgradesAcList[index].Price)
                {
                    RootGame.Instance.Exp -= upgradesAcList[index].Price;
                    Debug.Log("Exp =" + RootGame.Instance.Exp);
                    upgradesAcList[index].wasPurchased = true;

                    upgradesAcList[index].CreateNextElement();

                    if (type != UpgradeAC.EType.All && type != UpgradeAC.EType.SagesEffectiveness)
                    {
                        // For per-skill types the enum value is the skill index, so those values
                        // must match positions in sList. Multipliers stack: 2 and then 3 gives 6
                        // times.
                        RootGame.Instance.sList[(int)type].upgradesProfitMultiplier *= upgradesAcList[index].Multiplier;
                    }
                    else if (type == UpgradeAC.EType.All)
                    {
                        foreach (Skill skill in RootGame.Instance.sList)
                            skill.upgradesProfitMultiplier *= upgradesAcList[index].Multiplier;
                    }
                    else if (type == UpgradeAC.EType.SagesEffectiveness)
                    {
                        // Sages effectiveness is raised by adding, not multiplying. For example,
                        // buying a 0.1 upgrade twice raises it by 0.2.
                        RootGame.Instance.SagesEffectiveness += upgradesAcList[index].Multiplier;
                    }

                    AudioHandler.Instance.PlaySound(ESoundType.SoftClick);
                    RootGame.Instance.Notify(EMessage.UpgradePurchasedForExp);
                }
            }
        }
    }

    #endregion // GameElementsManager
}
