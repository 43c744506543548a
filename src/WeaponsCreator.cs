using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the weapons panel. It creates a titled "Weapons" scroll under weaponsGo, lets the content
/// shrink horizontally, and creates one element per Weapon.EType. It then adds one Weapon per type
/// to weaponsList and stores the list size in WEAPONS_COUNT.
/// </summary>
public class WeaponsCreator : GameElementsCreator
{
    public override void Create()
    {
        var scroll = CreateScroll("Weapons", RootGame.Instance.weaponsGo);
        CreateTextTitle("Weapons", RootGame.Instance.scrollContent, scroll);
        // scrollContent must carry a ContentSizeFitter; MinSize sizes its width to the minimum its
        // children need.
        RootGame.Instance.scrollContent.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.MinSize;
        foreach (Weapon.EType type in Enum.GetValues(typeof(Weapon.EType)))
        {
            CreateGameObjects((int)type);
        }

        // Unlike the trophy and upgrade creators, this adds to the list without an emptiness
        // check, so each call adds one Weapon per type.
        foreach (Weapon.EType type in Enum.GetValues(typeof(Weapon.EType)))
        {
            RootGame.Instance.weaponsList.Add(new Weapon(type));
        }


        RootGame.Instance.WEAPONS_COUNT = RootGame.Instance.weaponsList.Count;
    }

    protected override void CreateGameObjects(int typeNumb)
    {
        // The element is named by the enum member name alone.
        CreateGameElements("EL_", "Weapon", ((Weapon.EType)typeNumb).ToString(), RootGame.Instance.scrollContent);
    }
}
