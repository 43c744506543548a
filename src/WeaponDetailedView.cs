/*
 * Shows one weapon in a detail panel: its icon, group, name, description, position counter and six
 * stat bars. The player can step through all weapons, wrapping around at both ends. Activate fills
 * the UI and shows the panel. The previous and next buttons, routed through OnProcessUI, move the
 * cached weapon one Type index through RootGame.Instance.weaponsList and redraw the panel through
 * UpdateUI. The panel hides itself on Deactivate and on every application pause callback.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class WeaponDetailedView : BaseBehaviour
{
    [SerializeField] private Image imgWeaponIcon;
    [SerializeField] private Text txtWeaponGroup;
    [SerializeField] private Text txtWeaponName;
    [SerializeField] private Text txtWeaponDescription;
    [SerializeField] private Text txtWeaponCounter;
    [SerializeField] private VerticalLayoutGroup backgroundLayoutGroup; // It wasn't necessary to control background attributes by values, but it's more correct way...
    [SerializeField] private Button btnPrevWeapon;
    [SerializeField] private Button btnNextWeapon;

    [Header("Indicators")]
    [SerializeField] private Image imgAllDamageIndicator;
    [SerializeField] private Image imgTapDamageIndicator;
    [SerializeField] private Image imgPartnersDamageIndicator;
    [SerializeField] private Image imgCriticalDamageIndicator;
    [SerializeField] private Image imgCriticalChanceIndicator;
    [SerializeField] private Image imgGoldDropProfitIndicator;

    private Weapon weapon;

    public override void OnApplicationPause(bool paused)
    {
        base.OnApplicationPause(paused);
        // The paused flag is not checked, so the panel closes on resume as well as on pause.
        gameObject.SetActive(false);
    }

    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);

        // The two buttons are told apart by GameObject name, so they need different names. Any
        // other object still redraws the current weapon and plays the click sound.
        if (go.name == btnPrevWeapon.name)
        {
            // Setting up the previous weapon information...
            if ((int)weapon.Type > 0)
            {
                // Steps back one slot. This relies on weaponsList being ordered so that each index
                // equals (int)Type.
                weapon = RootGame.Instance.weaponsList[(int)weapon.Type - 1];
            }
            else
            {
                // At the first weapon it wraps to the last: with WEAPONS_COUNT 10, Type 0 goes to
                // index 9.
                weapon = RootGame.Instance.weaponsList[RootGame.Instance.WEAPONS_COUNT - 1];
            }
        }
        else if (go.name == btnNextWeapon.name)
        {
            // Setting up the next weapon information...
            if ((int)weapon.Type < RootGame.Instance.WEAPONS_COUNT - 1)
            {
                weapon = RootGame.Instance.weaponsList[(int)weapon.Type + 1];
            }
            else
            {
                // Past the last weapon it wraps back to index 0.
                weapon = RootGame.Instance.weaponsList[0];
            }
        }

        // Updating the UI...
        UpdateUI(weapon);
        AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1f);
    }

    public void Activate(Weapon weapon)
    {
        UpdateUI(weapon);
        gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    private void UpdateUI(Weapon weapon)
    {
        // Caches the weapon so that later previous and next clicks step from it, including the
        // first click after Activate.
        this.weapon = weapon;
        imgWeaponIcon.sprite = weapon.Sprite;
        txtWeaponGroup.text = weapon.IsPistol ? "PISTOL" : weapon.IsRifle ? "RIFLE" : weapon.IsAutomaticRifle ? "AUTOMATIC RIFLE" : "SPECIAL GUN";
        txtWeaponName.text = weapon.Name;
        txtWeaponDescription.text = weapon.Description;
        // Shows a one-based position: Type 0 with 10 weapons shows "1 / 10".
        txtWeaponCounter.text = ((int)weapon.Type + 1) + " / " + RootGame.Instance.WEAPONS_COUNT;
        // Pistols get 80 padding at the top and bottom and none at the sides, while other weapons
        // get an even 50 on every side.
        backgroundLayoutGroup.padding = weapon.IsPistol? new RectOffset(0, 0, 80, 80) : new RectOffset(50, 50, 50, 50);

        // Each bar fills by the stat's share of its maximum: a multiplier of 0.5 against a maximum
        // of 2 gives 0.25.
        imgAllDamageIndicator.fillAmount = weapon.allDamageMultiplier / Constants.MaxAllDamageMultiplier;
        imgTapDamageIndicator.fillAmount = weapon.heroTapDamageMultiplier / Constants.MaxHeroTapDamageMultiplier;
        imgPartnersDamageIndicator.fillAmount = weapon.partnersDamageMultiplier / Constants.MaxPartnersDamageMultiplier;
        imgCriticalDamageIndicator.fillAmount = weapon.heroCriticalDamageMultiplier / Constants.MaxHeroCriticalDamageMultiplier;
        imgCriticalChanceIndicator.fillAmount = weapon.heroCriticalChance / Constants.MaxHeroCriticalChance;
        imgGoldDropProfitIndicator.fillAmount = weapon.enemyGoldProfitMultiplier / Constants.MaxEnemyGoldProfitMultiplier;

        // Small values would otherwise show as an almost empty bar, so some weapons get a visual offset.
        if (weapon.IsPistol || weapon.IsRifle)
            imgAllDamageIndicator.fillAmount += 0.1f;

        if (weapon.IsRifle)
            imgGoldDropProfitIndicator.fillAmount += 0.1f;

        // Rule303 gets a further 0.035 on the all-damage bar, added on top of any pistol or rifle
        // offset above.
        if (weapon.Type == Weapon.EType.Rule303)
            imgAllDamageIndicator.fillAmount += 0.035f;
    }
}
