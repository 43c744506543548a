/*
 * Redeems a promo code typed into the input field. Submit starts a coroutine that sends the
 * escaped code to a rewards server and parses the JSON reply into RewardData. On success it adds
 * the experience, gold and platinum bars to RootGame and opens RewardView with the same amounts. A
 * network error, an HTTP error or a rejected result opens MessageView with an error title.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class PromoCodeReaderView : ViewBase
{
    [System.Serializable]
    public class RewardData
    {
        /// <summary>
        /// JsonUtility fills these by field name; keys missing from the reply leave false or zero.
        /// </summary>
        public bool result;
        public int error;
        public double pb;
        public double gold;
        public double exp;
    }

    [SerializeField]
    InputField _codeInput;
    [SerializeField]
    ViewSystem _viewSystem;

    public string CodeText
    {
        get
        {
            return _codeInput.text;
        }

        protected set
        {
            _codeInput.text = value;
        }
    }

    public void Submit()
    {
        // StartCoroutine runs the iterator up to its first yield, so the URL is built from the
        // typed code before ClearCode empties the field.
        StartCoroutine(RewardProcessing());
        ClearCode();
    }

    IEnumerator RewardProcessing()
    {
        using (var request = UnityWebRequest.Get(RequestRewardFromCode(CodeText)))
        {
            yield return request.SendWebRequest();
            if (request.isNetworkError || request.isHttpError)
            {
                ShowMessageError();
            }
            else
            {
                var reward = JsonUtility.FromJson<RewardData>(request.downloadHandler.text);
                if (reward.result)
                {
                    var rootGame = RootGame.Instance;
                    rootGame.IncreaseExp(reward.exp);
                    rootGame.IncreaseGold(reward.gold);
                    // Platinum bars are added straight to the property, unlike exp and gold, which
                    // go through RootGame methods.
                    rootGame.PlatinumBars += reward.pb;
                    var rewardView = _viewSystem.OpenView<RewardView>();
                    rewardView.CountGoldBars = reward.gold;
                    rewardView.CountExp = reward.exp;
                    rewardView.CountPlatinumBars = reward.pb;
                    AudioHandler.Instance.PlaySound(ESoundType.Promo, 1f);
                }
                else
                {
                    ShowMessageError();
                }
            }
        }
    }

    void ShowMessageError()
    {
        var messageView = _viewSystem.OpenView<MessageView>();
        messageView.Title = "<color=#422824FF>Expired or </color><color=#B30100FF>Invalid code</color>";
    }

    string RequestRewardFromCode(string code)
    {
        return "https://rewards-server.example/rewards/check.php?code=" + UnityWebRequest.EscapeURL(code);
    }

    void ClearCode()
    {
        CodeText = string.Empty;
    }
}
