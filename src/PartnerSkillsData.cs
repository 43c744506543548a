/*
 * One serializable partner-skill row with a name, level, description, number and type. Each value
 * sits in a private serialized field behind an upper-case ExposeProperty wrapper.
 */
using UnityEngine;

[System.Serializable]
public class PartnerSkillsData
{
	[SerializeField] private string name;
	[ExposeProperty]
	public string NAME
	{
		get { return name; }
		set { name = value; }
	}
	/// <summary>
	/// Level and number are stored as integers, while type is kept as text.
	/// </summary>
	[SerializeField] private int level;
	[ExposeProperty]
	public int LEVEL
	{
		get { return level; }
		set { level = value; }
	}
	[SerializeField] private string description;
	[ExposeProperty]
	public string DESCRIPTION
	{
		get { return description; }
		set { description = value; }
	}
	[SerializeField] private int number;
	[ExposeProperty]
	public int NUMBER
	{
		get { return number; }
		set { number = value; }
	}
	[SerializeField] private string type;
	[ExposeProperty]
	public string TYPE
	{
		get { return type; }
		set { type = value; }
	}
}
