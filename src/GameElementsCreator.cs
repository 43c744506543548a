/*
 * Base for creators that build scroll lists from prefabs under Resources/Prefabs and rename the
 * children so that each copy's names contain its type, which later FindInTree lookups depend on.
 * CreateScroll stores the new scroll's content in RootGame.Instance.scrollContent. The title and
 * element helpers are then called with that as the parent, so CreateScroll has to come first.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class GameElementsCreator : IGameElementCreator
{
	protected GameElementsCreator()
	{
	}

	public abstract void Create();

	#region Creator methods

	protected virtual void CreateGameObjects(int typeNumb)
	{
	}

	/// <summary>
	/// Children named with "TextTitle" become, for example, "TextTitle_Partners", so the exit
	/// button can be found as "BTN_TextTitle_PartnersExit". The button is then moved under the
	/// "ClosePanel" of the gsSbGo child that has the given name. Names that already contain the
	/// name are skipped, so they are not renamed twice.
	/// </summary>
	protected void CreateTextTitle(string name, GameObject parentGo, GameObject exitBtnParentGo)
	{
		GameObject uiTextTitleGo = Object.Instantiate(Resources.Load("Prefabs/TextTitle") as GameObject);
		uiTextTitleGo.transform.SetParent(parentGo.transform , false);
		uiTextTitleGo.name = "TextTitle_" + name;

		foreach (RectTransform rectTransform in uiTextTitleGo.GetComponentsInChildren<RectTransform>())
		{
			if (!rectTransform.name.Contains(name) && rectTransform.name.Contains("TextTitle"))
			{
				rectTransform.name = rectTransform.name.Replace("TextTitle", "TextTitle_" + name);
			}
		}

		var gs = RootGame.Instance.gsSbGo;

		Button exitBtn = parentGo.FindInTree<Button>("BTN_TextTitle_" + name + "Exit");
		exitBtn.transform.SetParent (gs.FindInTree (name).FindInTree<Transform>("ClosePanel"), false);
		exitBtn.onClick.AddListener(() => RootGame.Instance.OnProcessUI(exitBtn.gameObject));
	}

	protected GameObject CreateScroll(string name, GameObject parentGo)
	{
		var scrollGo = Object.Instantiate(Resources.Load("Prefabs/Scroll") as GameObject);
		scrollGo.transform.SetParent(parentGo.transform, false);
		scrollGo.transform.SetAsFirstSibling();
		scrollGo.name = "Scroll_" + name;
		RootGame.Instance.scrollContent = scrollGo.FindInTree ("ScrollContent");
		return scrollGo;
	}

	protected GameObject InstantiateGameElement(string prefixStr, string nameInPrefabs, string typeStr, GameObject parentGo)
	{
		var gameElementGo = Object.Instantiate(Resources.Load("Prefabs/" + prefixStr + nameInPrefabs) as GameObject);
		gameElementGo.transform.SetParent(parentGo.transform, false);
		gameElementGo.name = prefixStr + typeStr;
		
		return gameElementGo;
	}

	/// <summary>
	/// Example: prefix "EL_", prefab "Partner" and type "Orewall" load "Prefabs/EL_Partner", name
	/// the root "EL_Orewall", and rename the child "BTN_PartnerHire" to "BTN_OrewallHire". Inactive
	/// children are included, and a null prefix counts as empty.
	/// </summary>
	protected void CreateGameElements(string prefixStr, string nameInPrefabs, string typeStr, GameObject parentGo)
	{
		if(prefixStr == null)
		{
			prefixStr = string.Empty;
		}

		var gameElementGo = InstantiateGameElement(prefixStr, nameInPrefabs, typeStr, parentGo);
		
		foreach (RectTransform rectTransform in gameElementGo.GetComponentsInChildren<RectTransform>(true))
		{
			if (!rectTransform.name.Contains(typeStr) && rectTransform.name.Contains(nameInPrefabs))
			{
				rectTransform.name = rectTransform.name.Replace(nameInPrefabs, typeStr);
			}
		}
	}
	#endregion
}
