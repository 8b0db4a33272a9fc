/*
 * Checks the XP level curve, the energy clock and the analytics names of the game modes directly
 * against PreferenceManager, EnergyManager and Constants. Each test starts from an empty
 * PlayerPrefs store or a Play.Start reset.
 */
using System;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void XPLevelAndProgressWithinIt()
	{
		PlayerPrefs.Open(null);
		int p = 0, q = 0;
		Assert.Equal(1, PreferenceManager.getXP_LEVEL(ref p, ref q));
		Assert.Equal(new[] { 0, 100 }, new[] { p, q });
		PreferenceManager.setXP(299);
		// XP 299 lies in level 2, which starts at 100 and spans 200, so progress reads 199 of 200.
		// XP 300 begins level 3.
		Assert.Equal(2, PreferenceManager.getXP_LEVEL(ref p, ref q));
		Assert.Equal(new[] { 199, 200 }, new[] { p, q });
		PreferenceManager.setXP(300);
		Assert.Equal(3, PreferenceManager.getXP_LEVEL());
	}

	[Fact]
	public void EnergySpendRefillAndRegainOverSavedTime()
	{
		PlayerPrefs.Open(null);
		EnergyManager.UseEnergy();
		Assert.Equal(9, EnergyManager.EnergyValue);
		Assert.Equal(600f, EnergyManager.RemainingSeconds, 0);
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		PlayerPrefs.SetInt("Energy", 0);
		PlayerPrefs.SetString("EnergyTime", (now - 1300).ToString());
		// With 0 energy saved 1300 seconds ago, two 600-second steps give 2 energy. Refilling the
		// remaining 8 takes 8 × 600 - 100 = 4700 seconds, because 100 seconds of the third step
		// have already passed.
		Assert.Equal(2, EnergyManager.EnergyValue);
		Assert.Equal(8 * 600 - 100f, EnergyManager.RemainingSeconds, 0);
		Assert.True(EnergyManager.HasEnoughEnergyToPlay());
		PlayerPrefs.SetString("EnergyTime", (now - 100000).ToString());
		Assert.Equal(10, EnergyManager.EnergyValue);
		PlayerPrefs.SetInt("Energy", 0);
		Assert.False(EnergyManager.HasEnoughEnergyToPlay());
		EnergyManager.FillEnergy();
		Assert.Equal(1f, EnergyManager.EnergyPercentage);
	}

	[Fact]
	public void ModeNamesForAnalytics()
	{
		Play.Start();
		Constants.SelectedGameMode = Constants.GAME_MODE.SURVIVAL;
		Assert.Equal("Survival", Constants.Return_Game_Mode());
		Constants.SelectedGameMode = Constants.GAME_MODE.SERIAL;
		// SERIAL is reported under the name Escape.
		Assert.Equal("Escape", Constants.Return_Game_Mode());
		Constants.SelectedGameMode = Constants.GAME_MODE.RIOT;
		Assert.Equal("Riot", Constants.Return_Game_Mode());
	}
}
