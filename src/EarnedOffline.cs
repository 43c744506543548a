/*
 * Shows the ad timer for offline earnings and switches to the Ads state when its button is
 * pressed; Update rewrites the timer label from RootGame.Instance.AdsTimer every frame.
 */
using UnityEngine;
using UnityEngine.UI;

// Класс отвечает за заработок во время выхода игрока из игры
public class EarnedOffline : BaseBehaviour
{
    private Button uiAdvertisingUsualBtn;
    private Text uiAdvertisingUsualTxt;

    #region MonoBehaviour

    public override void Awake()
    {
        base.Awake();

        uiAdvertisingUsualBtn = gameObject.FindInTree<Button>("BTN_AdvertisingUsualOffline");
        uiAdvertisingUsualTxt = gameObject.FindInTree<Text>("TXT_Timer");
    }

    public override void Update()
    {
        base.Update();

        uiAdvertisingUsualTxt.text = GetCorrectTimeFormat(RootGame.Instance.AdsTimer);
    }

    public override void OnProcessUI(GameObject go)
    {
        base.OnProcessUI(go);

        if (go.name.Contains("BTN_AdvertisingUsualOffline"))
        {
            RootGame.Instance.State = EState.Game;
            RootGame.Instance.State = EState.Ads;
        }

        // The hard click plays for every object passed to OnProcessUI, not only the ad button.
        AudioHandler.Instance.PlaySound(ESoundType.HardClick, 1f);
    }

    #endregion
}
