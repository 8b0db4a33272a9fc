using UnityEngine;

/// <summary>
/// Marker component; ShipMovement collects these under its Path.
/// </summary>
public class WayPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
