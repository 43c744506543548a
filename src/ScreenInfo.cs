/*
 * Measures the screen's height-to-width ratio in Awake and derives two values from it: a scale
 * multiplier and a vertical offset correction. Start sends both through the game root, and
 * NotifyChanges can send them again at any time.
 */
using UnityEngine;

public class ScreenInfo : BaseBehaviour
{
	public float ScreenRatioScaleMultiplier
	{
		get;
		set;
	}

	public float ScreenYOffsetCorrection
	{
		get;
		set;
	}

	private float mNormalScreenRatio;
	private float mRealScreenRatio;

	public override void Awake ()
	{
		base.Awake ();

		// Reference ratio: any screen at least this tall relative to its width gets a multiplier
		// of 1.
		mNormalScreenRatio = 1.7791667f;
		mRealScreenRatio = (float)Screen.height / (float)Screen.width;

		// Example: a 1536x2048 portrait screen has a ratio of 1.333, which gives 1.333 / 1.779 ≈
		// 0.75.
		ScreenRatioScaleMultiplier = Mathf.Clamp (mRealScreenRatio / mNormalScreenRatio, 0.0F, 1.0F);

		float scaleLoss = 1.0F - ScreenRatioScaleMultiplier;
		float fullOffsetScaleLoss = 0.25F;

		// A multiplier of 0.75 loses 0.25, which already reaches the full correction of 1. A loss
		// of 0.1 gives 0.4.
		ScreenYOffsetCorrection = Mathf.Clamp (scaleLoss / fullOffsetScaleLoss, 0.0F, 1.0F);
	}

	public override void Start ()
	{
		base.Start ();

		NotifyChanges ();
	}

	public void NotifyChanges ()
	{
		RootGame.Instance.Notify (EMessage.ScreenRatioScaleCorrections, ScreenRatioScaleMultiplier);
		RootGame.Instance.Notify (EMessage.ScreenRatioOffsetCorrections, ScreenYOffsetCorrection);
	}

	public bool IsTablet
	{
		// With the 0.75 example the screen counts as a tablet; 0.9 would not.
		get { return ScreenRatioScaleMultiplier < 0.87F; }
	}
}
