/*
 * One serializable trophy row with a type string, a goal and a reward, each behind an
 * ExposeProperty wrapper. Unlike TrophiesACData, the goal is text and the reward is a double.
 */
using UnityEngine;

[System.Serializable]
public class TrophiesCTData
{
	[SerializeField] private string type;
	[ExposeProperty]
	public string TYPE
	{
		get { return type; }
		set { type = value; }
	}
	[SerializeField] private string goal;
	[ExposeProperty]
	public string GOAL
	{
		get { return goal; }
		set { goal = value; }
	}
	[SerializeField] private double reward;
	[ExposeProperty]
	public double REWARD
	{
		get { return reward; }
		set { reward = value; }
	}
}
