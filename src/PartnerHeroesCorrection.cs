/*
 * Gives ScreenCorrection a horizontal-only offset of -120, which moves the element left for a
 * positive ratio factor.
 */
using UnityEngine;

public class PartnerHeroesCorrection : ScreenCorrection
{
    public override float OffsetYPosition
    {
        get { return 0; }
    }

    public override float OffsetXPosition
    {
        get { return -120; }
    }
}
