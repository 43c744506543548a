/*
 * Holds one skill row for a partner: the level that unlocks it, its description, its percent value
 * and the booster type it applies. Partner builds these from skill data and compares Level with
 * its own level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;
using Object = UnityEngine.Object;

[System.Serializable]
public class PartnerSkillReq
{
    [SerializeField]
    public string Name { get; set; }
    [SerializeField]
    public int Level { get; set; }
    [SerializeField]
    public string Description { get; set; }
    [SerializeField]
    public int Value { get; set; }
    [SerializeField]
    public PartnerBooster.EType BoosterType { get; set; }

    public PartnerSkillReq(string name, int level, string description, int value, PartnerBooster.EType boosterType)
    {
        Name = name;
        Level = level;
        Description = description;
        Value = value;
        BoosterType = boosterType;
    }

	/// <summary>
	/// Lists every field, mainly for logging.
	/// </summary>
	public override string ToString()
	{
		return "mName =" + Name + " mLevel =" + Level + " mDescription =" + Description + " mValue =" + Value + " boosterType =" + BoosterType;
	}
}
