/*
 * Shows the hero's stats panel and refreshes the level, location, damage and experience per second
 * from RootGame every frame. Four tab buttons switch which body-part tab looks selected. An avatar
 * image is filled with a screenshot of a fixed screen area: the capture coroutine hides the combat
 * UI, teleports the view with the swipe detector, reads the pixels at frame end, swaps the result
 * into the avatar image and then brings the combat view back. The capture runs once from Start,
 * and again on the first Update after the object is re-enabled, driven by the wasScreenShot flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class HeroStats : BaseBehaviour
{
    Text uiNameTxt;
    Text uiLevelTxt;
    Text uiLocationTxt;
    Text uiDpsTxt;  //DPS = Damage Per Second  => Урон в сек.
    Text uiEpsTxt;    //Eps == XPS => XP Per Second => Опыт в сек.

    /// <summary>
    /// Paired sprites per tab: the Enabled one shows the selected tab and the Disabled one the
    /// others, in every button state.
    /// </summary>
    public Sprite headEnabledSpr;
    public Sprite headDisabledSpr;
    public Sprite chestEnabledSpr;
    public Sprite chestDisabledSpr;
    public Sprite feetEnabledSpr;
    public Sprite feetDisabledSpr;
    public Sprite handsEnabledSpr;
    public Sprite handsDisabledSpr;

    GameObject uiHeadGo;    //Человек голова
    GameObject uiChestGo;   //Грудь
    GameObject uiFeetGo;    //Нога
    GameObject uiHandsGo;   //Рука

    Button uiHeadBtn;
    Button uiChestBtn;
    Button uiFeetBtn;
    Button uiHandsBtn;

    Image uiHeadImg;
    Image uiChestImg;
    Image uiFeetImg;
    Image uiHandsImg;

    Text uiHeadTxt;
    Text uiChestTxt;
    Text uiFeetTxt;
    Text uiHandsTxt;

    /// <summary>
    /// Text colours for the selected and unselected tab labels, set once in Awake.
    /// </summary>
    Color32 enabledTxtColor;
    Color32 disabledTxtColor;

    Image uiAvatarImg;

    /// <summary>
    /// Screen-space origin and size of the capture area, measured once in Awake and reused by every
    /// capture.
    /// </summary>
    int screenXOffset;
    int screenYOffset;
    float screenShotWidth;
    float screenShotHeight;
    CanvasGroup combatCanvasGroup;

    public GameObject uiHeroStatsGo;
    /// <summary>
    /// Set to false by OnDisable, which makes the next Update start a new capture.
    /// </summary>
    bool wasScreenShot;
    /// <summary>
    /// Sprite made from the last capture. It is kept so that it and its texture can be destroyed
    /// when the next capture replaces it.
    /// </summary>
    Sprite avatarSpr;

    #region [Rubics]   

    public override void Awake()
    {
        base.Awake();

        // Looked up under RootGame's tree rather than this object's, unlike the other lookups
        // below.
        uiHeroStatsGo = RootGame.Instance.gameObject.FindInTree("BTN_HeroStats");

        uiHeadGo = gameObject.FindInTree("BTN_HeroStatsHead");
        uiChestGo = gameObject.FindInTree("BTN_HeroStatsChest");
        uiFeetGo = gameObject.FindInTree("BTN_HeroStatsFeet");
        uiHandsGo = gameObject.FindInTree("BTN_HeroStatsHands");

        uiHeadBtn = uiHeadGo.GetComponent<Button>();
        uiChestBtn = uiChestGo.GetComponent<Button>();
        uiFeetBtn = uiFeetGo.GetComponent<Button>();
        uiHandsBtn = uiHandsGo.GetComponent<Button>();

        uiHeadImg = uiHeadGo.GetComponent<Image>();
        uiChestImg = uiChestGo.GetComponent<Image>();
        uiFeetImg = uiFeetGo.GetComponent<Image>();
        uiHandsImg = uiHandsGo.GetComponent<Image>();

        uiHeadTxt = uiHeadGo.FindInTree<Text>("TXT_HeroStatsHead");
        uiChestTxt = uiChestGo.FindInTree<Text>("TXT_HeroStatsChest");
        uiFeetTxt = uiFeetGo.FindInTree<Text>("TXT_HeroStatsFeet");
        uiHandsTxt = uiHandsGo.FindInTree<Text>("TXT_HeroStatsHands");

        enabledTxtColor = GameElement.HexToColor32("6b2b06");  //Gray – 929397  Dark Brown - 6b2b06
        disabledTxtColor = GameElement.HexToColor32("ccb192");

        uiNameTxt = gameObject.FindInTree<Text>("TXT_Name");
        uiLevelTxt = gameObject.FindInTree<Text>("TXT_Level");
        uiLocationTxt = gameObject.FindInTree<Text>("TXT_Location");
        uiDpsTxt = gameObject.FindInTree<Text>("TXT_DamagePerSec");
        uiEpsTxt = gameObject.FindInTree<Text>("TXT_ExpPerSec");

        uiAvatarImg = gameObject.FindInTree<Image>("IMG_IconContent");


        Canvas canvas = RootGame.Instance.gameObject.FindInTree<Canvas>("Canvas");
        combatCanvasGroup = RootGame.Instance.gsCombatGo.GetComponent<CanvasGroup>();

        // Each of these four lines recomputes the same rect. Width and height stay float for the
        // texture size and ReadPixels, while x and y are truncated to int offsets.
        screenShotWidth = RectTransformToScreenSpace(RootGame.Instance.ScreenShotAreaGo.GetComponent<RectTransform>()).width;
        screenShotHeight = RectTransformToScreenSpace(RootGame.Instance.ScreenShotAreaGo.GetComponent<RectTransform>()).height;
        screenXOffset = (int)RectTransformToScreenSpace(RootGame.Instance.ScreenShotAreaGo.GetComponent<RectTransform>()).x;
        screenYOffset = (int)RectTransformToScreenSpace(RootGame.Instance.ScreenShotAreaGo.GetComponent<RectTransform>()).y;
    }

    /// <summary>
    /// Builds a rect whose origin is the transform's world position and whose size is the rect size
    /// times lossyScale; a 200 by 100 rect at scale 1.5 gives 300 by 150. The origin is the pivot's
    /// position, so the rect lines up with the area's lower-left corner only when the pivot sits
    /// there.
    /// </summary>
    public static Rect RectTransformToScreenSpace(RectTransform rectTransf)
    {
        Vector2 size = Vector2.Scale(rectTransf.rect.size, rectTransf.lossyScale);
        return new Rect((Vector2)rectTransf.position, size);
    }

    public override void Start()
    {
        base.Start();

        // The flag keeps the first Update from starting a second capture.
        SetScreenshotProcess();
        wasScreenShot = true;
    }

    public void SetScreenshotProcess()
    {
        // The coroutine is started by its name string, so renaming SetScreenshot means changing
        // this string too.
        StartCoroutine("SetScreenshot");
    }

    IEnumerator SetScreenshot()
    {
        // Alpha 0 with interactable off hides the combat UI and blocks its input while the camera
        // is moved and rendered.
        combatCanvasGroup.alpha = 0;
        combatCanvasGroup.interactable = false;
        SwipeDetector.Instance.State = SwipeDetector.EState.Enabled;
        // Teleport-swipes right before the capture. The matching left swipe at the end returns the
        // view, so the two must stay paired.
        SwipeDetector.Instance.Swipe(SwipeDetector.EDirection.ToRight, SwipeDetector.EType.Teleport);
        RootGame.Instance.uiAdvertisingCombatGo.SetActive(false);
        RootGame.Instance.bottomBarGo.gameObject.SetActive(false);

        // RGB24 with no mipmaps. The size is the float area truncated to whole pixels, so 320.7
        // becomes 320.
        Texture2D screenshot = new Texture2D((int)screenShotWidth, (int)screenShotHeight,
                                            TextureFormat.RGB24, false);

        // Get the Main Camera and render also UI only this area from screen
        Camera.main.Render();
        // ReadPixels reads the current render target, so it must follow this wait until the frame
        // has finished rendering.
        yield return new WaitForEndOfFrame();
        // Copies the area starting at the stored offsets into the texture's origin; Apply(false)
        // then uploads it without mipmaps.
        screenshot.ReadPixels(new Rect(screenXOffset, screenYOffset, screenShotWidth, screenShotHeight), 0, 0);
        screenshot.Apply(false);
        Camera.main.targetTexture = null;
        Rect rec = new Rect(0, 0, screenshot.width, screenshot.height);
        // The sprite covers the whole texture, pivots at its centre and uses 100 pixels per unit.
        // The previous capture is released as the new one takes its place.
        if (avatarSpr != null)
        {
            // The texture is destroyed as well as the sprite, because destroying only a sprite
            // leaves the texture it was created from alive.
            Destroy(avatarSpr.texture);
            Destroy(avatarSpr);
        }
        avatarSpr = Sprite.Create(screenshot, rec, new Vector2(0.5f, 0.5f), 100);
        uiAvatarImg.sprite = avatarSpr;
        // The swipe detector is left Disabled after the capture, whatever state it had before.
        SwipeDetector.Instance.Swipe(SwipeDetector.EDirection.ToLeft, SwipeDetector.EType.Teleport);
        SwipeDetector.Instance.State = SwipeDetector.EState.Disabled;
        combatCanvasGroup.alpha = 1;
        combatCanvasGroup.interactable = true;
    }

    public override void Update()
    {
        base.Update();

        // Stats are rewritten every frame, so the labels follow RootGame without any event wiring.
        CheckStats();

        // After a re-enable the flag is false, so one capture starts here and the flag blocks any
        // further capture until the next disable.
        if (!wasScreenShot)
        {
            SetScreenshotProcess();
            wasScreenShot = true;
        }
    }

    void OnDisable()
    {
        wasScreenShot = false;
    }    

    #endregion


    #region [Methods]  

    /// <summary>
    /// Eps shows two decimals, so 3.14159 becomes "3.14"; Dps goes through
    /// ChangeResourceAmountFormat.
    /// </summary>
    void CheckStats()
    {
        uiLevelTxt.text = Level.ToString();
        uiLocationTxt.text = Location;
        uiDpsTxt.text = ChangeResourceAmountFormat(Dps);
        uiEpsTxt.text = Eps.ToString("0.00");
    }

    /// <summary>
    /// Each branch marks one tab as selected and the other three as unselected. A selected tab gets
    /// its enabled sprite for the normal, highlighted, pressed and disabled looks, plus the enabled
    /// text colour. SpriteState is a struct, so the one local value can be reused, because each
    /// assignment to a button's spriteState stores its own copy.
    /// </summary>
    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);

        SpriteState spriteState = new SpriteState();
        if (go.name == "BTN_HeroStatsHead")
        {
            spriteState.disabledSprite = headEnabledSpr;
            spriteState.highlightedSprite = headEnabledSpr;
            spriteState.pressedSprite = headEnabledSpr;
            uiHeadBtn.spriteState = spriteState;
            uiHeadImg.sprite = headEnabledSpr;
            uiHeadTxt.color = enabledTxtColor;

            spriteState.disabledSprite = chestDisabledSpr;
            spriteState.highlightedSprite = chestDisabledSpr;
            spriteState.pressedSprite = chestDisabledSpr;
            uiChestBtn.spriteState = spriteState;
            uiChestImg.sprite = chestDisabledSpr;
            uiChestTxt.color = disabledTxtColor;

            spriteState.disabledSprite = feetDisabledSpr;
            spriteState.highlightedSprite = feetDisabledSpr;
            spriteState.pressedSprite = feetDisabledSpr;
            uiFeetBtn.spriteState = spriteState;
            uiFeetImg.sprite = feetDisabledSpr;
            uiFeetTxt.color = disabledTxtColor;

            spriteState.disabledSprite = handsDisabledSpr;
            spriteState.highlightedSprite = handsDisabledSpr;
            spriteState.pressedSprite = handsDisabledSpr;
            uiHandsBtn.spriteState = spriteState;
            uiHandsImg.sprite = handsDisabledSpr;
            uiHandsTxt.color = disabledTxtColor;

            // The selected tab moves to childCount - 2, for example index 5 of 7 children, which
            // draws it over the other tabs; the others go back to 2, 3 and 4. Each SetSiblingIndex
            // call shifts its neighbours, so this order of calls settles the final layout.
            uiHeadGo.transform.SetSiblingIndex(gameObject.transform.childCount - 2);
            uiChestGo.transform.SetSiblingIndex(2);
            uiFeetGo.transform.SetSiblingIndex(3);
            uiHandsGo.transform.SetSiblingIndex(4);

        }
        else if (go.name == "BTN_HeroStatsChest")
        {
            spriteState.disabledSprite = headDisabledSpr;
            spriteState.highlightedSprite = headDisabledSpr;
            spriteState.pressedSprite = headDisabledSpr;
            uiHeadBtn.spriteState = spriteState;
            uiHeadImg.sprite = headDisabledSpr;
            uiHeadTxt.color = disabledTxtColor;

            spriteState.disabledSprite = chestEnabledSpr;
            spriteState.highlightedSprite = chestEnabledSpr;
            spriteState.pressedSprite = chestEnabledSpr;
            uiChestBtn.spriteState = spriteState;
            uiChestImg.sprite = chestEnabledSpr;
            uiChestTxt.color = enabledTxtColor;

            spriteState.disabledSprite = feetDisabledSpr;
            spriteState.highlightedSprite = feetDisabledSpr;
            spriteState.pressedSprite = feetDisabledSpr;
            uiFeetBtn.spriteState = spriteState;
            uiFeetImg.sprite = feetDisabledSpr;
            uiFeetTxt.color = disabledTxtColor;

            spriteState.disabledSprite = handsDisabledSpr;
            spriteState.highlightedSprite = handsDisabledSpr;
            spriteState.pressedSprite = handsDisabledSpr;
            uiHandsBtn.spriteState = spriteState;
            uiHandsImg.sprite = handsDisabledSpr;
            uiHandsTxt.color = disabledTxtColor;

            uiHeadGo.transform.SetSiblingIndex(2);
            uiChestGo.transform.SetSiblingIndex(gameObject.transform.childCount - 2);
            uiFeetGo.transform.SetSiblingIndex(3);
            uiHandsGo.transform.SetSiblingIndex(4);
        }
        else if (go.name == "BTN_HeroStatsFeet")
        {
            spriteState.disabledSprite = headDisabledSpr;
            spriteState.highlightedSprite = headDisabledSpr;
            spriteState.pressedSprite = headDisabledSpr;
            uiHeadBtn.spriteState = spriteState;
            uiHeadImg.sprite = headDisabledSpr;
            uiHeadTxt.color = disabledTxtColor;

            spriteState.disabledSprite = chestDisabledSpr;
            spriteState.highlightedSprite = chestDisabledSpr;
            spriteState.pressedSprite = chestDisabledSpr;
            uiChestBtn.spriteState = spriteState;
            uiChestImg.sprite = chestDisabledSpr;
            uiChestTxt.color = disabledTxtColor;

            spriteState.disabledSprite = feetEnabledSpr;
            spriteState.highlightedSprite = feetEnabledSpr;
            spriteState.pressedSprite = feetEnabledSpr;
            uiFeetBtn.spriteState = spriteState;
            uiFeetImg.sprite = feetEnabledSpr;
            uiFeetTxt.color = enabledTxtColor;

            spriteState.disabledSprite = handsDisabledSpr;
            spriteState.highlightedSprite = handsDisabledSpr;
            spriteState.pressedSprite = handsDisabledSpr;
            uiHandsBtn.spriteState = spriteState;
            uiHandsImg.sprite = handsDisabledSpr;
            uiHandsTxt.color = disabledTxtColor;

            uiHeadGo.transform.SetSiblingIndex(2);
            uiChestGo.transform.SetSiblingIndex(3);
            uiFeetGo.transform.SetSiblingIndex(gameObject.transform.childCount - 2);
            uiHandsGo.transform.SetSiblingIndex(4);
        }
        else if (go.name == "BTN_HeroStatsHands")
        {
            spriteState.disabledSprite = headDisabledSpr;
            spriteState.highlightedSprite = headDisabledSpr;
            spriteState.pressedSprite = headDisabledSpr;
            uiHeadBtn.spriteState = spriteState;
            uiHeadImg.sprite = headDisabledSpr;
            uiHeadTxt.color = disabledTxtColor;

            spriteState.disabledSprite = chestDisabledSpr;
            spriteState.highlightedSprite = chestDisabledSpr;
            spriteState.pressedSprite = chestDisabledSpr;
            uiChestBtn.spriteState = spriteState;
            uiChestImg.sprite = chestDisabledSpr;
            uiChestTxt.color = disabledTxtColor;

            spriteState.disabledSprite = feetDisabledSpr;
            spriteState.highlightedSprite = feetDisabledSpr;
            spriteState.pressedSprite = feetDisabledSpr;
            uiFeetBtn.spriteState = spriteState;
            uiFeetImg.sprite = feetDisabledSpr;
            uiFeetTxt.color = disabledTxtColor;

            spriteState.disabledSprite = handsEnabledSpr;
            spriteState.highlightedSprite = handsEnabledSpr;
            spriteState.pressedSprite = handsEnabledSpr;
            uiHandsBtn.spriteState = spriteState;
            uiHandsImg.sprite = handsEnabledSpr;
            uiHandsTxt.color = enabledTxtColor;

            uiHeadGo.transform.SetSiblingIndex(2);
            uiChestGo.transform.SetSiblingIndex(3);
            uiFeetGo.transform.SetSiblingIndex(4);
            uiHandsGo.transform.SetSiblingIndex(gameObject.transform.childCount - 2);
        }
        // The click plays for any button routed here, whether or not one of the four branches
        // matched.
        AudioHandler.Instance.PlaySound(ESoundType.HardClick);
    }
    #endregion


    #region [Interface]

    /// <summary>
    /// Read live from RootGame on every access; nothing is cached here.
    /// </summary>
    public int Level { get { return RootGame.Instance.Hero.Level; } }
    public string Location { get { return RootGame.Instance.City.CurrentCityName; } }
    public double Dps { get { return RootGame.Instance.DPS; } }
    public double Eps { get { return RootGame.Instance.EPS; } }

    #endregion
}
