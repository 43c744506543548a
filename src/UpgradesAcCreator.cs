using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the cash-upgrade panel from cashUpgrades.dataArray into "ScrollContentAC". It creates at
/// most UpgradeAcParser.MaxCount entries and skips purchased upgrades once upgradesAcList exists.
/// On the first run it seeds the list and then records its size in UPGRADES_AC_COUNT.
/// </summary>
public class UpgradesAcCreator : GameElementsCreator
{
    public override void Create()
    {
        RootGame.Instance.scrollContent = RootGame.Instance.upgradesGo.FindInTree("ScrollContentAC");
        int listCount = RootGame.Instance.upgradesAcList.Count;
        // i walks the data rows, while counter counts only the entries created. With MaxCount 3
        // and rows 0 and 2 purchased, rows 1, 3 and 4 are shown.
        for (int i = 0, counter = 0; counter < UpgradeAcParser.MaxCount && i < RootGame.Instance.cashUpgrades.dataArray.Length; i++)
        {
            // upgradesAcList[i] must line up with dataArray[i].
            if (listCount == 0 || RootGame.Instance.upgradesAcList[i].wasPurchased == false)
            {
                CreateGameObjects((int)UpgradeAcParser.ParseType(RootGame.Instance.cashUpgrades.dataArray[i].Sourse), i);
                counter++;
            }
        }

        if (listCount == 0)
        {
            // Seeding reads the first MaxCount rows, so dataArray needs at least that many.
            for (int i = 0; i < UpgradeAcParser.MaxCount; i++)
            {
                // The parser position is set before each row is parsed.
                RootGame.Instance.upgradeAcParser.CurrentPosition = i;
                UpgradeAC upgrade = CreateUpgrade(RootGame.Instance.cashUpgrades.dataArray[i]);
                RootGame.Instance.upgradesAcList.Add(upgrade);
            }
        }

        RootGame.Instance.UPGRADES_AC_COUNT = RootGame.Instance.upgradesAcList.Count;
    }

    public void CreateGameObjects(int typeNumb, int counter)
    {
        CreateGameElements("EL_", "Upgrade", "UpgradeAC" + ((UpgradeAC.EType)typeNumb).ToString() + counter.ToString(), RootGame.Instance.scrollContent);
        // The button is found by the element name wrapped in "BTN_" and "Buy", so both names must
        // stay in step.
        Button upgradeBuyBtn = RootGame.Instance.upgradesGo.FindInTree<Button>("BTN_UpgradeAC" + ((UpgradeAC.EType)typeNumb).ToString() + counter.ToString() + "Buy");
        // The manager gets the pressed button's GameObject, which tells it which entry was
        // clicked.
        upgradeBuyBtn.onClick.AddListener(() => {RootGame.UpgradesAcManager.OnProcessUI(upgradeBuyBtn.gameObject); });
    }

    public UpgradeAC CreateUpgrade(CashUpgradesData upgradeData)
    {
        // The price comes from the Price text, and the multiplier is parsed from Description.
        return new UpgradeAC(
            UpgradeAcParser.ParseType(upgradeData.Sourse),
            upgradeData.Name,
            upgradeData.Description,
            UpgradeAcParser.ParsePrice(upgradeData.Price),
            UpgradeAcParser.ParseMultiplier(upgradeData.Description)
        );
    }
}
