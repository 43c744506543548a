/*
 * A ScriptableObject asset holding TrophiesCT rows in dataArray. It also stores the sheet and
 * worksheet names in hidden serialized fields, which the ExposeProperty wrappers read and write.
 */
using UnityEngine;

[System.Serializable]
public class TrophiesCT : ScriptableObject
{
	public TrophiesCTData[] dataArray;

	[ExposeProperty]
	public string SheetName 
	{ 
		get { return sheetName; }
		set{ sheetName = value; } 
	}
	
	[SerializeField, HideInInspector] 
	public string sheetName = string.Empty;
	[ExposeProperty]
	public string WorksheetName 
	{ 
		get { return worksheetName; }
		set{ worksheetName = value; } 
	}
	
	[SerializeField, HideInInspector] 
	public string worksheetName = string.Empty;
	
	/// <summary>
	/// Replaces a null dataArray with an empty array, so code that loops over the rows never meets
	/// null.
	/// </summary>
	void OnEnable()
	{
		if (dataArray == null)
		{
			dataArray = new TrophiesCTData[0];
		}
	}
}
