/*
 * Base for managers: Awake copies RootGame's CurI into CurI, and CheckHired is an empty
 * overridable hook.
 */
using UnityEngine;

public abstract class GameElementsManager : BaseBehaviour
{
    protected int CurI { get; set; }

    #region [Rubics]   

    public override void Awake()
    {
        base.Awake();

        CurI = RootGame.Instance.CurI;
    }


    public virtual void CheckHired() { } 

	#endregion

}
