/*
 * Positions and toggles a critical-hit explosion: GetRandomPosition moves its RectTransform to a
 * random offset around the anchored origin, and Activate and Deactivate show or hide the object.
 */
using UnityEngine;

// Класс отвечает за создание взрыва при нанесении критического удара
public class Explosion : BaseBehaviour
{
    private Vector3 startPos;
    private RectTransform rectTransform;

    /// <summary>
    /// Offsets are drawn from [-15, 15] on x and [-25, 25] on y, since float Random.Range includes
    /// both ends.
    /// </summary>
    float xLimit = 15;
    float yLimit = 25;

    #region MonoBehaviour

    public override void Awake()
    {
        base.Awake();

        rectTransform = GetComponent<RectTransform>();
    }

    public override void Start()
    {
        base.Start();

        startPos = Vector3.zero;
    }

    #endregion


    public void GetRandomPosition()
    {
        rectTransform.anchoredPosition = new Vector2(startPos.x + Random.Range(-xLimit, xLimit),
                                                      startPos.y + Random.Range(-yLimit, yLimit));
    }

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
