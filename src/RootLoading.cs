/*
 * Loading-scene root that waits Constants.LoadingSharkLogoShowTime seconds after Start and then
 * loads the Game scene asynchronously through ShowPrepperLogo.
 */
using UnityEngine;

public class RootLoading : RootBase
{
    public override void Awake ()
    {
        base.Awake ();

        mNorneTroGo = GameObject.Find ("UI_NorneTro");
    }

    public override void Start ()
    {
        base.Start ();

        // Invoke finds the method by its name string, so renaming ShowPrepperLogo without changing
        // this string stops the scene load.
        Invoke ("ShowPrepperLogo", Constants.LoadingSharkLogoShowTime);
    }

    private void ShowPrepperLogo ()
    {
        LoadLevelAsync ("Game");
    }
    
    #region Fields

    private GameObject mNorneTroGo;
    private GameObject mLoadingGameGo;

    #endregion
}
