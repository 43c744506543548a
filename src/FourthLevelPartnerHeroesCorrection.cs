/*
 * Gives ScreenCorrection a vertical-only offset of 120, which is scaled by each screen-ratio
 * offset message.
 */
using UnityEngine;

public class FourthLevelPartnerHeroesCorrection : ScreenCorrection
{
    public override float OffsetXPosition
    {
        get { return 0; }
    }

    public override float OffsetYPosition
    {
        get { return 120; }
    }
}
