/*
 * Abstract game element whose Start and Update only call the base; each subclass supplies Init.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class Trophy : GameElement
{
	public abstract override void Init ();

	public override void Start()
	{
		base.Start ();
	}

	public override void Update()
	{
		base.Update ();
	}
}
