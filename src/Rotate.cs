using UnityEngine;

/// <summary>
/// Spins its object about the Y axis at 100 degrees per second, independent of frame rate.
/// </summary>
public class Rotate : MonoBehaviour
{
    Vector3 angle;

    void Start()
    {
        angle = transform.eulerAngles;
    }

    void Update()
    {
        angle.y += Time.deltaTime * 100;
        transform.eulerAngles = angle;
    }
}
