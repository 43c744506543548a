/*
 * Abstract upgrade base: subclasses supply Init, while Start and Update forward to GameElement.
 */
using UnityEngine;

[System.Serializable]
public abstract class Upgrade : GameElement
{
	public abstract override void Init();

	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();
	}
}
