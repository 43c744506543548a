/*
 * Confirmation panel for wiping all progress. Yes sends a game_reset analytics event with the
 * current stage, city name and city level. It then deletes every PlayerPrefs key, swaps the panel
 * to its resetting message and reloads the Game scene. No and Exit only hide the panel, as does an
 * application pause.
 */
using UnityEngine;
using UnityEngine.UI;
using garnevel.analytics;

public class ResetProgressView : BaseBehaviour
{
	[SerializeField, Header("GameObjects")]
	private GameObject txtTitleGo;
	[SerializeField]
	private GameObject txtResettingGo;
	[SerializeField]
	private GameObject btnExitGo;
	[SerializeField]
	private GameObject buttonsYesNoGo;

	[SerializeField, Header("Buttons")]
	private Button btnYes;
	[SerializeField]
	private Button btnNo;
	[SerializeField]
	private Button btnExit;

	public override void OnProcessUI(GameObject go)
	{
		base.OnProcessUI(go);

		if (go.name == btnYes.name)
		{
			// Sent before DeleteAll so the values still describe the progress being wiped.
			AnalyticsEvents.Send("game_reset", new[]
			{
				"stage_level", "city_name", "city_level"
			}, new object[]
			{
				RootGame.Instance.Enemy.Stage,
				RootGame.Instance.City.CurrentCityName,
				RootGame.Instance.City.Level
			});

			PlayerPrefs.DeleteAll();
			// The boosters' effects are static and would outlive the reload.
			Booster.ResetMultipliers();
			// Hiding the buttons leaves nothing to press again while the scene reloads.
			txtTitleGo.SetActive(false);
			txtResettingGo.SetActive(true);
			btnExitGo.SetActive(false);
			buttonsYesNoGo.SetActive(false);
			AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1f);
			RootGame.Instance.LoadLevel("Game");
		}
		else if (go.name == btnNo.name)
		{
			Deactivate();
			AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1f);
		}
		else if (go.name == btnExit.name)
		{
			Deactivate();
			AudioHandler.Instance.PlaySound(ESoundType.HardClick, 1f);
		}
	}

	public override void OnApplicationPause(bool paused)
	{
		base.OnApplicationPause(paused);

		gameObject.SetActive(false);
	}

	public void Activate()
	{
		gameObject.SetActive(true);
	}

	public void Deactivate()
	{
		gameObject.SetActive(false);
	}
}
