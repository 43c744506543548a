// Stand-in for the Unity Logs Viewer "Reporter" component (draws nothing here).
using UnityEngine;

public class Reporter : MonoBehaviour
{
	public void OnGUIDraw()
	{
	}
}
