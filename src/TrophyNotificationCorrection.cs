/*
 * Gives ScreenCorrection a vertical-only offset of 110, which is scaled by each screen-ratio
 * offset message.
 */
using UnityEngine;

public class TrophyNotificationCorrection : ScreenCorrection
{ 
    public override float OffsetXPosition
    {
        get { return 0; }
    }

    public override float OffsetYPosition
    {
        get { return 110; }
    }
}
