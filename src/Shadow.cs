/*
 * Exposes the Animator's integer parameter "State" as a two-value enum, so assigning Shadow.State
 * switches the shadow's animation. The Animator is cached in Awake, so State cannot be used before
 * Awake runs.
 */
using UnityEngine;

public class Shadow : BaseBehaviour
{
    //------------------------------------------------------------
    public enum EState
    {
        Idle,
        Move
    }

    Animator mAnimator;

    //------------------------------------------------------------
    public override void Awake ()
	{
		base.Awake();

        mAnimator = GetComponent<Animator>();
	}

    //------------------------------------------------------------
    public EState State
    {
        // The cast does not validate, so an Animator value other than 0 or 1 comes back as an
        // undefined EState.
        get { return (EState)mAnimator.GetInteger("State"); }
        set {mAnimator.SetInteger("State", (int)value); }
    }

    //------------------------------------------------------------
}
