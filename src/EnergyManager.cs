using System;
using UnityEngine;

/// <summary>
/// Energy from 0 to 10: one unit is spent per game and one is regained every 600 seconds of real
/// time, also while the game is closed, since the value and its time are saved.
/// </summary>
public static class EnergyManager
{
	public const int MAX_ENERGY = 10;
	public const int SECONDS_PER_UNIT = 600;

	static long Now
	{
		get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
	}

	// The time from which the next unit is counted, saved beside the value.
	static long Since
	{
		get { return long.Parse(PlayerPrefs.GetString("EnergyTime", Now.ToString())); }
		set { PlayerPrefs.SetString("EnergyTime", value.ToString()); }
	}

	public static int EnergyValue
	{
		get
		{
			int energy = PlayerPrefs.GetInt("Energy", MAX_ENERGY);
			long since = Since;
			long regained = (Now - since) / SECONDS_PER_UNIT;
			if (energy < MAX_ENERGY && regained > 0)
			{
				energy = (int)Math.Min(MAX_ENERGY, energy + regained);
				PlayerPrefs.SetInt("Energy", energy);
				Since = since + regained * SECONDS_PER_UNIT;
			}
			return energy;
		}
	}

	public static float EnergyPercentage
	{
		get { return EnergyValue / (float)MAX_ENERGY; }
	}

	/// <summary>
	/// Seconds until the energy is full again.
	/// </summary>
	public static float RemainingSeconds
	{
		get
		{
			int energy = EnergyValue;
			if (energy >= MAX_ENERGY)
				return 0f;
			return (MAX_ENERGY - energy) * SECONDS_PER_UNIT - (Now - Since);
		}
	}

	public static bool HasEnoughEnergyToPlay()
	{
		return EnergyValue >= 1;
	}

	public static void UseEnergy()
	{
		int energy = EnergyValue;
		// At full energy nothing was counting: the time to the next unit starts now.
		if (energy >= MAX_ENERGY)
			Since = Now;
		PlayerPrefs.SetInt("Energy", energy - 1);
	}

	public static void FillEnergy()
	{
		PlayerPrefs.SetInt("Energy", MAX_ENERGY);
	}
}
