/*
 * Builds the Partners scroll with its title and one element per Partner.EType, and wires each
 * element's Hire and Skills buttons to PartnersManager. Partner models are created only when the
 * list is empty. A list that is already filled instead gets the Orewall partner's skill
 * requirement list rebuilt if that list is missing or empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PartnersCreator : GameElementsCreator
{
	public override void Create()
	{
		GameObject partnersScroll = CreateScroll("Partners", RootGame.Instance.partnersGo);

		CreateTextTitle ("Partners", RootGame.Instance.scrollContent, partnersScroll);
		
		foreach (Partner.EType type in Enum.GetValues(typeof(Partner.EType)))
		{
			CreateGameObjects((int)type);
		}

		if (RootGame.Instance.partnersList.Count == 0)
		{
			foreach (Partner.EType type in Enum.GetValues(typeof(Partner.EType)))
			{
				RootGame.Instance.partnersList.Add(new Partner(type));
			}
		}
		else
		{
			FixProblemWithOrewallPartner();
		}

		RootGame.Instance.PARTNERS_COUNT = RootGame.Instance.partnersList.Count;
	}

	/// <summary>
	/// A list with no Orewall partner makes GetPartnerByType throw. The error is logged, and
	/// creation carries on.
	/// </summary>
	void FixProblemWithOrewallPartner()
	{
		try
		{
			var orewallPartner = GetPartnerByType(Partner.EType.Orewall);
			
			if (orewallPartner.partnerSkillsReqList == null || orewallPartner.partnerSkillsReqList.Count == 0)
			{
				orewallPartner.CreatePartnerSkillsReqList();
			}
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message);
		}
	}

	protected override void CreateGameObjects(int typeNumb)
	{
		// The element names in the lookups below depend on the renaming CreateGameElements does,
		// for example "BTN_OrewallHire".
		CreateGameElements("EL_", "Partner", ((Partner.EType)typeNumb).ToString(), RootGame.Instance.scrollContent);

		var partnerGo = RootGame.Instance.scrollContent.FindInTree ("EL_" + (Partner.EType)typeNumb);
		
		Button partnerHireBtn = partnerGo.FindInTree<Button>("BTN_" + (Partner.EType)typeNumb + "Hire");
		partnerHireBtn.onClick.AddListener (() => RootGame.PartnersManager.OnProcessUI (partnerHireBtn.gameObject));

		Button uiPartnerSkillsBtn = partnerGo.FindInTree<Button>("BTN_" + (Partner.EType)typeNumb + "Skills");
		uiPartnerSkillsBtn.onClick.AddListener(() => RootGame.PartnersManager.OnProcessUI(uiPartnerSkillsBtn.gameObject));
	}

	/// <summary>
	/// Replaces the model list with new partners, one per type. The UI built in Create is left as
	/// it is.
	/// </summary>
	public void Reset()
	{
		RootGame.Instance.partnersList = new List<Partner>();
		foreach (Partner.EType type in Enum.GetValues(typeof(Partner.EType)))
		{
			RootGame.Instance.partnersList.Add(new Partner(type));
		}
	}

	private Partner GetPartnerByType(Partner.EType type)
	{
		foreach (Partner p in RootGame.Instance.partnersList)
			if (p.Type == type)
				return p;
		
		throw new Exception("Incorrect Partner Type =" + type);
	}
}
