/*
 * Makes a RawImage's texture appear to slide by moving its UV rect offset each frame at
 * offsetSpeed, while keeping the rect size at one.
 */
#region Using Statements

using UnityEngine;
using UnityEngine.UI;

#endregion

/// <summary>
/// Progress bar animated for the chapter screen.
/// </summary>
public class ProgressBarAnimated : BaseBehaviour
{
    #region Fields

    [SerializeField]
    private Vector2 offsetSpeed;
    private RawImage rawImage;

    #endregion // Fields

    #region BaseBehaviour

    private void Start()
    {
        rawImage = GetComponent<RawImage>();
    }

    private void Update()
    {
        // The offset comes from total game time, not from an accumulated delta. For example, a
        // speed of (0.5, 0) at 4 seconds gives an offset of (2, 0).
        Vector2 offset = Time.time * offsetSpeed;
        rawImage.uvRect = new Rect(offset, Vector2.one);
    }

    #endregion // BaseBehaviour
}
