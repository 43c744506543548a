/*
 * Holds a trophy reward that, when applied, adds a fixed number of platinum bars to RootGame. The
 * goal appears only in ToString, which also logs its text.
 */
using System;

[Serializable]
public class TrophyTtEffect
{
	private readonly TrophyTT.EType trophyType;
	private readonly double mGoal;
	private readonly double mPbRewardNumb;

	public string EffectName 
	{
		get 
		{
             return "Get " + mPbRewardNumb;
        }
	}

	public TrophyTtEffect(TrophyTT.EType type, double goal, double pbRewardNumb)
	{
		trophyType = type;
		mGoal = goal;
		mPbRewardNumb = pbRewardNumb;
	}
		
	
	/// <summary>
	/// Each call adds the reward again, so applying it twice pays twice.
	/// </summary>
	public void MakeEffect()
	{
		GetReward ();
	}

	private void GetReward()
	{
			RootGame.Instance.PlatinumBars += mPbRewardNumb;
	}

	public override string ToString()
	{
		string log = "PB Reward Number =" + mPbRewardNumb + 
			"; trophyType =" + trophyType +
			" ; goal =" + mGoal;

		UnityEngine.Debug.Log (log);
		return log;
	}
}
