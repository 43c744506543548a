/*
 * Controls which top-bar buttons are shown. The Skill state shows skill trainers, upgrades and
 * sages, while Combat shows weapons, partners and boosters instead. The constructor finds the six
 * buttons under RootGame.Instance.topBarGo by name. SaveState and LoadSaveState let a caller
 * remember a state and return to it.
 */
using UnityEngine;

public class TopBar
{
	#region Nested Types
	
	public enum Estate
	{
		Skill,
		Combat
	}
	
	#endregion
	
	#region Properties
	
	public Estate State
	{
		get { return mState; }
		set
		{
			if (value == Estate.Skill)
			{
				weaponsGo.SetActive (false);
				partnersGo.SetActive (false);
				boostersGo.SetActive (false);
				skillTrainersGo.SetActive (true);
				upgradesGo.SetActive (true);
				sagesGo.SetActive (true);
			}
			else if (value == Estate.Combat)
			{
				weaponsGo.SetActive (true);
				partnersGo.SetActive (true);
				boostersGo.SetActive (true);
				skillTrainersGo.SetActive (false);
				upgradesGo.SetActive (false);
				sagesGo.SetActive (false);
			}
			
			// Each assignment also records the previous state, so mSaveState changes even without
			// a SaveState call. After any later assignment, LoadSaveState returns to the state
			// just before it.
			mSaveState = mState;
			mState = value;
		}
	}
	
	#endregion
	
	#region Constructors
	
	public TopBar ()
	{
		GameObject topBarGo = RootGame.Instance.topBarGo;
		weaponsGo = topBarGo.FindInTree ("BTN_Weapons");
		partnersGo = topBarGo.FindInTree ("BTN_Partners");
		boostersGo = topBarGo.FindInTree ("BTN_Boosters");
		skillTrainersGo = topBarGo.FindInTree ("BTN_SkillTrainersTB");
		upgradesGo = topBarGo.FindInTree ("BTN_UpgradesTB");
		sagesGo = topBarGo.FindInTree ("BTN_SagesTB");
	}
	
	#endregion
	
	#region Methods
	
	public void SaveState ()
	{
		mSaveState = State;
	}
	
	public void LoadSaveState ()
	{
		State = mSaveState;
	}
	
	#endregion
	
	#region Fields
	
	/// <summary>
	/// Until State is first assigned this reads Skill, while the buttons keep whatever visibility
	/// the scene gave them.
	/// </summary>
	private Estate mState;
	private Estate mSaveState;
	
	private GameObject weaponsGo;
	private GameObject partnersGo;
	private GameObject boostersGo;
	private GameObject skillTrainersGo;
	private GameObject upgradesGo;
	private GameObject sagesGo;
	
	#endregion
}
