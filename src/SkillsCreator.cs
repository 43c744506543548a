/*
 * Builds the "Skilles" scroll with a CanvasGroup and one element per Skill.EType, with no title
 * and no button wiring. It then adds Skill models only if sList is empty.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkillsCreator : GameElementsCreator
{
	private GameObject scrollSkillsGo;

	public override void Create()
	{
		scrollSkillsGo = CreateScroll ("Skilles", RootGame.Instance.skillesGo);
		scrollSkillsGo.AddComponent<CanvasGroup>();

		foreach (Skill.EType type in Enum.GetValues(typeof(Skill.EType)))
		{
			CreateGameObjects((int)type);
		}

		if (RootGame.Instance.sList.Count == 0)
		{
			foreach (Skill.EType type in Enum.GetValues(typeof(Skill.EType)))
			{
				RootGame.Instance.sList.Add(new Skill(type));	
			}
		}
		
		RootGame.Instance.SKILLS_COUNT = RootGame.Instance.sList.Count;

		// scrollContent was just set by CreateScroll above, so this moves the skills list content
		// back to the origin.
		RootGame.Instance.scrollContent.GetComponent<RectTransform> ().localPosition = new Vector2 (0f, 0f);
	}

	protected override void CreateGameObjects(int typeNumb)
	{
		CreateGameElements("EL_", "Skill", ((Skill.EType)typeNumb).ToString(), RootGame.Instance.scrollContent);
	}
}
