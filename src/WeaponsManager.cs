/*
 * Gives each weapon view its weapon and the hero, buys and selects weapons, and scrolls the weapon
 * list to the selected weapon. Owned weapons are stored as a list of type indexes in the combat
 * state. BuyWeapon and SelectWeapon send BeforeWeaponChanged before the change and WeaponChanged
 * after it. BuyNextWeapon sends WeaponPurchased. Scrolling waits one frame when the selected
 * element has no size yet, so layout can give it one.
 */
#region Using Statements

using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

#endregion

/// <summary>
/// Weapons manager.
/// </summary>
public class WeaponsManager : GameElementsManager
{
    #region Fields

    private ScrollRect scrollRect;
    private List<Weapon> weaponsList;
    private RectTransform scrollRectTransform;
    private RectTransform scrollContentRectTransform;
    private RectTransform selectedWeaponRectTransoform;

    #endregion // Fields

    #region BaseBehaviour

    public override void Awake()
    {
        base.Awake();

        weaponsList = RootGame.Instance.weaponsList;
    }

    public override void Start()
    {
        base.Start();

        scrollRect = RootGame.Instance.weaponsGo.FindInTree<ScrollRect>("Scroll_Weapons");
        scrollRectTransform = scrollRect.GetComponent<RectTransform>();
        scrollContentRectTransform = scrollRect.content;

        for (int i = 0; i < RootGame.Instance.WEAPONS_COUNT; i++)
        {
            Weapon weapon = weaponsList[i];
            WeaponView weaponView = RootGame.Instance.weaponsGo.FindInTree<WeaponView>("EL_" + weapon.Type);
            // A static field is set to the same hero on every pass.
            WeaponView.hero = RootGame.Instance.Hero;
            weaponView.weapon = weapon;
        }
    }
    #endregion // BaseBehaviour

    #region GameElementsManager

    public override void CheckHired()
    {
        base.CheckHired();
    }

    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);
    }

    #endregion // GameElementsManager

    #region Methods (static)

    /// <summary>
    /// Reset weapons.
    /// </summary>
    public static void Reset()
    {
        // Keeps index 0 and every index from ThunderStick's value upward, and drops those strictly
        // between. With ThunderStick at 5, indexes 1 to 4 go.
        RootBase.GP.Combat.OwnedWeaponIndexes.RemoveAll(i => i > 0 && i < (int)Weapon.EType.ThunderStick);
        Debug.Log("RootBase.GP.Combat.OwnedWeaponIndexes.Count= " + RootBase.GP.Combat.OwnedWeaponIndexes.Count);
    }

    /// <summary>
    /// Wases the weapon purchased.
    /// </summary>
    /// <returns><c>true</c>, if weapon purchased was wased, <c>false</c> otherwise.</returns>
    /// <param name="weapon">Weapon.</param>
    public static bool WasWeaponPurchased(Weapon weapon)
    {
        return RootBase.GP.Combat.OwnedWeaponIndexes.Contains((int)weapon.Type);
    }

    /// <summary>
    /// Buys the next weapon.
    /// </summary>
    public static void BuyNextWeapon()
    {
        Hero hero = RootGame.Instance.Hero;

        // Once the last weapon is selected, nothing is charged or changed.
        if (hero.SelectedWeaponType == LastWeaponType)
            return;

        // The cost and the type are both read from NextWeapon before the selection changes.
        RootGame.Instance.Gold -= hero.NextWeapon.BuyCost;
        hero.SelectedWeaponType = hero.NextWeapon.Type;
        RootGame.Instance.Notify(EMessage.WeaponPurchased, hero.SelectedWeapon);
    }

    /// <summary>
    /// Buys the weapon.
    /// </summary>
    /// <param name="weapon">Weapon.</param>
    public static void BuyWeapon(Weapon weapon)
    {
        // Sent before any charge or change, so listeners still see the old weapon selected.
        RootGame.Instance.Notify(EMessage.BeforeWeaponChanged);

        // Any other price type charges nothing.
        if (weapon.PriceType == Weapon.EPriceType.Gold)
            RootGame.Instance.Gold -= weapon.BuyCost;
        else if (weapon.PriceType == Weapon.EPriceType.PlatinumBars)
            RootGame.Instance.PlatinumBars -= weapon.BuyCost;

        RootGame.Instance.Hero.SelectedWeaponType = weapon.Type;
        // Add appends even when the index is already present; WasWeaponPurchased only tests
        // whether it is there.
        RootBase.GP.Combat.OwnedWeaponIndexes.Add((int)weapon.Type);
        RootGame.Instance.Notify(EMessage.WeaponChanged, weapon);
    }

    /// <summary>
    /// Selects the weapon.
    /// </summary>
    /// <param name="weapon">Weapon.</param>
    public static void SelectWeapon(Weapon weapon)
    {
        RootGame.Instance.Notify(EMessage.BeforeWeaponChanged);
        RootGame.Instance.Hero.SelectedWeaponType = weapon.Type;
        RootGame.Instance.Notify(EMessage.WeaponChanged, weapon);
    }

    /// <summary>
    /// Updates the scroll position.
    /// </summary>
    public void UpdateScrollPosition()
    {
        selectedWeaponRectTransoform = RootGame.Instance.weaponsGo.FindInTree<RectTransform>("EL_" + RootGame.Instance.Hero.SelectedWeaponType);
        // A zero size means layout has not run yet, so the move is delayed one frame by the
        // coroutine.
        if (selectedWeaponRectTransoform.sizeDelta == Vector2.zero)
            StartCoroutine(MoveScrollPositionToSelectedWeaponCoroutine());
        else
            MoveScrollPositionToSelectedWeapon();
    }

    /// <summary>
    /// Moves the scroll position to selected weapon coroutine.
    /// </summary>
    /// <returns>The scroll position to selected weapon coroutine.</returns>
    private IEnumerator MoveScrollPositionToSelectedWeaponCoroutine()
    {
        yield return null;

        MoveScrollPositionToSelectedWeapon();

        // After the delayed move, the content's ContentSizeFitter is turned off if it is on, so it
        // no longer resizes the content.
        ContentSizeFitter contentSizeFitter = scrollRect.content.GetComponent<ContentSizeFitter>();

        if (contentSizeFitter.enabled)
        {
            contentSizeFitter.enabled = false;
        }
    }

    /// <summary>
    /// Moves the scroll position to selected weapon.
    /// </summary>
    private void MoveScrollPositionToSelectedWeapon()
    {
        // Keeps x and sets y to |element y| − |scroll rect y|, clamped to [0, content height]. For
        // example, an element at -600 and a scroll rect at -100 with content height 2000 give 500.
        scrollContentRectTransform.anchoredPosition = new Vector2(
            scrollContentRectTransform.anchoredPosition.x,
            Mathf.Clamp(Math.Abs(selectedWeaponRectTransoform.anchoredPosition.y) -
                Math.Abs(scrollRectTransform.anchoredPosition.y), 0, scrollContentRectTransform.sizeDelta.y));
    }
    #endregion // Methods (static)

    #region Properties (static)

    /// <summary>
    /// Gets the is all weapons purchased.
    /// </summary>
    /// <value>The is all weapons purchased.</value>
    public static bool IsAllWeaponsPurchased
    {
        get
        {
            // True only if every weapon up to WEAPONS_COUNT has its type index in the owned list.
            for (int i = 0; i < RootGame.Instance.WEAPONS_COUNT; i++)
            {
                if (!WasWeaponPurchased(RootGame.Instance.weaponsList[i]))
                    return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Gets the last type of the weapon.
    /// </summary>
    /// <value>The last type of the weapon.</value>
    public static Weapon.EType LastWeaponType
    {
        // The last list entry counts as the last weapon, so an empty list makes the index -1.
        get { return RootGame.Instance.weaponsList[RootGame.Instance.weaponsList.Count - 1].Type; }
    }

    #endregion // Properties (static)
}
