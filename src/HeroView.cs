/*
 * Sets the sprites of a hero figure made of fourteen images, which are the head, the body and
 * three segments for each hand and leg. The sprites come from public fields set in the Inspector.
 * Awake finds the images by child name, and SetView copies the sprites over once.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroView : BaseBehaviour
{
    Image headImg;
    Image bodyImg;

    Image handRight1Img;
    Image handRight2Img;
    Image handRight3Img;

    Image handLeft1Img;
    Image handLeft2Img;
    Image handLeft3Img;

    Image legRight1Img;
    Image legRight2Img;
    Image legRight3Img;

    Image legLeft1Img;
    Image legLeft2Img;
    Image legLeft3Img;

    /// <summary>
    /// Public so they can be set in the Inspector; each is copied into the image with the matching
    /// name.
    /// </summary>
    public Sprite headSpr;
    public Sprite bodySpr;

    public Sprite handRight1Spr;
    public Sprite handRight2Spr;
    public Sprite handRight3Spr;

    public Sprite handLeft1Spr;
    public Sprite handLeft2Spr;
    public Sprite handLeft3Spr;

    public Sprite legRight1Spr;
    public Sprite legRight2Spr;
    public Sprite legRight3Spr;

    public Sprite legLeft1Spr;
    public Sprite legLeft2Spr;
    public Sprite legLeft3Spr;

    /// <summary>
    /// Set by the first SetView call; after that every call returns without touching the images.
    /// </summary>
    bool heroViewWasSet;


    #region [Rubics]   

    public override void Awake()
    {
        base.Awake();

        // Each lookup name must match the child object's name exactly, including "HandRigh1"
        // below.
        headImg = gameObject.FindInTree<Image>("Head");
        bodyImg = gameObject.FindInTree<Image>("Body");

        handRight1Img = gameObject.FindInTree<Image>("HandRigh1");
        handRight2Img = gameObject.FindInTree<Image>("HandRight2");
        handRight3Img = gameObject.FindInTree<Image>("HandRight3");

        handLeft1Img = gameObject.FindInTree<Image>("HandLeft1");
        handLeft2Img = gameObject.FindInTree<Image>("HandLeft2");
        handLeft3Img = gameObject.FindInTree<Image>("HandLeft3");

        legRight1Img = gameObject.FindInTree<Image>("LegRight1");
        legRight2Img = gameObject.FindInTree<Image>("LegRight2");
        legRight3Img = gameObject.FindInTree<Image>("LegRight3");

        legLeft1Img = gameObject.FindInTree<Image>("LegLeft1");
        legLeft2Img = gameObject.FindInTree<Image>("LegLeft2");
        legLeft3Img = gameObject.FindInTree<Image>("LegLeft3");
    }

    /// <summary>
    /// Sprites assigned to the public fields after the first call are not shown, since later calls
    /// do nothing. Call it only after Awake has cached the images.
    /// </summary>
    public void SetView()
    {
        if (!heroViewWasSet)
        {
            headImg.sprite = headSpr;
            bodyImg.sprite = bodySpr;

            handRight1Img.sprite = handRight1Spr;
            handRight2Img.sprite = handRight2Spr;
            handRight3Img.sprite = handRight3Spr;

            handLeft1Img.sprite = handLeft1Spr;
            handLeft2Img.sprite = handLeft2Spr;
            handLeft3Img.sprite = handLeft3Spr;

            legRight1Img.sprite = legRight1Spr;
            legRight2Img.sprite = legRight2Spr;
            legRight3Img.sprite = legRight3Spr;

            legLeft1Img.sprite = legLeft1Spr;
            legLeft2Img.sprite = legLeft2Spr;
            legLeft3Img.sprite = legLeft3Spr;

            heroViewWasSet = true;
        }
    }

    #endregion
}
