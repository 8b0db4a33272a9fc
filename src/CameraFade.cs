using UnityEngine;

/// <summary>
/// A full screen overlay whose colour is set at once or faded frame by frame.
/// </summary>
public class CameraFade : MonoBehaviour
{
	public Color color;
	Color fadeFrom, fadeTo;
	float fadeTime, fadePassed;

	public void SetScreenOverlayColor(Color newColor)
	{
		color = newColor;
		fadeTime = 0f;
	}

	public void StartFade(Color newColor, float seconds)
	{
		fadeFrom = color;
		fadeTo = newColor;
		fadeTime = seconds;
		fadePassed = 0f;
	}

	void Update()
	{
		if (fadeTime > 0f && fadePassed < fadeTime)
		{
			fadePassed += Time.deltaTime;
			color = Color.Lerp(fadeFrom, fadeTo, fadePassed / fadeTime);
		}
	}
}
