using UnityEngine;

/// <summary>
/// Tags, the selected mode and level, and the values that one mission shares between its scripts.
/// </summary>
public static class Constants
{
	public const string TANK3D_TAG_PLAYER = "PlayerTank";
	public const string TANK3D_TAG_ENEMY = "EnemyTank";

	// Escape levels are the serial levels: both names stand for the one mode.
	public enum GAME_MODE { SURVIVAL, ESCAPE, RIOT, SERIAL = ESCAPE }
	public enum Android_Scene { MENU, GAMEPLAY }

	public static GAME_MODE SelectedGameMode = GAME_MODE.ESCAPE;
	public static int Selected_Level = 1;
	public static int level;
	public static int cashcollected;
	public static int lastSurvKilled;
	public static bool isGameOver;
	public static bool isFirstGameLaunch = true;
	public static bool OnNextPressed;
	public static bool IsFromCinematics;
	public static bool retryWithPromoTank;
	public static bool hasPlayedWithPromo;
	public static string IAPEventFlowString = "";
	public static Android_Scene Current_Scene = Android_Scene.MENU;

	/// <summary>
	/// The mode's name, as the analytics events spell it.
	/// </summary>
	public static string Return_Game_Mode()
	{
		switch (SelectedGameMode)
		{
		case GAME_MODE.SURVIVAL:
			return "Survival";
		case GAME_MODE.RIOT:
			return "Riot";
		default:
			return "Escape";
		}
	}

	/// <summary>
	/// Puts the per-mission values back to their start.
	/// </summary>
	public static void reset()
	{
		cashcollected = 0;
		lastSurvKilled = 0;
		isGameOver = false;
	}
}
