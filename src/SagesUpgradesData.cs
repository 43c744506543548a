/*
 * One serializable sages-upgrade row with a name, source, price and description. Each value is a
 * string in a private serialized field, reached through an ExposeProperty wrapper.
 */
using UnityEngine;

[System.Serializable]
public class SagesUpgradesData
{
	[SerializeField] private string name;
	[ExposeProperty]
	public string Name
	{
		get { return name; }
		set { name = value; }
	}
	[SerializeField] private string source;
	[ExposeProperty]
	public string Source
	{
		get { return source; }
		set { source = value; }
	}
	/// <summary>
	/// Price is stored as text, so any arithmetic on it needs a parse first.
	/// </summary>
	[SerializeField] private string price;
	[ExposeProperty]
	public string Price
	{
		get { return price; }
		set { price = value; }
	}
	[SerializeField] private string description;
	[ExposeProperty]
	public string Description
	{
		get { return description; }
		set { description = value; }
	}
}
