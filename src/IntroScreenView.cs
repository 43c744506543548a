/*
 * Three-page intro story, shown only while the tutorial has not started. If the tutorial has
 * already begun, Start hides the screen before any lookup; otherwise it finds its buttons and
 * texts by name. Each click steps the private state back or forward within Story1..Story3.
 * OnProcessUI then works out from that state which buttons and which story text are visible. Start
 * Game hides the screen and sends an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using garnevel.analytics;

public class IntroScreenView : BaseBehaviour
{
	private enum EState
	{
		Story1,
		Story2,
		Story3,
	}

	private EState state;
	Button btnBack;
	Button btnContinue;
	Button btnStartGame;
	GameObject txtStory1Go;
	GameObject txtStory2Go;
	GameObject txtStory3Go;

	public override void Start()
	{
		base.Start();
		if (Tutorial.IsStarted)
		{
			gameObject.SetActive(false);
			return;
		}

		transform.localPosition = Vector3.zero;

		btnBack = gameObject.FindInTree<Button>("BTN_Back");
		btnContinue = gameObject.FindInTree<Button>("BTN_Continue");
		btnStartGame = gameObject.FindInTree<Button>("BTN_StartGame");
		txtStory1Go = gameObject.FindInTree("TXT_Story1");
		txtStory2Go = gameObject.FindInTree("TXT_Story2");
		txtStory3Go = gameObject.FindInTree("TXT_Story3");
	}

	public override void OnProcessUI(GameObject go)
	{
		base.OnProcessUI(go);

		if (go.name == btnBack.name)
		{
			if(state != EState.Story1)
				state -= 1;
		}
		else if (go.name == btnContinue.name)
		{
			if(state != EState.Story3)
				state += 1;
		}
		else if (go.name == btnStartGame.name)
		{
			gameObject.SetActive(false);
			AnalyticsEvents.Send("intro_complete");
		}

		// This runs after every processed click, so Back hides on page one and Continue gives way
		// to Start Game on page three.
		btnBack.gameObject.SetActive(state != EState.Story1);
		btnContinue.gameObject.SetActive(state != EState.Story3);
		btnStartGame.gameObject.SetActive(state == EState.Story3);
		txtStory1Go.SetActive(state == EState.Story1);
		txtStory2Go.SetActive(state == EState.Story2);
		txtStory3Go.SetActive(state == EState.Story3);
		AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1f);
	}
}
