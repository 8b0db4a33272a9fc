/*
 * Ping-pongs one coordinate between P1 and P2 over time seconds with the chosen ease: Horizontal
 * drives local X, Vertical drives world Y, and the other coordinates keep their current values at
 * each step.
 */
using UnityEngine;

public class BGFlareAnimaton : MonoBehaviour {

	public enum Direction {Horizontal, Vertical}
	public Direction selectedDir;
	
	public float P1 = 0F;
	public float P2 = 0F;
	public float time = 1F;
	public 	LeanTweenType ease = LeanTweenType.easeInBack;

	// Use this for initialization
	void Start ()
	{
		LeanTween.value(gameObject,(float val)=>{
				if(selectedDir == Direction.Horizontal)
				gameObject.transform.localPosition = new Vector3(val,transform.localPosition.y,transform.localPosition.z);
				else
					gameObject.transform.position = new Vector3(transform.position.x,val,transform.position.z);
		}, P1,P2,time).setLoopPingPong().setEase(ease);
	}
}
