/*
 * Switches the skill building between its panels, all held as objects on RootGame.Instance.
 * Setting State hides every panel and the promo-code reader and shows the top bar. It then shows
 * the one object for the new value, stores the value and posts SkillBuildingStateChanged. The
 * constructor sets Skilles, so those objects must exist before a SkillBuilding is created.
 */
using UnityEngine;

public class SkillBuilding 
{
	#region Constants & Enums
	
	public enum EState
	{
		Skilles,
		SkillTrainers,
		Trophies,
		Sages,
		Partners,
		Weapons,
		Boosters,
		Upgrades,
		Depot,
		HeroStats,
		Settings,
		/// <summary>
		/// Rewards has no panel of its own; it shows the promo-code reader view instead.
		/// </summary>
		Rewards
	}
	
	#endregion
	
	#region Properties
	
	public EState State
	{
		get { return mState; }
		set
		{
			// Hiding everything first means only the object for the new state is left visible,
			// even when the same state is set twice.
			RootGame.Instance.skillesGo.SetActive (false);
			RootGame.Instance.skillTrainersGo.SetActive (false);
			RootGame.Instance.trophiesGo.SetActive (false);
			RootGame.Instance.sagesGo.SetActive (false);
			RootGame.Instance.partnersGo.SetActive (false);
			RootGame.Instance.weaponsGo.SetActive (false);
			RootGame.Instance.boostersGo.SetActive (false);
			RootGame.Instance.upgradesGo.SetActive (false);
			RootGame.Instance.depotGo.SetActive (false);
			RootGame.Instance.heroStatsGo.SetActive (false);
			RootGame.Instance.settingsGo.SetActive (false);
			
			RootGame.Instance.promoCodeReaderViewGo.SetActive (false);
			RootGame.Instance.topBarGo.SetActive (true);
			
			if (value == EState.Skilles)
				RootGame.Instance.skillesGo.SetActive (true);
			else if (value == EState.SkillTrainers)
				RootGame.Instance.skillTrainersGo.SetActive (true);
			else if (value == EState.Trophies)
				RootGame.Instance.trophiesGo.SetActive (true);
			else if (value == EState.Sages)
				RootGame.Instance.sagesGo.SetActive (true);
			else if (value == EState.Partners)
				RootGame.Instance.partnersGo.SetActive (true);
			else if (value == EState.Weapons)
				RootGame.Instance.weaponsGo.SetActive (true);
			else if (value == EState.Boosters)
			{
				RootGame.Instance.boostersGo.SetActive (true);
				
				// Gold is written back unchanged, which still runs its setter each time Boosters
				// is entered.
				RootGame.Instance.Gold = RootGame.Instance.Gold;
			}
			else if (value == EState.Upgrades)
				RootGame.Instance.upgradesGo.SetActive (true);
			else if (value == EState.Depot)
				RootGame.Instance.depotGo.SetActive (true);
			else if (value == EState.HeroStats)
				RootGame.Instance.heroStatsGo.SetActive (true);
			else if (value == EState.Settings)
			{
				RootGame.Instance.settingsGo.SetActive (true);
				// Settings is the only state that also hides the top bar.
				RootGame.Instance.topBarGo.SetActive (false);	
			}
			else if (value == EState.Rewards)
				RootGame.Instance.promoCodeReaderViewGo.SetActive (true);
			
			// The value is stored before the notification, so handlers of
			// SkillBuildingStateChanged see the new state.
			mState = value;
			
			RootGame.Instance.Notify (EMessage.SkillBuildingStateChanged);
		}
	}
	
	#endregion
	
	#region Constructors
	
	public SkillBuilding ()
	{
		// Going through the setter rather than the field also applies the panel visibility at
		// construction.
		State = EState.Skilles;
	}
	
	#endregion
	
	#region Fields
	
	private EState mState;
	
	#endregion
}
