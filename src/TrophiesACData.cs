/*
 * One serializable trophy row holding a type string, an integer goal and a reward string, each
 * behind an upper-case ExposeProperty wrapper.
 */
using UnityEngine;

[System.Serializable]
public class TrophiesACData
{
	[SerializeField] private string type;
	[ExposeProperty]
	public string TYPE
	{
		get { return type; }
		set { type = value; }
	}
	[SerializeField] private int goal;
	[ExposeProperty]
	public int GOAL
	{
		get { return goal; }
		set { goal = value; }
	}
	[SerializeField] private string reward;
	[ExposeProperty]
	public string REWARD
	{
		get { return reward; }
		set { reward = value; }
	}
}
