/*
 * Confirmation dialog for moving on to the next city, shown by Activate. Every button and any
 * application pause hide it again. Yes posts a game message chosen by the current city level,
 * while No and Exit only close the dialog with different click sounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class GotoNextCityView : BaseBehaviour
{
	#region Overrides

	public override void OnProcessUI (GameObject go)
	{
		base.OnProcessUI (go);

		// Buttons are told apart by GameObject name, compared against the serialized references.
		if (go.name == btnYes.name)
		{
			Deactivate ();

			AudioHandler.Instance.PlaySound(ESoundType.SoftClick);

			//Check is this last plot of first half or second half to stop killing mob (TO STOP FARMING).
			if(RootGame.Instance.City.Level == 23)
			{
				RootGame.Instance.Notify (EMessage.GamePlotCompleted1);
			}
			else if(RootGame.Instance.City.Level == 43)
			{
				// Level 43 posts the second plot-completed message. Every other level falls
				// through to the ordinary next-city message.
				RootGame.Instance.Notify (EMessage.GamePlotCompleted2);
			}
			else
			{
				RootGame.Instance.Notify (EMessage.GotoNextCityYesBtnPressed);
			}
		}
		else if (go.name == btnNo.name)
		{
			Deactivate ();

			AudioHandler.Instance.PlaySound(ESoundType.SoftClick);
		}
		else if (go.name == btnExit.name)
		{
			Deactivate ();

			AudioHandler.Instance.PlaySound(ESoundType.HardClick);
		}
	}

	public override void OnApplicationPause (bool paused)
	{
		base.OnApplicationPause (paused);

		// The paused flag is not checked, so both pausing and resuming hide the dialog.
		gameObject.SetActive (false);
	}

	#endregion

	#region Methods

	public void Activate ()
	{
		gameObject.SetActive (true);
	}

	public void Deactivate ()
	{
		gameObject.SetActive (false);
	}

	#endregion

	#region Fields

	[SerializeField]
	private Button btnYes;
	[SerializeField]
	private Button btnNo;
	[SerializeField]
	private Button btnExit;

	#endregion
}
