/*
 * Shows the hero's selected weapon icon by indexing iconSprites with the weapon type's integer
 * value. It sets the icon in Start and again on WeaponChanged or AfterSagesReset. The static
 * Instance holds the last awakened object.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponInfo : BaseBehaviour
{
    public Image Icon { get; set; }

    private static WeaponInfo mInstance = default;

    public Sprite[] iconSprites = default;
    public Sprite deffaultIcon = default;

    public override void Awake()
    {
        base.Awake();

        mInstance = this;

        Icon = this.gameObject.FindInTree<Image>("IMG_Icon");
    }

    public override void Start()
    {
        base.Start();

        RootGame.Instance.OnAction += HandleOnAction;

        // iconSprites needs an entry for every weapon type value used.
        Icon.sprite = iconSprites[(int)RootGame.Instance.Hero.SelectedWeaponType];
    }

    private void HandleOnAction(object sender, GameActionArgs e)
    {
        if (e.Message == EMessage.WeaponChanged
            || e.Message == EMessage.AfterSagesReset)
        {
            Icon.sprite = iconSprites[(int)RootGame.Instance.Hero.SelectedWeaponType];
        }
    }

    public static WeaponInfo Instance
    {
        get
        {
            return mInstance;
        }
        set
        {
            mInstance = value;
        }
    }
}
