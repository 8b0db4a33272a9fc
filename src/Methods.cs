using UnityEngine;

/// <summary>
/// Small helpers that the menu and the HUD share.
/// </summary>
public static class Methods
{
	public static void UpdateText(TextMesh textMesh, string text)
	{
		textMesh.text = text;
	}

	public static void pauseGame()
	{
		Time.timeScale = 0f;
	}

	public static void resumeGame()
	{
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Plays nothing while sound is off, as SoundManager does.
	/// </summary>
	public static void playSound(AudioSource source)
	{
		if (PreferenceManager.getSoundStatus())
			source.Play();
	}
}
