/*
 * Fills a section header's title and description from its GameObject name once at Start. It tests
 * the substrings SkillTrainers, Partners and Weapons in that order, so the first match wins; a
 * name matching none leaves both Text fields unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextTitle : MonoBehaviour
{

	#region UI Variables X
	public Text uiTitleNameTxt;
	public Text uiTitleDescriptionTxt;
	#endregion

	private void Start()
	{
		if (gameObject.name.Contains("SkillTrainers"))
		{
            uiTitleNameTxt.text = "SKILL TRAINERS";
            uiTitleDescriptionTxt.text = "Hire skill trainers to automate your learning speed.";
        }
        else if (gameObject.name.Contains("Partners"))
        {
            uiTitleNameTxt.text = "PARTNERS";
            uiTitleDescriptionTxt.text = "Hire and upgrade your partners to help you fight the enemy.";
        }
        else if (gameObject.name.Contains("Weapons"))
        {
            uiTitleNameTxt.text = "WEAPONS";
            uiTitleDescriptionTxt.text = "Upgrade your weapons for maximum damage output.";
        }
	}
}
