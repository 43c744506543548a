/*
 * Shifts this element vertically once in Start by 180 units times the screen's vertical correction
 * factor. It then listens to game actions and rescales itself whenever a screen-ratio scale
 * correction arrives, with the factor carried in the message data.
 */
using UnityEngine;

public class HeroInfoCorrection : BaseBehaviour, IScreenCorrection
{
    private RectTransform rectTransf;

    public override void Awake()
    {
        base.Awake();
        rectTransf = GetComponent<RectTransform>();
    }

    public override void Start()
    {
        base.Start();
        // Subscribing in Start means that scale messages sent before Start are missed.
        RootGame.Instance.OnAction += HandleOnAction; 

        rectTransf.anchoredPosition = new Vector2(rectTransf.anchoredPosition.x,
                                        rectTransf.anchoredPosition.y + OffsetYPosition * RootGame.Instance.ScreenInfo.ScreenYOffsetCorrection);
    }

    void HandleOnAction(object sender, GameActionArgs e)
    {
        if (e.Message == EMessage.ScreenRatioScaleCorrections)
        {
            // The current scale is multiplied rather than replaced, so two messages of 0.9 leave
            // the element at 0.81 of its size.
            gameObject.transform.localScale = new Vector2(gameObject.transform.localScale.x * (float)e.Data, 
                                                          gameObject.transform.localScale.y * (float)e.Data);
        }
    }

    public float OffsetYPosition
    {
        get { return 180; }
    }
}
