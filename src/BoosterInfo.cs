/*
 * Keeps booster sprite assets in a static instance set in Awake; Instance stays null until some
 * BoosterInfo has awoken.
 */
using UnityEngine;

public class BoosterInfo : BaseBehaviour
{
	private static BoosterInfo mInstance;

	public Sprite uiEnabledSpr;
	public Sprite uiDisabledSpr;
	public Sprite uiPressedSpr;
	public Sprite[] boosterEnabledIcons;
	public Sprite[] boosterDisabledIcons;

	public override void Awake()
	{
		base.Awake();

		mInstance = this;
	}

	public static BoosterInfo Instance
	{
		get { return mInstance; }
		set { mInstance = value; }
	}
}
