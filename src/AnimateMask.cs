/*
 * Starts one looping LeanTween at Start: with no ScalingObject it slides depthMask to
 * targetPosition after a random delay, either bouncing back and forth or restarting from the start
 * each loop; otherwise it ping-pongs ScalingObject's X scale.
 */
using UnityEngine;
using System.Collections;

public class AnimateMask : MonoBehaviour {

	public GameObject depthMask;
	public Vector3 targetPosition;
	public float shineAnimTime=2F;
	float delayTime;
	public GameObject ScalingObject;
	public float scaleX = 9F;
	public float scaleTime = 3F;
	public bool IsPingPong =false;
		
	// Use this for initialization
	void Start () 
	{
		if(ScalingObject == null)
		{
			// Integer Range excludes its maximum, so the duration is 3 or 4 seconds and the delay
			// is 4 to 7 seconds.
			shineAnimTime =UnityEngine.Random.Range(3,5);
			delayTime =UnityEngine.Random.Range(4,8);
			if(IsPingPong)
			{
				LeanTween.moveLocal(depthMask,targetPosition, shineAnimTime).setLoopPingPong().setEase(LeanTweenType.easeInOutExpo).setDelay(delayTime);
			}
			else
			{
				LeanTween.moveLocal(depthMask,targetPosition, shineAnimTime).setLoopClamp().setEase(LeanTweenType.easeInOutExpo).setDelay(delayTime);
			}
		}
		else
		{
			LeanTween.scaleX(ScalingObject, scaleX, scaleTime).setLoopPingPong().setEase(LeanTweenType.easeInOutExpo).setDelay(1f);
		}
	}
	
	// Update is called once per frame
	void Update () {

		StartCoroutine(randomizeValues());
	}

	IEnumerator randomizeValues()
	{
		yield return new WaitForSeconds(3F);

		shineAnimTime =UnityEngine.Random.Range(3,6);
		delayTime =UnityEngine.Random.Range(4,8);

	}
}
