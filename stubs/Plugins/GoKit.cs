// Stand-in for the GoKit tween library (no renderer: a tween puts the transform at its end at once).
using UnityEngine;

public enum GoEaseType
{
	BackInOut
}

public class Go : MonoBehaviour
{
	public static GoEaseType defaultEaseType;
}

public static class GoKitTweenExtensions
{
	public static void positionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		self.position = isRelative ? self.position + endValue : endValue;
	}
}
