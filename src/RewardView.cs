/*
 * Reward popup whose write-only properties each format an amount with the "0" pattern into one
 * text label; PromoCodeReaderView sets all three after opening it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardView : ViewBase
{
	[SerializeField]
	Text _countPlatinumBars;
	[SerializeField]
	Text _countExp;
	[SerializeField]
	Text _countGoldBars;

	public double CountPlatinumBars
	{
		set
		{
			_countPlatinumBars.text = ChangeResourceAmountFormat(value, "0");
		}
	}

	public double CountExp
	{
		set
		{
			_countExp.text = ChangeResourceAmountFormat(value, "0");
		}
	}

	public double CountGoldBars
	{
		set
		{
			_countGoldBars.text = ChangeResourceAmountFormat(value, "0");
		}
	}
}
