using UnityEngine;

public class AnimateModesDialog : MonoBehaviour {
	public AnimateTweenUsingPositionArray Surv;
	public AnimateTweenUsingPositionArray Esc;
	public AnimateTweenUsingPositionArray Riot;

	void OnEnable()
	{
		Surv.MoveToPostion(0, false, 0.5f);
		Esc.MoveToPostion(0, false, 0f);
		Riot.MoveToPostion(0, false, 0.25f);		
		// Hides itself 2 s after each enable, so every reopening replays the button moves.
		Invoke("DisableSelf", 2f);
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void DisableSelf()
	{
		gameObject.SetActive(false);
	}
}
