/*
 * End screen for the second plot, working like the first-plot outro but opened by
 * GamePlotCompleted2. Awake finds the buttons and the two message texts by name. Start subscribes
 * to RootGame actions before hiding and centering itself. The two page buttons swap which message
 * text is visible. Continue hides the screen and broadcasts OutroScreenContinueBtnPressed.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class OutroScreenView2 : BaseBehaviour
{
	Button _btnContinue;
	Button _btnMessagePart1;
	Button _btnMessagePart2;
	GameObject _txtMessagePart1Go;
	GameObject _txtMessagePart2Go;

	public override void Awake()
	{
		base.Awake();

		_btnContinue = gameObject.FindInTree<Button>("BTN_Continue");
		_btnMessagePart1 = gameObject.FindInTree<Button>("BTN_Message_Pt1");
		_btnMessagePart2 = gameObject.FindInTree<Button>("BTN_Message_Pt2");
		_txtMessagePart1Go = gameObject.FindInTree("TXT_Message_Pt1");
		_txtMessagePart2Go = gameObject.FindInTree("TXT_Message_Pt2");
	}

	public override void Start()
	{
		base.Start();

		RootGame.Instance.OnAction += HandleOnAction;

		gameObject.SetActive(false);
		transform.localPosition = Vector3.zero;
	}

	public override void OnProcessUI(GameObject go)
	{
		base.OnProcessUI(go);

		if (go.name == _btnContinue.name)
		{
			Deactivate();
			AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1f);
			RootGame.Instance.Notify(EMessage.OutroScreenContinueBtnPressed, null);
		}
		else if (go.name == _btnMessagePart1.name)
		{
			// The part-one button reveals text one and swaps itself for the part-two button, so
			// only one page button shows at a time.
			ActivateGameObjects(_btnMessagePart2.gameObject, _txtMessagePart1Go);
			DeactivateGameObjects(_btnMessagePart1.gameObject, _txtMessagePart2Go);
			AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1f);
		}
		else if (go.name == _btnMessagePart2.name)
		{
			ActivateGameObjects(_btnMessagePart1.gameObject, _txtMessagePart2Go);
			DeactivateGameObjects(_btnMessagePart2.gameObject, _txtMessagePart1Go);
			AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1f);
		}
	}

	public override void HandleOnAction(object sender, GameActionArgs e)
	{
		base.HandleOnAction(sender, e);

		// Any other message is left to the base handler only.
		if (e.Message == EMessage.GamePlotCompleted2)
			gameObject.SetActive(true);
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
