/*
 * Panel with save, load and exit buttons. Clicks arrive through OnProcessUI and are matched by
 * object name. Save and load hand off to RootGame.SaveDataManager, and exit hides the panel. An
 * application pause also hides it, and Activate and Deactivate only toggle the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class IOSCloudDataView : BaseBehaviour
{
	[SerializeField]
	private Button btnSave;
	[SerializeField]
	private Button btnLoad;
	[SerializeField]
	private Button btnExit;

	public override void OnApplicationPause(bool paused)
	{
		base.OnApplicationPause(paused);

		Deactivate();
	}

	public override void OnProcessUI(GameObject go)
	{
		base.OnProcessUI(go);

		if (go.name == btnSave.name)
		{
			RootGame.SaveDataManager.SaveData();
			AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1f);
		}
		else if (go.name == btnLoad.name)
		{
			RootGame.SaveDataManager.LoadData();
			AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1f);
		}
		else if (go.name == btnExit.name)
		{
			Deactivate();
			AudioHandler.Instance.PlaySound(ESoundType.HardClick, 1f);
		}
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
