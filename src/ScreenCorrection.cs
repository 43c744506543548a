using UnityEngine;

/// <summary>
/// Base class for elements that move only when a screen-ratio offset message arrives, not at Start.
/// </summary>
public abstract class ScreenCorrection : BaseBehaviour, IScreenCorrection
{
    private RectTransform rectTransf;
    private Vector2 startPosition;

    public abstract float OffsetXPosition { get; }
    public  abstract float OffsetYPosition { get; }

    public override void Start()
    {
        base.Start();

        rectTransf = GetComponent<RectTransform>();
        startPosition = rectTransf.anchoredPosition;
        RootGame.Instance.OnAction += HandleOnAction;
    }

    void HandleOnAction(object sender, GameActionArgs e)
    {
        if (e.Message == EMessage.ScreenRatioOffsetCorrections)
        {
            // Starts from the position at Start, so repeated messages replace the offset instead of
            // adding to it. Example: a factor of 0.5 with X of -120 moves the element 60 left.
            rectTransf.anchoredPosition = new Vector2(startPosition.x + OffsetXPosition * (float)e.Data, 
                                                      startPosition.y + OffsetYPosition * (float)e.Data);
        }
    }
}
