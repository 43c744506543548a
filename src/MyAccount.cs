/*
 * Serializable account record with a default constructor that fills in sample values, and a Clone
 * that builds a copy through the full constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MyAccount : ICloneable
{
	[SerializeField]
	public string mName;
	[SerializeField]
	public int mAccountNumber;
	[SerializeField]
	public float mMoney;
	[SerializeField]
	public List<string> mList;

	public MyAccount()
	{
		mName = "Mike";
		mAccountNumber = 251334043;
		mMoney = 2050.55f;
		mList = new List<string>();
		mList.Add("Kill!");
	}

	public MyAccount(string name, int accountNumber, float money, List<string> list)
	{
		mName = name;
		mAccountNumber = accountNumber;
		mMoney = money;
		// The list is copied so a clone never shares its list with the source. A null list makes
		// this line throw.
		mList = new List<string>(list);
	}

	public object Clone()
	{
		return (new MyAccount(mName, mAccountNumber, mMoney, mList));
	}
}
