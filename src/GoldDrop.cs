using UnityEngine;

// Класс, который отвечает за анимацию выпадания золота при убийстве противника
public class GoldDrop : BaseBehaviour
{
    [HideInInspector]
    public double goldAmountOnUIReached;

    /// <summary>
    /// The gold counter message is sent when the drop is removed, presumably timed by its
    /// animation, so the shown gold catches up once the coin arrives.
    /// </summary>
    public void Destroy()
    {
        Destroy(gameObject);

        RootGame.Instance.Notify(EMessage.GoldDropReachedUIText, goldAmountOnUIReached, null);
    }
}
