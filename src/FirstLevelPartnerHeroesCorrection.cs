/*
 * Gives ScreenCorrection a vertical-only offset of 40, which is scaled whenever a screen-ratio
 * offset message arrives.
 */
using UnityEngine;

public class FirstLevelPartnerHeroesCorrection : ScreenCorrection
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
