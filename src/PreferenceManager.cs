using UnityEngine;

/// <summary>
/// The player's saved progress and settings, kept in PlayerPrefs.
/// </summary>
public static class PreferenceManager
{
	// Level n of the XP levels takes n * XP_PER_LEVEL points; level 1 starts at 0.
	const int XP_PER_LEVEL = 100;

	public static bool AdsRemoved
	{
		get { return PlayerPrefs.GetInt("AdsRemoved", 0) == 1; }
		set { PlayerPrefs.SetInt("AdsRemoved", value ? 1 : 0); }
	}

	public static bool HasRatedUs
	{
		get { return PlayerPrefs.GetInt("HasRatedUs", 0) == 1; }
		set { PlayerPrefs.SetInt("HasRatedUs", value ? 1 : 0); }
	}

	public static int RateUsCounter
	{
		get { return PlayerPrefs.GetInt("RateUsCounter", 0); }
		set { PlayerPrefs.SetInt("RateUsCounter", value); }
	}

	public static int getPlayerCash()
	{
		return PlayerPrefs.GetInt("PlayerCash", 0);
	}

	public static void setPlayerCash(int cash)
	{
		PlayerPrefs.SetInt("PlayerCash", cash);
	}

	public static void incrementPlayerCash(int cash)
	{
		setPlayerCash(getPlayerCash() + cash);
	}

	public static int getPlayerCoins()
	{
		return PlayerPrefs.GetInt("PlayerCoins", 0);
	}

	public static void incrementPlayerCoins(int coins)
	{
		PlayerPrefs.SetInt("PlayerCoins", getPlayerCoins() + coins);
	}

	public static void decrementPlayerCoins(int coins)
	{
		PlayerPrefs.SetInt("PlayerCoins", getPlayerCoins() - coins);
	}

	/// <summary>
	/// Sound is on until it is turned off.
	/// </summary>
	public static bool getSoundStatus()
	{
		return PlayerPrefs.GetInt("SoundStatus", 1) == 1;
	}

	/// <summary>
	/// 0 until the super move tutorial is done.
	/// </summary>
	public static int getSuperMoveTutorial()
	{
		return PlayerPrefs.GetInt("SuperMoveTutorial", 0);
	}

	public static int getSurvLast()
	{
		return PlayerPrefs.GetInt("SurvLast", 0);
	}

	public static void setSurvLast(int killed)
	{
		PlayerPrefs.SetInt("SurvLast", killed);
	}

	public static int getSurvivalMax()
	{
		return PlayerPrefs.GetInt("SurvivalMax", 0);
	}

	public static void setSurvivalMax(int killed)
	{
		PlayerPrefs.SetInt("SurvivalMax", killed);
	}

	public static int getXP()
	{
		return PlayerPrefs.GetInt("XP", 0);
	}

	public static void setXP(int xp)
	{
		PlayerPrefs.SetInt("XP", xp);
	}

	public static int getXP_LEVEL()
	{
		int p = 0, q = 0;
		return getXP_LEVEL(ref p, ref q);
	}

	/// <summary>
	/// The XP level; p of q points are gained within it.
	/// </summary>
	public static int getXP_LEVEL(ref int p, ref int q)
	{
		int level = 1;
		p = getXP();
		q = XP_PER_LEVEL;
		while (p >= q)
		{
			p -= q;
			level++;
			q = XP_PER_LEVEL * level;
		}
		return level;
	}

	/// <summary>
	/// The highest open Escape level, 1 at first.
	/// </summary>
	public static int getEscapeLevel()
	{
		return PlayerPrefs.GetInt("EscapeLevel", 1);
	}

	public static void setEscapeLevel(int level)
	{
		PlayerPrefs.SetInt("EscapeLevel", level);
	}

	/// <summary>
	/// The highest open Riot level, 1 at first.
	/// </summary>
	public static int getRiotLevel()
	{
		return PlayerPrefs.GetInt("RiotLevel", 1);
	}

	public static void setRiotLevel(int level)
	{
		PlayerPrefs.SetInt("RiotLevel", level);
	}

	/// <summary>
	/// Opens the Escape levels up to this one.
	/// </summary>
	public static void setLevelUnlocked(int level)
	{
		if (getEscapeLevel() < level)
			setEscapeLevel(level);
	}

	public static void setitemBought(int item)
	{
		PlayerPrefs.SetInt("ItemBought" + item, 1);
	}

	public static bool isItemBought(int item)
	{
		return PlayerPrefs.GetInt("ItemBought" + item, 0) == 1;
	}

	public static int getItemEquipped()
	{
		return PlayerPrefs.GetInt("ItemEquipped", 0);
	}

	public static void setItemEquipped(int item)
	{
		PlayerPrefs.SetInt("ItemEquipped", item);
	}

	public static bool isFirstLaunch()
	{
		return PlayerPrefs.GetInt("FirstLaunch", 1) == 1;
	}

	public static void setFirstLaunch()
	{
		PlayerPrefs.SetInt("FirstLaunch", 0);
	}
}
