/*
 * Creates one Booster per Booster.EType only when the list is empty, so a list that is already
 * filled is kept. It then records how many boosters there are.
 */
using System;
using UnityEngine;

public class BoostersCreator : GameElementsCreator
{
	public override void Create()
	{
		if (RootGame.Instance.boostersList.Count == 0)
		{
			foreach (Booster.EType type in Enum.GetValues(typeof(Booster.EType)))
			{
				RootGame.Instance.boostersList.Add(new Booster(type));	
			}
		}
		
		RootGame.Instance.BOOSTERS_COUNT = RootGame.Instance.boostersList.Count;
	}

	protected override void CreateGameObjects(int typeNumb)
	{
	}
}
