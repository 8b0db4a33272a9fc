using UnityEngine;

/// <summary>
/// Empty marker; PanelAnimation finds its blinking stars by this type.
/// </summary>
public class DummyScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
