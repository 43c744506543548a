/*
 * Base for popups: Show and Hide run the OnShow or OnHide hook before toggling the GameObject
 * active.
 */
using UnityEngine;

public abstract class ViewBase : BaseBehaviour
{
	protected virtual void OnShow()
	{
	}

	protected virtual void OnHide()
	{
	}

	public void Show()
	{
		OnShow();
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		OnHide();
		gameObject.SetActive(false);
	}
}
