using UnityEngine;

/// <summary>
/// Empty handlers, so animation events with these names find a receiver on this object.
/// </summary>
public class DummyAnimationEvents : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playAttackSound()
	{
	}
	
	public void OnKickAttackStart()
	{
	}
	
	public void OnKickAttackEnd()
	{
	}

	public void playWalkSound()
	{
	}
}
