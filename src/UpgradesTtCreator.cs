using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the second upgrade panel from sagesUpgrages.dataArray into "ScrollContentTT". It shows at
/// most UpgradeTtParser.MaxCount entries and skips purchased ones once upgradesTtList exists. On
/// the first run it seeds the list, then stores its size in UPGRADES_TT_COUNT.
/// </summary>
public class UpgradesTtCreator : GameElementsCreator
{
    public override void Create()
    {
        RootGame.Instance.scrollContent = RootGame.Instance.upgradesGo.FindInTree("ScrollContentTT");
        int listCount = RootGame.Instance.upgradesTtList.Count;
        // counter counts created entries and i counts rows, so purchased rows are passed over
        // without using a slot. The loop also stops at the end of the data.
        for (int i = 0, counter = 0; counter < UpgradeTtParser.MaxCount && i < RootGame.Instance.sagesUpgrages.dataArray.Length; i++)
        {
            // An empty list means a first run, so every row is shown; after that, list index i
            // must match data row i.
            if (listCount == 0 || RootGame.Instance.upgradesTtList[i].wasPurchased == false)
            {
                CreateGameObjects((int)UpgradeTtParser.ParseType(RootGame.Instance.sagesUpgrages.dataArray[i].Source), i);
                counter++;
            }
         }

        if (listCount == 0)
        {
            // The first MaxCount rows are used whether purchased or not, so the data must hold at
            // least MaxCount rows.
            for (int i = 0; i < UpgradeTtParser.MaxCount; i++)
            {
                RootGame.Instance.upgradeTtParser.CurrentPosition = i;
                UpgradeTT upgrade = CreateUpgrade(RootGame.Instance.sagesUpgrages.dataArray[i]);
                RootGame.Instance.upgradesTtList.Add(upgrade);
            }
        }
       
        RootGame.Instance.UPGRADES_TT_COUNT = RootGame.Instance.upgradesTtList.Count;
    }

    public void CreateGameObjects(int typeNumb, int counter)
    {
        CreateGameElements("EL_", "Upgrade", "UpgradeTT" + ((UpgradeTT.EType)typeNumb).ToString() + counter.ToString(), RootGame.Instance.scrollContent);
        // The button name must equal "BTN_" plus the element name plus "Buy", or FindInTree won't
        // find it.
        Button upgradeBuyBtn = RootGame.Instance.upgradesGo.FindInTree<Button>("BTN_UpgradeTT" + ((UpgradeTT.EType)typeNumb).ToString() + counter.ToString() + "Buy");
        // The captured button's GameObject tells UpgradesTtManager which entry was pressed.
        upgradeBuyBtn.onClick.AddListener(() => { RootGame.UpgradesTtManager.OnProcessUI(upgradeBuyBtn.gameObject); });
    }

    public UpgradeTT CreateUpgrade(SagesUpgradesData upgradeData)
    {
        // Multiplier and effect type are both parsed from the Description text, not from separate
        // fields.
        return new UpgradeTT(
            UpgradeTtParser.ParseType(upgradeData.Source),
            upgradeData.Name,
            upgradeData.Description,
            UpgradeTtParser.ParsePrice(upgradeData.Price),
            UpgradeTtParser.ParseMultiplier(upgradeData.Description),
            UpgradeTtParser.ParseEffectType(upgradeData.Description)
        );
    }
}
