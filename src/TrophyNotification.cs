/*
 * Drives the trophy pop-up. Awake stores the latest instance in a static field and caches the
 * child texts, the platinum image, the audio source and the animator that the other methods use.
 * NotifyTrophy fills in and animates the pop-up and switches the game to ThophyNotification.
 * Static Notify does the same through the stored instance and sizes the text by its length.
 * CheckState and the button handler set the game state back to Game, then hide the pop-up or open
 * the trophies screen.
 */
using UnityEngine.UI;
using UnityEngine;

public class TrophyNotification:BaseBehaviour {
	private AudioSource audio;
	public AudioClip NotificationClip;
	public Text uiInfoTxt { set; get; }
	private Text uiTrophyNameTxt;
	private Text uiTrophyRewardTxt;
	private GameObject imgPlatinumGo;
	/// <summary>
	/// Overwritten by each Awake; static Notify and SetText reach the UI through it, so they need
	/// an instance that has already awakened.
	/// </summary>
	private static TrophyNotification mTrophyNotification;
	private Animator mAnimator;


	public override void Awake() {
		base.Awake();
		mTrophyNotification=this;
		this.audio=base.GetComponent<AudioSource>();
		this.uiTrophyNameTxt=base.gameObject.FindInTree<Text>("TXT_TrophyName");
		this.uiTrophyRewardTxt=base.gameObject.FindInTree<Text>("TXT_TrophyReward");
		this.imgPlatinumGo=base.gameObject.FindInTree("IMG_Platinum");
		this.mAnimator=base.GetComponent<Animator>();
	}

	public void PlaySound() {
		audio.PlayOneShot(NotificationClip);
	}

	public void ChangeStateToGame() {
		RootGame.Instance.State=EState.Game;
	}

	/// <summary>
	/// Does nothing in Menu. In Combat, or on the skill building's Skilles screen, only the name
	/// BTN_ChangeGameState closes the pop-up; anywhere else any call closes it, including one with
	/// the default empty name.
	/// </summary>
	public void CheckState(string name="") {
		if(RootGame.Instance.State==EState.Menu) {
			return;
		}
		if((RootGame.Instance.CenterState==RootGame.ECenterState.SkillBuilding && RootGame.Instance.skillBuilding.State==SkillBuilding.EState.Skilles) || RootGame.Instance.CenterState==RootGame.ECenterState.Combat) {
			if(name=="BTN_ChangeGameState") {
				ChangeStateToGame();
				RootGame.Instance.thophyNotificationGo.SetActive(false);
			}
		} else {
			ChangeStateToGame();
			RootGame.Instance.thophyNotificationGo.SetActive(false);
		}
	}

	public override void OnProcessUI(GameObject go) {
		base.OnProcessUI(go);
		// Opens the trophies screen only from the skill building view, and only once Tutorial
		// allows it (past ClosePartnersScreen or ended).
		if(go.name=="BTN_TrophyNotification" && RootGame.Instance.CenterState==RootGame.ECenterState.SkillBuilding && Tutorial.IsTrophyButtonInteractable) {
			ChangeStateToGame();
			RootGame.Instance.skillBuilding.State=SkillBuilding.EState.Trophies;
		}
	}

	/// <summary>
	/// Shows a pop-box with trophy notification.
	/// </summary>
	/// <param name="text">Text.</param>
	public static void Notify(string text) {
		RootGame.Instance.State=EState.ThophyNotification;
		SetText(text);
	}

	/// <summary>
	/// Shows a pop-box with trophy notification.
	/// </summary>
	/// <param name="trophyName">Trophy name.</param>
	/// <param name="trophyReward">Trophy reward.</param>
	/// <param name="showPlatinumImage">If set to <c>true</c> shows the platinum image.</param>
	public void NotifyTrophy(string trophyName,string trophyReward,bool showPlatinumImage=false) {
		// Other states, such as Menu, drop the notification. A second call while one is showing
		// replaces the texts and restarts the animation.
		if(RootGame.Instance.State==EState.Game || RootGame.Instance.State==EState.ThophyNotification) {
			if(RootGame.Instance.skillBuilding.State==SkillBuilding.EState.Skilles) {
				RootGame.Instance.State=EState.ThophyNotification;
				uiTrophyNameTxt.text=trophyName;
				uiTrophyRewardTxt.text=trophyReward;
				imgPlatinumGo.SetActive(showPlatinumImage);
				// Layer -1 and normalized time 0 restart "appear" from its first frame even if it
				// is already playing.
				mAnimator.Play("appear",-1,0.0f);
			}
		}
	}

	private static void SetText(string text) {
		Instance.uiInfoTxt.text=text;
		Instance.uiInfoTxt.fontSize=GetFontSizeFromTextLength(text);
	}

	/// <summary>
	/// Longer text gets a smaller font: 45 characters gives 24, 38 gives 26, and 35 or fewer gives
	/// 28.
	/// </summary>
	private static int GetFontSizeFromTextLength(string text) {
		if(text.Length>40) {
			return 24;
		}
		if(text.Length>35) {
			return 26;
		}
		return 28;
	}

	public static TrophyNotification Instance {
		get {
			return mTrophyNotification;
		}
	}
}
