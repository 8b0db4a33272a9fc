using UnityEngine;

public class EnergyMode : MonoBehaviour {

	public GameObject ChildEffect;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Shows or hides the effect object; ChildEffect must be assigned.
	/// </summary>
	public void SetEnergyMode(bool on)
	{
		ChildEffect.SetActive(on);
	}
}
