using UnityEngine;

/// <summary>
/// The level buttons of the Escape and Riot level screens, and the mode and level choice that
/// the mode buttons and level buttons send here.
/// </summary>
public class LevelButtonsInitializer : MonoBehaviour
{
	public TextMesh[] escapeLevels;
	public TextMesh[] riotLevels;

	/// <summary>
	/// Shows each level button open (its number) or locked, from the saved progress.
	/// </summary>
	public void refreshLevels()
	{
		refresh(escapeLevels, PreferenceManager.getEscapeLevel());
		refresh(riotLevels, PreferenceManager.getRiotLevel());
	}

	void refresh(TextMesh[] buttons, int highestOpen)
	{
		for (int i = 0; i < buttons.Length; i++)
			buttons[i].text = i + 1 <= highestOpen ? (i + 1).ToString() : "LOCKED";
	}

	void OnSurvivalPressed()
	{
		Constants.SelectedGameMode = Constants.GAME_MODE.SURVIVAL;
		FindObjectOfType<MainMenu>().loadGameplayScene();
	}

	void OnEscapePressed()
	{
		MainMenu menu = FindObjectOfType<MainMenu>();
		showLevels(menu, Constants.GAME_MODE.SERIAL, menu.LevelScreen);
	}

	void OnRiotPressed()
	{
		MainMenu menu = FindObjectOfType<MainMenu>();
		showLevels(menu, Constants.GAME_MODE.RIOT, menu.RiotLevelScreen);
	}

	void showLevels(MainMenu menu, Constants.GAME_MODE mode, AnimateTweenUsingPositionArray levelScreen)
	{
		Constants.SelectedGameMode = mode;
		menu.LevelsMain.MoveToPostion(1, false, 0f);
		levelScreen.MoveToPostion(0, false, 0f);
		menu.currentView = MainMenu.View.LEVELS;
	}

	/// <summary>
	/// Plays the level of the selected mode when it is open; a locked level does nothing.
	/// </summary>
	void OnLevelPressed(int level)
	{
		int highestOpen = Constants.SelectedGameMode == Constants.GAME_MODE.RIOT ? PreferenceManager.getRiotLevel() : PreferenceManager.getEscapeLevel();
		if (level <= highestOpen)
		{
			Constants.Selected_Level = level;
			FindObjectOfType<MainMenu>().loadGameplayScene();
		}
	}
}
