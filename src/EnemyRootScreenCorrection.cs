/*
 * Moves this UI element vertically once at startup by 230 units times the screen's vertical
 * correction factor. The RectTransform is cached in Awake so that Start can use it.
 */
using UnityEngine;

public class EnemyRootScreenCorrection : BaseBehaviour, IScreenCorrection
{
    RectTransform rectTransf;

    public override void Awake()
    {
        base.Awake();
        rectTransf = GetComponent<RectTransform>();
    }

    public override void Start()
    {
        base.Start();

        // The offset is added to the current position only once, so a factor of 0.5 raises the
        // element by 115 units.
        rectTransf.anchoredPosition = new Vector2(rectTransf.anchoredPosition.x,
                                        rectTransf.anchoredPosition.y + OffsetYPosition * RootGame.Instance.ScreenInfo.ScreenYOffsetCorrection);
    }

    public float OffsetYPosition
    {
        get { return 230; }
    }
}
