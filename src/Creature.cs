/*
 * A Unity component with no behaviour of its own; each lifecycle override only calls
 * BaseBehaviour.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Creature : BaseBehaviour
{
	public Creature()
	{
	}

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();
	}


	public override void Update()
	{
		base.Update();
	}
}
