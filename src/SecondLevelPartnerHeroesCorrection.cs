/*
 * Gives ScreenCorrection a vertical-only offset of 40, which is scaled by each screen-ratio offset
 * message.
 */
using UnityEngine;

public class SecondLevelPartnerHeroesCorrection : ScreenCorrection
{
    public override float OffsetXPosition
    {
        get { return 0; }
    }

    public override float OffsetYPosition
    {
        get { return 40; }
    }
}
