/*
 * Builds the SkillTrainers scroll with its title and one element per SkillTrainer.EType, with Hire
 * and Skills buttons wired to SkillTrainersManager. Trainer models are added only when sTrainList
 * is empty, and the count is then recorded.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkillTrainersCreator : GameElementsCreator 
{
	public override void Create()
	{
		GameObject trainerSkillsScroll = CreateScroll ("SkillTrainers", RootGame.Instance.skillTrainersGo);

		CreateTextTitle ("SkillTrainers", RootGame.Instance.scrollContent, trainerSkillsScroll);
		
		foreach (SkillTrainer.EType type in Enum.GetValues(typeof(SkillTrainer.EType)))
		{
			CreateGameObjects((int)type);
		}

		if (RootGame.Instance.sTrainList.Count == 0)
		{
			foreach (SkillTrainer.EType type in Enum.GetValues(typeof(SkillTrainer.EType)))
			{
				RootGame.Instance.sTrainList.Add(new SkillTrainer(type));
			}
		}
		
		RootGame.Instance.SKILL_TRAINERS_COUNT = RootGame.Instance.sTrainList.Count;
	}

	/// <summary>
	/// Each lambda captures its own button local, so each click passes that button's own object to
	/// OnProcessUI.
	/// </summary>
	protected override void CreateGameObjects(int typeNumb)
	{
		CreateGameElements("EL_", "SkillTrainer", ((SkillTrainer.EType)typeNumb).ToString(), RootGame.Instance.scrollContent);

		var trainerGo = RootGame.Instance.scrollContent.FindInTree ("EL_" + (SkillTrainer.EType)typeNumb);

		Button skillTrainerHireBtn = trainerGo.FindInTree<Button>("BTN_" + (SkillTrainer.EType)typeNumb + "Hire");
		skillTrainerHireBtn.onClick.AddListener (() => RootGame.SkillTrainersManager.OnProcessUI (skillTrainerHireBtn.gameObject));

		Button uiSkillTrainerSkillsBtn = trainerGo.FindInTree<Button>("BTN_" + (SkillTrainer.EType)typeNumb + "Skills");
		uiSkillTrainerSkillsBtn.onClick.AddListener(() => RootGame.SkillTrainersManager.OnProcessUI(uiSkillTrainerSkillsBtn.gameObject));
	}
}
