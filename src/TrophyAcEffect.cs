/*
 * Applies one trophy reward to skills. The "Speed" effect doubles learning speed through each
 * target's trophy divider, and any other effect string multiplies trophy profit by the given
 * factor. The All type targets every skill; any other type uses its enum value as the skill index.
 */
using System;

[Serializable]
public class TrophyAcEffect
{
	private readonly string mEffect;
	private readonly double mMultiplier;
	private readonly TrophyAC.EType mTrophyType;

	/// <summary>
	/// Speed labels always read x2 because IncreaseSpeed uses a fixed factor of 2 and ignores
	/// mMultiplier.
	/// </summary>
	public string EffectName 
	{
		get 
		{
			if (mEffect == "Speed")
				return RootGame.Instance.GetElementNameFromEnum(mTrophyType.ToString(), false) + " Speed x2";
			else
				return RootGame.Instance.GetElementNameFromEnum(mTrophyType.ToString(), false) + " Profit x" + mMultiplier;
		}
	}

	public TrophyAcEffect(string effect, double multiplier, TrophyAC.EType type)
	{
		mEffect = effect;
		mMultiplier = multiplier;
		mTrophyType = type;
	}
		
	
	public void MakeEffect()
	{
		if (mEffect == "Speed")
			IncreaseSpeed ();
		else
			IncreaseProfit (mMultiplier);
	}

	public void IncreaseSpeed()
	{
		if (mTrophyType == TrophyAC.EType.All)
		{
			for (int i = 0; i < RootGame.Instance.SKILLS_COUNT; i++)
				RootGame.Instance.sList[i].IncreaseTrophiesLearningTimeDivider(2f);
		}
		else
		{
			RootGame.Instance.sList[(int)mTrophyType].IncreaseTrophiesLearningTimeDivider(2f);
		}
	}

	public void IncreaseProfit(double multiplier)
	{
		if (mTrophyType == TrophyAC.EType.All)
		{
			for (int i = 0; i < RootGame.Instance.SKILLS_COUNT; i++)
				RootGame.Instance.sList[i].trophiesProfitMultiplier *= multiplier;
		}
		else
		{
			RootGame.Instance.sList[(int)mTrophyType].trophiesProfitMultiplier *= multiplier;
		}
	}

	/// <summary>
	/// Also writes the text to the Unity log on every call.
	/// </summary>
	public override string ToString()
	{
		string log = "effect =" + mEffect + 
			"; multiplier =" + mMultiplier +
			"; trophyType =" + mTrophyType;

		UnityEngine.Debug.Log (log);
		return log;
	}
}
