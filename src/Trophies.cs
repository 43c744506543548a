/*
 * Switches a trophies panel between two tabs, skills and combat, each with its own scroll content
 * sharing one ScrollRect. Awake looks up the buttons, their images and labels, and both content
 * objects by name, then points the ScrollRect at the AC content. Start shows the AC content and
 * hides TT. OnProcessUI takes the clicked object and, by its name, restyles both buttons so the
 * chosen one looks selected, reorders them, toggles the contents and retargets the ScrollRect.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trophies : BaseBehaviour
{
	#region Public Variables
	public Sprite skillEnabledSpr;
	public Sprite skillDisabledSpr;
	public Sprite combatEnabledSpr;
	public Sprite combatDisabledSpr;
	#endregion
	#region UI Variables X
	private GameObject uiSkillGo;
	private GameObject uiCombatGo;
	private Button uiSkillBtn;
	private Button uiCombatBtn;
	private Image uiSkillImg;
	private Image uiCombatImg;
	private Text uiSkillTxt;
	private Text uiCombatTxt;
	Color32 enabledTxtColor;
	Color32 disabledTxtColor;
	private ScrollRect scrollRect;
	/// <summary>
	/// Although public, both are overwritten by the name lookups in Awake.
	/// </summary>
	public GameObject scrollContentAC;
	public GameObject scrollContentTT;
	#endregion

	public override void Awake()
	{
		base.Awake();

		uiSkillGo = gameObject.FindInTree("BTN_TrophiesSkills");
		uiCombatGo = gameObject.FindInTree("BTN_TrophiesCombat");
		uiSkillBtn = uiSkillGo.GetComponent<Button>();
		uiCombatBtn = uiCombatGo.GetComponent<Button>();
		uiSkillImg = uiSkillGo.GetComponent<Image>();
		uiCombatImg = uiCombatGo.GetComponent<Image>();
		uiSkillTxt = uiSkillGo.FindInTree<Text>("TXT_TrophiesSkills");
		uiCombatTxt = uiCombatGo.FindInTree<Text>("TXT_TrophiesCombat");

		enabledTxtColor = GameElement.HexToColor32("6b2b06");
		disabledTxtColor = GameElement.HexToColor32("ccb192");

		scrollRect = gameObject.FindInTree<ScrollRect>("Scroll");

		scrollContentAC = gameObject.FindInTree("ScrollContentAC");
		scrollContentTT = gameObject.FindInTree("ScrollContentTT");
		scrollRect.content = scrollContentAC.GetComponent<RectTransform>();
    }

    public override void Start()
    {
        base.Start();

		scrollContentAC.SetActive(true);
		scrollContentTT.SetActive(false);
	}

	#region Custom Functions
	public override void OnProcessUI(GameObject go)
	{
		base.OnProcessUI(go);

		// SpriteState is a struct, so assigning it copies it; refilling the same variable for the
		// combat button leaves the skill button's copy unchanged.
		SpriteState spriteState = new SpriteState();
		if (go.name == "BTN_TrophiesSkills")
		{
			// btn skill
			spriteState.disabledSprite = skillEnabledSpr;
			spriteState.highlightedSprite = skillEnabledSpr;
			spriteState.pressedSprite = skillEnabledSpr;
			uiSkillBtn.spriteState = spriteState;
			uiSkillImg.sprite = skillEnabledSpr;
			uiSkillTxt.color = enabledTxtColor;

			// btn combat
			spriteState.disabledSprite = combatDisabledSpr;
			spriteState.highlightedSprite = combatDisabledSpr;
			spriteState.pressedSprite = combatDisabledSpr;
			uiCombatBtn.spriteState = spriteState;
			uiCombatImg.sprite = combatDisabledSpr;
			uiCombatTxt.color = disabledTxtColor;

			// The chosen button moves to the second-to-last sibling and the other to index 1.
			// Later siblings draw on top, so the chosen one overlaps the other, while the last
			// child stays above both. With five children the chosen one goes to index 3.
			uiSkillGo.transform.SetSiblingIndex(gameObject.transform.childCount - 2);
			uiCombatGo.transform.SetSiblingIndex(1);

			scrollContentAC.SetActive(true);
			scrollContentTT.SetActive(false);
			// The ScrollRect must follow the visible content, or it would keep scrolling the
			// hidden one.
			scrollRect.content = scrollContentAC.GetComponent<RectTransform>();
		}
		else if (go.name == "BTN_TrophiesCombat")
		{
			// btn skill
			spriteState.disabledSprite = skillDisabledSpr;
			spriteState.highlightedSprite = skillDisabledSpr;
			spriteState.pressedSprite = skillDisabledSpr;
			uiSkillBtn.spriteState = spriteState;
			uiSkillImg.sprite = skillDisabledSpr;
			uiSkillTxt.color = disabledTxtColor;

			// btn combat
			spriteState.disabledSprite = combatEnabledSpr;
			spriteState.highlightedSprite = combatEnabledSpr;
			spriteState.pressedSprite = combatEnabledSpr;
			uiCombatBtn.spriteState = spriteState;
			uiCombatImg.sprite = combatEnabledSpr;
			uiCombatTxt.color = enabledTxtColor;

			uiSkillGo.transform.SetSiblingIndex(1);
			uiCombatGo.transform.SetSiblingIndex(gameObject.transform.childCount - 2);

			scrollContentAC.SetActive(false);
			scrollContentTT.SetActive(true);
			scrollRect.content = scrollContentTT.GetComponent<RectTransform>();
		}

		// Plays for any object passed in, including names matching neither button.
		AudioHandler.Instance.PlaySound(ESoundType.SoftClick);
	}
	#endregion
}
