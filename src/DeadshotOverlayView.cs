/*
 * Plays the Animator's Deadshot trigger whenever the game root broadcasts that the deadshot
 * booster has been deactivated.
 */
using UnityEngine;

public class DeadshotOverlayView : BaseBehaviour
{
	public override void Start ()
	{
		base.Start ();

		RootGame.Instance.OnAction += HandleOnAction;
		anim = GetComponent<Animator>();
	}

	private void HandleOnAction (object sender, GameActionArgs e)
	{
		if (e.Message == EMessage.BoosterDeadshotDeactivated)
		{
			anim.SetTrigger ("Deadshot");
		}
	}

	private Animator anim;
}
