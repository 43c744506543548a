/*
 * Runs a four-panel reset and purchase popup. Awake finds the four panels under this object, and
 * the text and button components under RootGame.Instance.purchaseGo. OnEnable shows the Reset
 * panel and fills the texts using the current SagesOnResetCount. OnProcessUI turns button names
 * into actions. A plain reset calls ClaimSageInvestors. The platinum route asks for confirmation
 * first, then either spends 200 bars and calls ClaimSagesWithoutReset, or offers the store when
 * the player is short. Finishing or cancelling sets RootGame back to EState.Game.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseManager : BaseBehaviour
{
	public enum EState
	{
		Reset,
		AreYouSure,
		GoToStore,
		ZeroSages,
	}

	EState mState;

	GameObject resetGo, areYouSureGo, goToStoreGo, zeroSagesGo;
	string purchaseStr;
	Text uiPurchaseTxt;
	Button uiResetBtn;
	Button uiResetPlatinumBtn;
	string areYouReadtStr;
	Text uiAreYouReadyTxt;
	string youDontHaveStr;
	Text uiYouDontHave;
	string zeroSagesStr;
	Text uiZeroSagesTxt;

	public override void Awake()
	{
		base.Awake();

		// FindInTree throws on a missing child, so a renamed panel fails here in Awake instead of
		// later in the State setter.
		resetGo = gameObject.FindInTree("Reset");
		areYouSureGo = gameObject.FindInTree("AreYouSure");
		goToStoreGo = gameObject.FindInTree("GoToStore");
		zeroSagesGo = gameObject.FindInTree("ZeroSages");

		// RootGame.Instance and its purchaseGo must already exist when this Awake runs.
		var purchaseGO = RootGame.Instance.purchaseGo;
		uiPurchaseTxt = purchaseGO.FindInTree<Text>("TXT_Purchase");
		uiResetBtn = purchaseGO.FindInTree<Button>("BTN_Reset");
		uiResetPlatinumBtn = purchaseGO.FindInTree<Button>("BTN_ResetPlatinum");
		uiAreYouReadyTxt = purchaseGO.FindInTree<Text>("TXT_AreYouReady");
		uiYouDontHave = purchaseGO.FindInTree<Text>("TXT_YouDontHave");
		uiZeroSagesTxt = purchaseGO.FindInTree<Text>("TXT_ZeroSages");
	}
	public override void Start()
	{
		base.Start();
	}

	void OnEnable()
	{
		// Each enable starts again at the Reset panel, even if the popup was closed partway
		// through.
		State = PurchaseManager.EState.Reset;

		// The texts are rebuilt on every enable rather than once in Awake, so the sages count
		// shown is current each time the popup opens.
		purchaseStr = "You have <color=#B60101FF>" + ChangeResourceAmountFormat(RootGame.Instance.SagesOnResetCount, "0") + "</color> Sages \n ready to increase your profits. \n  To get them you will \n need to reset your progress \nor use your <color=#B60101FF>Platinum Bars</color> \n to avoid reset.";
		uiPurchaseTxt.text = purchaseStr;

		areYouReadtStr = "Are you ready to spend \n <color=#B60101FF>" + 200f + " Platinum Bars</color>, \n and gain <color=#B60101FF>" + ChangeResourceAmountFormat(RootGame.Instance.SagesOnResetCount, "0") + "</color> sages?";
		uiAreYouReadyTxt.text = areYouReadtStr;

		youDontHaveStr = "You don't have enough \n <color=#B60101FF>Platinum Bars</color>, would you \n like to go to the store ? ";
		uiYouDontHave.text = youDontHaveStr;

		zeroSagesStr = "Warning! You have <color=#B60101FF>0</color> Sages \n ready to help you survive. \n Resetting now is a bad idea, \n keep learning.";
		uiZeroSagesTxt.text = zeroSagesStr;
	}

	public override void OnProcessUI(GameObject go)
	{
		base.OnProcessUI(go);

		// These are separate ifs rather than else-ifs, but a name matches at most one of them, so
		// a click triggers at most one action.
		if(go.name == "BTN_Reset")
		{
			// With zero sages a reset is refused and the warning panel is shown instead.
			if(RootGame.Instance.SagesOnResetCount > 0)
			{
				RootGame.Instance.Sages.ClaimSageInvestors();
            	RootGame.Instance.State = global::EState.Game;
			}
			else
			{
				State = PurchaseManager.EState.ZeroSages;
			}

			
		}
		if(go.name == "BTN_ResetPlatinum")
		{
			if (RootGame.Instance.SagesOnResetCount > 0)
			{
				State = PurchaseManager.EState.AreYouSure;
			}
			else
			{
				State = PurchaseManager.EState.ZeroSages;
			}
		}

		if(go.name == "BTN_AreYouSureYes")
		{
			// Example: with 150 bars the store panel opens. With 250 bars, 200 are spent, leaving
			// 50.
			if(RootGame.Instance.PlatinumBars < 200f)
			{
				State = PurchaseManager.EState.GoToStore;
			}
			else
			{
				RootGame.Instance.PlatinumBars -= 200f;
                RootGame.Instance.Sages.ClaimSagesWithoutReset();
            	RootGame.Instance.State = global::EState.Game;
			}
			
		}
		if(go.name == "BTN_AreYouSureNo")
		{
			RootGame.Instance.State = global::EState.Game;
		}

		if(go.name == "BTN_GoToStoreYes")
		{
			RootGame.Instance.State = global::EState.Game;
			// Besides closing the popup, this switches the skill building to its depot view and
			// the depot to its shop tab.
			RootGame.Instance.skillBuilding.State = SkillBuilding.EState.Depot;
			RootGame.Instance.Depo.State = Depo.Estate.Shop;
		}
		if(go.name == "BTN_GoToStoreNo")
		{
			RootGame.Instance.State = global::EState.Game;
		}
		if(go.name == "BTN_ZeroSagesGotIt")
		{
			RootGame.Instance.State = global::EState.Game;
		}
		
		// Every click plays a sound, including buttons not handled above: the hard click for
		// BTN_Exit, the soft click otherwise.
		if(go.name == "BTN_Exit")
		{
			RootGame.Instance.State = global::EState.Game;
			AudioHandler.Instance.PlaySound(ESoundType.HardClick, 1);
		}
		else
		{
			AudioHandler.Instance.PlaySound(ESoundType.SoftClick, 1);
		}
	}

	public EState State
	{
		get { return mState; }
		set
		{
			// A value outside the four cases leaves every panel as it is, but it is still stored
			// in mState.
			switch(value)
			{
				case EState.Reset:
				{
					resetGo.SetActive(true);
					areYouSureGo.SetActive(false);
					goToStoreGo.SetActive(false);
					zeroSagesGo.SetActive(false);
				}break;

				case EState.AreYouSure:
				{
					resetGo.SetActive(false);
					areYouSureGo.SetActive(true);
					goToStoreGo.SetActive(false);
					zeroSagesGo.SetActive(false);
				}break;

				case EState.GoToStore:
				{
					resetGo.SetActive(false);
					areYouSureGo.SetActive(false);
					goToStoreGo.SetActive(true);
					zeroSagesGo.SetActive(false);
				}break;

				case EState.ZeroSages:
				{
					resetGo.SetActive(false);
					areYouSureGo.SetActive(false);
					goToStoreGo.SetActive(false);
					zeroSagesGo.SetActive(true);
				}break;
				

			}
			mState = value;
		}
	}
}
