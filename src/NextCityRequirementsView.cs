/*
 * Popup telling how much more total experience the next city needs. Activate finds the text once,
 * shows the popup and fills it. After that, each CurrencyTotalExpChanged event refreshes the text
 * while the popup is visible, or hides it once TotalExp reaches the requirement. A pause hides it
 * too.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextCityRequirementsView : BaseBehaviour 
{
	Text txtNextCityRequirements;

	public override void Start()
	{
		base.Start();

		RootGame.Instance.OnAction += HandleOnAction;
	}

	public override void OnApplicationPause(bool paused)
	{
		base.OnApplicationPause(paused);

		gameObject.SetActive(false);
	}

	void HandleOnAction(object sender, GameActionArgs e)
	{
		if (e.Message == EMessage.CurrencyTotalExpChanged)
		{
			if (gameObject.activeSelf)
			{
				if (RootGame.Instance.TotalExp < RootGame.Instance.City.ExpRequirementForNextCity)
					UpdateNextCityRequirementsText();
				else
					Deactivate();
			}
		}
	}

	void UpdateNextCityRequirementsText()
	{
		// Example: a requirement of 1000 with TotalExp 250 shows 750, formatted with the "0"
		// pattern.
		txtNextCityRequirements.text = string.Format("To advance to the next city\n<color=#E3B700FF>{0}</color>\nyou need to earn <color=#E3B700FF>{1}</color>\nmore skill building experience.", RootGame.Instance.City.NextCityName, ChangeResourceAmountFormat(RootGame.Instance.City.ExpRequirementForNextCity - RootGame.Instance.TotalExp, "0"));
	}

	public void Activate()
	{
		if (!txtNextCityRequirements)
			txtNextCityRequirements = gameObject.FindInTree<Text>("TXT_NextCityRequirements");
		gameObject.SetActive(true);
		UpdateNextCityRequirementsText();
	}

	public void Deactivate()
	{
		gameObject.SetActive(false);
	}
}
