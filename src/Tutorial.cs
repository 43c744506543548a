/*
 * Runs the first-play tutorial as a static step machine over EState. Start skips it for a player
 * whose saved data says it already started; otherwise Init runs after half a second. Init
 * subscribes to RootGame's action messages, caches the scroll views and buttons, and sets the
 * first step. HandleOnAction and the BTN_Ok handler move forward one step only when the current
 * step matches the incoming message or condition. Then UpdateUI fires an animator trigger named
 * after the step and locks or unlocks controls. Other code reads the static Is* properties to see
 * what is allowed, and all of them return true once IsEnded is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial:BaseBehaviour {
	public enum EState {
		StartLearningFirstSkill,
		EarnExpToBuyFirstSkill,
		BuyFirstSkill,
		EarnExpToBuySecondSkill,
		BuySecondSkill,
		EarnExpToBuySkillTrainer,
		OpenSkillTrainersScreen,
		HireSkillTrainer,
		CloseSkillTrainersScreen,
		SwipeToCombat,
		TapToHitEnemy,
		EarnGoldToUpgradeWeapon,
		OpenWeaponsScreen,
		BuyWeaponUpgrade,
		CloseWeaponsScreen,
		WaitingForBoss,
		BossSpawned,
		BossBattle,
		BossDefeated,
		EarnGoldToHirePartner,
		OpenPartnersScreen,
		HirePartner,
		ClosePartnersScreen,
        EarnGoldToBuyBooster,
        BuyBooster,
        CloseBoostersScreen,
        UseBooster,
        Completed,
		End
	}

	/// <summary>
	/// Static, so every Is* property reads it without an instance; before Init runs it holds the
	/// default, StartLearningFirstSkill.
	/// </summary>
	private static EState state;

	private ScrollRect skillsScrollRect;
	private ScrollRect skillTrainersScrollRect;
	private ScrollRect weaponsScrollRect;
	private ScrollRect partnersScrollRect;
    private ScrollRect boostersScrollRect;

    private CanvasGroup skillsCanvasGroup;

	private Button btnMenu;
	private Button btnSkillTrainers;
	private Button btnUpgrades;
	private Button btnSages;
	private Button btnWeapons;
	private Button btnPartners;
    private Button btnBoosters;
	private Button btnSkillTrainersExit;
	private Button btnWeaponsExit;
	private Button btnPartnersExit;
    private Button btnBoostersExit;

    private Button btnShelterBuildingStartLearning;
	private Button btnShelterBuildingBuy;
	private Button btnBuyInBulk;
	private Button btnSkip;

	private Animator animator;


	/// <summary>
	/// Bulk lock and unlock lists used by the first step, the booster steps and End; every element
	/// is touched, so each lookup in Init must find its control.
	/// </summary>
	private Button[] buttons;
	private ScrollRect[] scrollRects;

	public override void Start() {
		base.Start();
		animator=GetComponent<Animator>();
		btnSkip=RootGame.Instance.topBarGo.FindInTree<Button>("BTN_SkipTutorial");
		// The skip button shows only while the saved data says the tutorial has not started.
		btnSkip.gameObject.SetActive(!IsStarted);
		// A player who started the tutorial in an earlier session is not put back into it: it is
		// marked ended right away.
		if(IsStarted) {
			IsEnded=true;
		} else {
			// Invoke looks the method up by its string name, so renaming Init breaks this call
			// without a compile error.
			Invoke("Init",0.5f);
        }

	}

	private void Init() {
		RootGame.Instance.OnAction+=HandleOnAction;

		skillsScrollRect=RootGame.Instance.skillesGo.FindInTree<ScrollRect>("Scroll_Skilles");
		skillTrainersScrollRect=RootGame.Instance.skillTrainersGo.FindInTree<ScrollRect>("Scroll_SkillTrainers");
		weaponsScrollRect=RootGame.Instance.weaponsGo.FindInTree<ScrollRect>("Scroll_Weapons");
		partnersScrollRect=RootGame.Instance.partnersGo.FindInTree<ScrollRect>("Scroll_Partners");
        boostersScrollRect=RootGame.Instance.boostersGo.FindInTree<ScrollRect>("Scroll_Boosters");

        // Turning this group off blocks the whole skills list while the skill-trainer steps run;
        // EarnGoldToBuyBooster and End turn it back on.
        skillsCanvasGroup=skillsScrollRect.GetComponent<CanvasGroup>();

		btnMenu=RootGame.Instance.gameObject.FindInTree<Button>("BTN_ChangeGameState");
		btnSkillTrainers=RootGame.Instance.topBarGo.FindInTree<Button>("BTN_SkillTrainersTB");
		btnUpgrades=RootGame.Instance.topBarGo.FindInTree<Button>("BTN_UpgradesTB");
		btnSages=RootGame.Instance.topBarGo.FindInTree<Button>("BTN_SagesTB");
		btnWeapons=RootGame.Instance.topBarGo.FindInTree<Button>("BTN_Weapons");
		btnPartners=RootGame.Instance.topBarGo.FindInTree<Button>("BTN_Partners");
		btnBoosters=RootGame.Instance.topBarGo.FindInTree<Button>("BTN_Boosters");
		btnSkillTrainersExit=RootGame.Instance.skillTrainersGo.FindInTree<Button>("BTN_TextTitle_SkillTrainersExit");
		btnWeaponsExit=RootGame.Instance.weaponsGo.FindInTree<Button>("BTN_TextTitle_WeaponsExit");
		btnPartnersExit=RootGame.Instance.partnersGo.FindInTree<Button>("BTN_TextTitle_PartnersExit");
        btnBoostersExit=RootGame.Instance.boostersGo.FindInTree<Button>("BTN_BoostersExit");

        btnShelterBuildingStartLearning=RootGame.Instance.skillesGo.FindInTree<Button>("BTN_ShelterBuilding");
		btnShelterBuildingBuy=RootGame.Instance.skillesGo.FindInTree<Button>("BTN_ShelterBuildingBuy");
		btnBuyInBulk=RootGame.Instance.uiResourcesGo.FindInTree<Button>("BTN_BuyInBulk");


		buttons=new Button[] {btnMenu,btnSkillTrainers,btnUpgrades,btnSages,btnWeapons,btnPartners,btnBoosters,btnSkillTrainersExit,btnWeaponsExit,btnPartnersExit, btnBoostersExit,btnShelterBuildingStartLearning,btnShelterBuildingBuy,btnBuyInBulk};
		scrollRects=new ScrollRect[] { skillsScrollRect,skillTrainersScrollRect,weaponsScrollRect,partnersScrollRect,boostersScrollRect};

		// UpdateUI applies this first step: it disables every cached button and scroll view, then
		// enables only the ShelterBuilding learn button.
		state=EState.StartLearningFirstSkill;
		UpdateUI();
	}

	public override void OnProcessUI(GameObject go) {
		base.OnProcessUI(go);
		// Confirms the dialog steps: BossSpawned goes to BossBattle, BossDefeated to
		// EarnGoldToHirePartner, Completed to End, and TapToHitEnemy to EarnGoldToUpgradeWeapon.
		// On any other step the state stays put, but UpdateUI still runs and fires the current
		// trigger again.
		if(go.name=="BTN_Ok") {
			if(state==EState.BossSpawned) {
				state=EState.BossBattle;
			} else if(state==EState.BossDefeated) {
				state=EState.EarnGoldToHirePartner;
			} else if(state==EState.Completed) {
				state=EState.End;
			} else if(state==EState.TapToHitEnemy) {
				state=EState.EarnGoldToUpgradeWeapon;
			}
			UpdateUI();
		}
	}

	/// <summary>
	/// Handles the on action.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="e">E.</param>
	private void HandleOnAction(object sender,GameActionArgs e) {
		// The ended flag is saved, so once it is set every message is ignored, in this session and
		// later ones.
		if(IsEnded) {
			return;
		}
		if(e.Message==EMessage.SkillLearningStarted) {
			// Setting IsStarted here saves progress. After this point, restarting the game skips
			// the rest of the tutorial (see Start).
			if(state==EState.StartLearningFirstSkill) {
				IsStarted=true;
				state=EState.EarnExpToBuyFirstSkill;
				AnalyticsEvents.Send("tutorial_start");
			}
		} else if(e.Message==EMessage.CurrencyExpChanged) {
			// Each message moves at most one step, and the checks read exact list entries. For
			// example, on EarnExpToBuyFirstSkill, Exp reaching sList[0].BuyCost moves to
			// BuyFirstSkill; the next step uses sList[1] and then sTrainList[0].
			if(state==EState.EarnExpToBuyFirstSkill && RootGame.Instance.Exp>=RootGame.Instance.sList[0].BuyCost) {
				state=EState.BuyFirstSkill;
			} else if(state==EState.EarnExpToBuySecondSkill && RootGame.Instance.Exp>=RootGame.Instance.sList[1].BuyCost) {
				state=EState.BuySecondSkill;
			} else if(state==EState.EarnExpToBuySkillTrainer && RootGame.Instance.Exp>=RootGame.Instance.sTrainList[0].ExpNeedToHire) {
				state=EState.OpenSkillTrainersScreen;
			}
		} else if(e.Message==EMessage.SkillPurchased) {
			// The first step counts a ShelterBuilding purchase and the second a Foraging one; other
			// skills keep the step unchanged.
			Skill skill=sender as Skill;
			if(state==EState.BuyFirstSkill && skill.Type==Skill.EType.ShelterBuilding) {
				state=EState.EarnExpToBuySecondSkill;
			} else if(state==EState.BuySecondSkill && skill.Type==Skill.EType.Foraging) {
				state=EState.EarnExpToBuySkillTrainer;
			}
		} else if(e.Message==EMessage.SkillBuildingStateChanged) {
			// Steps that wait for a screen change move on only when the new screen is the expected
			// one; opening any other screen leaves the step unchanged.
			SkillBuilding.EState skillBuildingState=RootGame.Instance.skillBuilding.State;
			if(state==EState.CloseSkillTrainersScreen && skillBuildingState==SkillBuilding.EState.Skilles) {
				state=EState.SwipeToCombat;
			} else if(state==EState.OpenSkillTrainersScreen && skillBuildingState==SkillBuilding.EState.SkillTrainers) {
				state=EState.HireSkillTrainer;
			} else if(state==EState.OpenWeaponsScreen && skillBuildingState==SkillBuilding.EState.Weapons) {
				state=EState.BuyWeaponUpgrade;
			} else if(state==EState.CloseWeaponsScreen && skillBuildingState==SkillBuilding.EState.Skilles) {
				state=EState.WaitingForBoss;
			} else if(state==EState.OpenPartnersScreen && skillBuildingState==SkillBuilding.EState.Partners) {
				state=EState.HirePartner;
			} else if(state==EState.ClosePartnersScreen && skillBuildingState==SkillBuilding.EState.Skilles) {
				state=EState.Completed;
				AnalyticsEvents.Send("tutorial_complete");
            } else if(state==EState.EarnGoldToBuyBooster && skillBuildingState==SkillBuilding.EState.Boosters && RootGame.Instance.Gold>=RootGame.Instance.boostersList[0].Price) {
                state=EState.BuyBooster;
            } else if(state == EState.CloseBoostersScreen && skillBuildingState == SkillBuilding.EState.Skilles) {
                state = EState.UseBooster;
            }
		} else if(e.Message==EMessage.SkillTrainerHired) {
			if(state==EState.HireSkillTrainer) {
				state=EState.CloseSkillTrainersScreen;
			}
		} else if(e.Message==EMessage.Swipe) {
			if(state==EState.SwipeToCombat) {
				state=EState.TapToHitEnemy;
			}
		} else if(e.Message==EMessage.HeroAttack) {
		} else if(e.Message==EMessage.CurrencyGoldChanged) {
			// The weapon step waits for gold equal to the hero's first level-up cost.
			if(state==EState.EarnGoldToUpgradeWeapon && RootGame.Instance.Gold>=RootGame.Instance.Hero.levelUpCosts[0]) {
				state=EState.OpenWeaponsScreen;
			} else if(state==EState.EarnGoldToHirePartner && RootGame.Instance.Gold>=RootGame.Instance.partnersList[0].Price) {
				state=EState.OpenPartnersScreen;
			} else if (state == EState.EarnGoldToBuyBooster && RootGame.Instance.skillBuilding.State==SkillBuilding.EState.Boosters && RootGame.Instance.Gold>=RootGame.Instance.boostersList[0].Price) {
                state = EState.BuyBooster;
            }
		} else if(e.Message==EMessage.HeroLeveledUp) {
			if(state==EState.BuyWeaponUpgrade) {
				state=EState.CloseWeaponsScreen;
			}
		} else if(e.Message==EMessage.PartnerLeveledUp) {
			if(state==EState.HirePartner) {
				state=EState.ClosePartnersScreen;
			}
		} else if(e.Message==EMessage.BoosterLeveledUp) {
			if(state==EState.BuyBooster) {
				state=EState.CloseBoostersScreen;
			}
		} else if(e.Message==EMessage.BoosterDeadshotDeactivated) {
			// UseBooster completes when the Deadshot booster's effect ends, not when it is
			// activated.
			if(state==EState.UseBooster) {
				state=EState.Completed;
			}
		} else if(e.Message==EMessage.MiniBossBattleStarted) {
			if(state==EState.WaitingForBoss) {
				state=EState.BossSpawned;
			}
		} else if(e.Message==EMessage.BossDefeated) {
			if(state==EState.BossBattle) {
				state=EState.BossDefeated;
			}
		}
		// Runs after every message that gets past the ended check, even when the step did not
		// change, so the animator trigger for the current step is set again.
		UpdateUI();
	}

	private IEnumerator DisableSkillsScroll() {
		yield return new WaitForSeconds(0.2f);
		skillsScrollRect.vertical=false;
	}

	/// <summary>
	/// Sets the buttons iteractable state.
	/// </summary>
	/// <param name="buttons">Buttons.</param>
	/// <param name="state">If set to <c>true</c> state.</param>
	private void SetButtonsIteractableState(Button[] buttons,bool state) {
		for(int i=0;i<buttons.Length;i++) {
			buttons[i].interactable=state;
		}
	}

	/// <summary>
	/// Sets the scroll rects vertical interactable state.
	/// </summary>
	/// <param name="scrollRects">Scroll rects.</param>
	/// <param name="state">If set to <c>true</c> state.</param>
	private void SetScrollRectsVerticalInteractableState(ScrollRect[] scrollRects,bool state) {
		for(int i=0;i<scrollRects.Length;i++) {
			scrollRects[i].vertical=state;
		}
	}

	private void UpdateUI() {
		// The trigger name is the enum member's name, so renaming or adding a member needs a
		// matching animator parameter.
		animator.SetTrigger(state.ToString());
		if(state==EState.StartLearningFirstSkill) {
			SetButtonsIteractableState(buttons,false);
			SetScrollRectsVerticalInteractableState(scrollRects,false);
			btnShelterBuildingStartLearning.interactable=true;
		} else if(state==EState.EarnExpToBuyFirstSkill) {
			skillsScrollRect.vertical=true;
		} else if(state==EState.BuyFirstSkill) {
			btnShelterBuildingStartLearning.interactable=false;
			btnShelterBuildingBuy.interactable=true;
			skillsScrollRect.vertical=false;
			// A normalized position of 1 scrolls the list back to the top, so the highlighted
			// skill buttons are in view while scrolling is locked.
			skillsScrollRect.verticalNormalizedPosition=1.0f;
		} else if(state==EState.EarnExpToBuySecondSkill) {
			btnShelterBuildingStartLearning.interactable=true;
			skillsScrollRect.vertical=true;
		} else if(state==EState.BuySecondSkill) {
			btnShelterBuildingStartLearning.interactable=false;
			btnShelterBuildingBuy.interactable=false;
			skillsScrollRect.vertical=false;
			skillsScrollRect.verticalNormalizedPosition=1.0f;
		} else if(state==EState.EarnExpToBuySkillTrainer) {
			btnShelterBuildingStartLearning.interactable=true;
			btnShelterBuildingBuy.interactable=true;
			skillsScrollRect.vertical=true;
		} else if(state==EState.OpenSkillTrainersScreen) {
			btnSkillTrainers.interactable=true;
			skillsScrollRect.vertical=false;
			skillsScrollRect.verticalNormalizedPosition=1.0f;
			skillsCanvasGroup.interactable=false;
		} else if(state==EState.HireSkillTrainer) {
			btnSkillTrainers.interactable=false;
		} else if(state==EState.CloseSkillTrainersScreen) {
			// Only the exit button is enabled; the trainer info buttons stay off through
			// IsSkillTrainersInfoButtonsInteractable until this step ends.
			btnSkillTrainersExit.interactable=true;
		} else if(state==EState.SwipeToCombat) {
		} else if(state==EState.TapToHitEnemy) {
		} else if(state==EState.EarnGoldToUpgradeWeapon) {
		} else if(state==EState.OpenWeaponsScreen) {
			btnWeapons.interactable=true;
		} else if(state==EState.BuyWeaponUpgrade) {
			btnWeapons.interactable=false;
		} else if(state==EState.CloseWeaponsScreen) {
			btnWeaponsExit.interactable=true;
		} else if(state==EState.WaitingForBoss) {
			// The weapons button and list are enabled again after the upgrade step, while the boss
			// is awaited.
			btnWeapons.interactable=true;
			weaponsScrollRect.vertical=true;
		} else if(state==EState.BossSpawned) {
			btnWeapons.interactable=false;
		} else if(state==EState.EarnGoldToHirePartner) {
			btnWeapons.interactable=true;
		} else if(state==EState.OpenPartnersScreen) {
			btnWeapons.interactable=false;
			btnPartners.interactable=true;
		} else if(state==EState.HirePartner) {
			btnPartners.interactable=false;
		} else if(state==EState.ClosePartnersScreen) {
			btnPartnersExit.interactable=true;
		} else if(state==EState.EarnGoldToBuyBooster) {
            // Unlocks everything locked earlier, including the skills canvas group disabled at
            // OpenSkillTrainersScreen.
            skillsCanvasGroup.interactable=true;
			SetButtonsIteractableState(buttons, true);
			SetScrollRectsVerticalInteractableState(scrollRects, true);
        } else if(state==EState.BuyBooster) {
            // Locks everything again; only CloseBoostersScreen then enables the boosters exit
            // button.
            SetButtonsIteractableState(buttons, false);
            SetScrollRectsVerticalInteractableState(scrollRects, false);
        } else if(state==EState.CloseBoostersScreen) {
            btnBoostersExit.interactable=true;
        } else if(state==EState.UseBooster) {
        } else if(state==EState.Completed) {
        } else if(state==EState.End) {
			// Restores every control, saves both flags and hides the skip button. If the skills
			// screen is showing, the ad panel that matches the current center view (skill building
			// or combat) is shown.
			SetButtonsIteractableState(buttons,true);
			SetScrollRectsVerticalInteractableState(scrollRects,true);
			skillsCanvasGroup.interactable=true;
			IsStarted=true;
			IsEnded=true;
        	btnSkip.gameObject.SetActive(false);
	        if (RootGame.Instance.skillBuilding.State==SkillBuilding.EState.Skilles) {
				RootGame.Instance.uiAdvertisingUsualGo.SetActive(RootGame.Instance.CenterState==RootGame.ECenterState.SkillBuilding);
	        	RootGame.Instance.uiAdvertisingCombatGo.SetActive(RootGame.Instance.CenterState==RootGame.ECenterState.Combat);
	        }
		}
	}

	public void Skip() {
		// Skip works only once; the analytics event records the step the player left before it is
		// overwritten by End.
		if(!IsEnded) {
			AnalyticsEvents.Send("tutorial_skip",new string[] {"tutorial_state"},new object[] {state});
			state=EState.End;
			UpdateUI();
		}
	}

	public static EState State { get; set; }

	public static bool IsSwipeEnabled {
		// Swiping is allowed only on the swipe step, on EarnGoldToBuyBooster, or after the end.
		get { return IsEnded || state==EState.SwipeToCombat || state==EState.EarnGoldToBuyBooster; }
	}

	public static bool IsSkillTrainersInfoButtonsInteractable {
		// Blocked only while the player must hire a trainer or close the trainers screen.
		get { return IsEnded || (state!=EState.HireSkillTrainer && state!=EState.CloseSkillTrainersScreen); }
	}

	public static bool IsPartnersSkillTableButtonsInteractable {
		get { return IsEnded || (state!=EState.HirePartner && state!=EState.ClosePartnersScreen); }
	}

	public static bool IsWeaponsDetailedViewButtonsInteractable {
		get { return IsEnded || (state!=EState.BuyWeaponUpgrade && state!=EState.CloseWeaponsScreen); }
	}

	public static bool IsTrophyButtonInteractable {
		// Compares by declaration order, so it is true for EarnGoldToBuyBooster and every later
		// member. Reordering the enum changes this and the next two properties.
		get { return IsEnded || state>EState.ClosePartnersScreen; }
	}

	public static bool IsReadyToShowOfflineEarningScreen {
		get { return IsEnded || state>EState.ClosePartnersScreen; }
	}

	public static bool IsWatchAdsButtonsActive {
		get { return IsEnded || state>EState.ClosePartnersScreen; }
	}

	public static bool IsWatchAdsButtonsInteractable {
		// Ad buttons are blocked only on the UseBooster and Completed steps.
		get { return IsEnded || (state!=EState.UseBooster && state!=EState.Completed); }
	}

	public static bool IsHeroAttackEnabled {
		// Attacking is allowed only on the steps that wait for gold or a boss, or after the end.
		get { return IsEnded || state==EState.EarnGoldToUpgradeWeapon || state==EState.WaitingForBoss || state==EState.BossBattle || state==EState.EarnGoldToHirePartner || state==EState.EarnGoldToBuyBooster; }
	}

	public static bool IsCombatBattleButtonsInteractable {
		// Combat buttons are off on steps where the player must act on another screen or confirm
		// the boss dialog.
		get { return IsEnded || (state!=EState.OpenWeaponsScreen && state!=EState.BossSpawned && state!=EState.OpenPartnersScreen && state!=EState.UseBooster); }
	}

	public static bool IsReadyToFightWithBoss {
		get { return IsEnded || state!=EState.BossSpawned; }
	}

    public static bool IsStarted {
        // Saved in RootBase.GP.Common, which Start reads to decide whether to run the tutorial.
        get { return RootBase.GP.Common.IsTutorialStarted; }
        set { RootBase.GP.Common.IsTutorialStarted=value; }
    }

    public static bool IsEnded {
        get { return RootBase.GP.Common.IsTutorialEnded; }
        set { RootBase.GP.Common.IsTutorialEnded=value; }
    }
}
