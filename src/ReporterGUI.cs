using UnityEngine;

/// <summary>
/// Forwards each OnGUI pass to a Reporter component that Awake looks up once on the same
/// GameObject.
/// </summary>
public class ReporterGUI : MonoBehaviour {
	
	private Reporter reporter;

	void Awake () {
		this.reporter = gameObject.GetComponent<Reporter>();
	}
	
	void OnGUI () {
        reporter.OnGUIDraw ();
	}
	
}
