/*
 * Represents a hireable trainer paired by index with one skill. It binds its card's texts, icons
 * and hire button, and it tracks the hire cost and the isOwned flag that Skill reads to keep
 * learning cycles running. Exp-change broadcasts from RootGame swap the hire button between
 * enabled and disabled sprites. A popup shared by all trainers shows details when State is set to
 * Info. Init must run before State, Hire or Reset are used, since they rely on the bound UI.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using System.ComponentModel;

[Serializable]
public class SkillTrainer : GameElement
{
	[NonSerialized]public GameObject skillTrainerGo;
	[NonSerialized]private Text uiNameTxt; 
	[NonSerialized]private Text uiSkillDescriptionTxt; 
	/// <summary>
	/// Exp threshold that SetButtonsTextures compares against to choose the hire button's sprites.
	/// </summary>
	[SerializeField]private float mExpNeedToHire;
	[NonSerialized]private Text txtHireCost;
	[NonSerialized]public Button uiSkillTrainerHireBtn;
	[NonSerialized]public Image uiSkillTrainerHireImg;
	[NonSerialized]public Button uiPartnerSkillsBtn;
	[NonSerialized]private Image imgHired;

	/// <summary>
	/// Skill checks this flag to start learning and to chain learning cycles.
	/// </summary>
	[SerializeField]public bool isOwned = false;
	[NonSerialized]public Image uiIconImg;
	[NonSerialized]public Image uiShadowIconImg;
	[NonSerialized]private Sprite mIconSpr;
	[NonSerialized]private Sprite mSkillShadowIconSpr;
	[NonSerialized] public Skill skill;
	[NonSerialized] private SkillTrainersInfo skillTrainersInfo; 


	public  enum EType
	{
		BearGrills,
		MickeyHawk,
		DaveCanters,
		MarsPepsim,
		JonRambone,
		DavieHowzer,
		LesStrider,
		DickGatlin,
		DanDefoe,
		BABarracuda,
		SunZoo,
		IamMagellin,
		TimBlutooth,
		RayGipper
	}
	public EType Type 
	{
		get 
		{
			return mType;
		}
		set 
		{
			mType = value;
		}
	}

	[SerializeField] private EType mType;

	public float ExpNeedToHire
	{
		get 
		{
			return mExpNeedToHire;
		}
		set 
		{
			mExpNeedToHire = value;
		}
	}

	public enum EState
	{
		Normal,
		Info
	}

	/// <summary>
	/// Derived from the shared popup's active flag rather than stored per trainer, so every trainer
	/// reports Info while the popup is open. Setting Info fills the popup with this trainer's data.
	/// </summary>
	public EState State
	{
		get
		{
			return (RootGame.Instance.skillTrainersInfoGo.activeSelf) ? EState.Info : EState.Normal;
		}

		set
		{
			if (value == EState.Normal)
				RootGame.Instance.skillTrainersInfoGo.SetActive(false);
			else if (value == EState.Info)
			{
				RootGame.Instance.skillTrainersInfoGo.SetActive (true);
				ShowInfoPopup();
			}
		}
	}

    /// <summary>
    /// The hire cost is a per-type factor times the amount GetAmountFromPrefix returns for the
    /// given suffix, stored as a float.
    /// </summary>
    public SkillTrainer(EType type)
	{
		Type = type;

        if (Type == EType.BearGrills)
            mExpNeedToHire = 1f * (float)GetAmountFromPrefix("k");
        else if (Type == EType.MickeyHawk)
			mExpNeedToHire = 15f * (float)GetAmountFromPrefix("k");
		else if (Type == EType.DaveCanters)
			mExpNeedToHire = 100f * (float)GetAmountFromPrefix("k");
		else if (Type == EType.MarsPepsim)
			mExpNeedToHire = 500f * (float)GetAmountFromPrefix("k");
		else if (Type == EType.JonRambone)
			mExpNeedToHire = 1.2f * (float)GetAmountFromPrefix("m");
		else if (Type == EType.DavieHowzer)
			mExpNeedToHire = 10f * (float)GetAmountFromPrefix("m");
		else if (Type == EType.LesStrider)
			mExpNeedToHire = 111f * (float)GetAmountFromPrefix("m");
		else if (Type == EType.DickGatlin)
			mExpNeedToHire = 555f * (float)GetAmountFromPrefix("m");
		else if (Type == EType.DanDefoe)
			mExpNeedToHire = 1f * (float)GetAmountFromPrefix("b");
		else if (Type == EType.BABarracuda)
			mExpNeedToHire = 10f * (float)GetAmountFromPrefix("b");
		else if (Type == EType.SunZoo)
			mExpNeedToHire = 10f * (float)GetAmountFromPrefix("b");
		else if (Type == EType.IamMagellin)
			mExpNeedToHire = 10f * (float)GetAmountFromPrefix("b");
		else if (Type == EType.TimBlutooth)
			mExpNeedToHire = 10f * (float)GetAmountFromPrefix("b");
		else if (Type == EType.RayGipper)
			mExpNeedToHire = 10f * (float)GetAmountFromPrefix("b");
	}

	public override void Start()
	{
		base.Start ();
        RootGame.Instance.OnAction += HandleOnAction;
		Init ();
	}

	public override void Update()
	{
		base.Update ();
	}

	/// <summary>
	/// Returns null when no sprite carries the type name plus postStr.
	/// </summary>
	private Sprite GetSpriteByName (Sprite[] icons, string[] names, string postStr)
	{
		string name = Type.ToString() + postStr;
		return (Array.IndexOf(names, name) <= icons.Length - 1 && Array.IndexOf(names, name) > -1) ? icons [Array.IndexOf(names, name)] : null;
	}

	public override void Init ()
	{
		skillTrainerGo = RootGame.Instance.skillTrainersGo.FindInTree ("EL_" + Type);
		uiNameTxt = skillTrainerGo.FindInTree<Text> ("TXT_" + Type + "Name");
		uiSkillDescriptionTxt = skillTrainerGo.FindInTree<Text> ("TXT_" + Type + "Description");
		uiSkillTrainerHireBtn = skillTrainerGo.FindInTree<Button> ("BTN_" + Type + "Hire");
		uiSkillTrainerHireImg = skillTrainerGo.FindInTree<Image> ("IMG_" + Type + "Hire");
		uiPartnerSkillsBtn = skillTrainerGo.FindInTree<Button> ("BTN_" + Type + "Skills");
		txtHireCost = skillTrainerGo.FindInTree<Text> ("TXT_HireCost");
		imgHired = skillTrainerGo.FindInTree<Image>("IMG_Hired");

		// Uses the trainer's enum value as the skill index, so sList must follow trainer order.
		skill = RootGame.Instance.sList [(int)Type];

        // The name texts filled here are later copied into the info popup.
        uiNameTxt.text = GetElementNameFromEnum(mType.ToString(), true);
        uiSkillDescriptionTxt.text = GetElementNameFromEnum(skill.Type.ToString(), true);

        txtHireCost.text = ChangeResourceAmountFormat(mExpNeedToHire);
		
		LoadIconImages ("Sprites/SkillTrainers/map_skills_trainer_01", skillTrainerGo);

		skillTrainersInfo = RootGame.Instance.skillTrainersInfo;

		// Sets the initial visibility of the hire button and hired image from isOwned.
		UpdateUI ();
	}

	private void HandleOnAction (object sender, GameActionArgs e)
	{
		switch (e.Message) 
		{
            case EMessage.CurrencyExpChanged:
                SetButtonsTextures();
                break;
        }
    }

	private void LoadIconImages (string source, GameObject rootGo)
	{
		Sprite[] icons = Resources.LoadAll<Sprite>(source);

		string[] names = new string[icons.Length];

		for (int i = 0; i < names.Length; i++)
			names[i] = icons [i].name;

		// Icon

		mIconSpr = GetSpriteByName(icons, names, "_icon");

		if (mIconSpr == null)
			mIconSpr = Resources.Load<Sprite> ("Sprites/Skills/Deffault_icon");

		uiIconImg = rootGo.FindInTree<Image> ("IMG_Icon");
		uiIconImg.sprite = mIconSpr;

		// ShadowIcon

		uiShadowIconImg = rootGo.FindInTree<Image> ("IMG_ShadowIcon");

		// This sheet's shadow sprites use the "_icon_shadow" suffix. Without one, the shadow image
		// keeps its existing sprite.
		mSkillShadowIconSpr = GetSpriteByName(icons, names, "_icon_shadow");

		if (mSkillShadowIconSpr != null)
			uiShadowIconImg.sprite = mSkillShadowIconSpr;
	}

	/// <summary>
	/// Builds a fresh SpriteState through RootGame's helpers. It uses the enabled idle and pressed
	/// sprites when exp reaches the hire cost, otherwise the disabled sprite, and then assigns it
	/// to the button.
	/// </summary>
	private void SetButtonsTextures ()
	{
        SpriteState skillTrainersSpriteState = new SpriteState();


        if(RootGame.Instance.Exp >= ExpNeedToHire)
            RootGame.Instance.SetBtnEnableTexture(ref skillTrainersSpriteState, uiSkillTrainerHireImg, RootGame.Instance.sprSkillBuyIdle, RootGame.Instance.sprSkillBuyPressed);
        else RootGame.Instance.SetBtnDisableTexture(ref skillTrainersSpriteState, uiSkillTrainerHireImg, RootGame.Instance.sprSkillBuyDisabled);

        uiSkillTrainerHireBtn.spriteState = skillTrainersSpriteState;
    }

	private void UpdateUI ()
	{
		// Once the trainer is owned, the hire button is hidden and the hired image is shown.
		uiSkillTrainerHireBtn.gameObject.SetActive (!isOwned);

		imgHired.gameObject.SetActive (isOwned);
	}

	public override void Reset ()
	{
		base.Reset ();
		isOwned = false;
		UpdateUI ();
	}

	/// <summary>
	/// Only flips ownership and refreshes the visuals; no exp is taken and no learning is started
	/// here.
	/// </summary>
	public void Hire()
	{
		isOwned = true;

		UpdateUI ();

		SetButtonsTextures ();
	}

	/// <summary>
	/// Writes into the popup that every trainer shares, so the popup shows whichever trainer last
	/// switched to Info.
	/// </summary>
	private void ShowInfoPopup()
	{
		skillTrainersInfo.imgIcon.sprite = mIconSpr;
		skillTrainersInfo.txtName.text = uiNameTxt.text;
		skillTrainersInfo.txtSkill.text = uiSkillDescriptionTxt.text;
		skillTrainersInfo.txtDescription.text = SkillTrainerUtils.GetDescription (Type);
	}
}
