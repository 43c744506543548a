/*
 * At startup, deactivates the FloorAdded child on tablets and then shifts the floor vertically by
 * 260 units times the screen's vertical correction factor. Unlike the root corrections, it looks
 * up its RectTransform in Start rather than Awake.
 */
using UnityEngine;

public class FloorCorrection : BaseBehaviour, IScreenCorrection
{
    GameObject floorAdditionalGo;
    RectTransform rectTransf;

    public override void Start()
    {
        base.Start();

        rectTransf = gameObject.GetComponent<RectTransform>();
        floorAdditionalGo = gameObject.FindInTree("FloorAdded");

        if (RootGame.Instance.ScreenInfo.IsTablet)
		{
			DeactivateGameObjects(floorAdditionalGo);
		}

        // This applies on tablets too, after the child is hidden. A factor of 0.5 adds 130 units.
        rectTransf.anchoredPosition = new Vector2(rectTransf.anchoredPosition.x,
                                        rectTransf.anchoredPosition.y + OffsetYPosition * RootGame.Instance.ScreenInfo.ScreenYOffsetCorrection);
    }

    public float OffsetYPosition
    {
        get { return 260; }
    }
}
