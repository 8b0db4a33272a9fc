using UnityEngine;

/// <summary>
/// A panel or button that moves between the local positions that the scene gives it: index 0 is
/// on screen and 1 off screen.
/// </summary>
public class AnimateTweenUsingPositionArray : MonoBehaviour
{
	public Vector3[] positions;
	public float time = 0.5f;
	public LeanTweenType ease = LeanTweenType.easeOutBack;

	public void MoveToPostion(int index, bool flag, float delay)
	{
		MoveToPostion(index, flag, delay, null);
	}

	/// <summary>
	/// Tweens to positions[index] after the delay, then calls onComplete. Every caller passes false
	/// for flag, which has no meaning here.
	/// </summary>
	public void MoveToPostion(int index, bool flag, float delay, System.Action onComplete)
	{
		LTDescr tween = LeanTween.moveLocal(gameObject, positions[index], time).setEase(ease).setDelay(delay);
		tween.onComplete += onComplete;
	}
}
