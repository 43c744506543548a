/*
 * Popup opened through ViewSystem; its write-only Title sets the label text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageView : ViewBase
{
	[SerializeField]
	private Text _title;

	public string Title
	{
		set
		{
			_title.text = value;
		}
	}
}
