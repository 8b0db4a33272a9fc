using UnityEngine;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// Both properties look the script up again on every access, so they follow whatever scene is
	/// currently loaded.
	/// </summary>
	static HudScript Hud { get { return Play.Get<HudScript>("HudScript"); } }
	static HealthController PlayerHealth { get { return Play.Get<HealthController>("Player"); } }

	[Fact]
	public void HudOpensOnTheMissionScreen()
	{
		Play.Castle();
		Assert.Equal(Vector3.zero, Play.At("MissionScreen"));
		Assert.Equal("0", Play.Text("txtCash"));
		Assert.True(Play.Shown("timepanel"));
		Assert.False(Play.Shown("SuperMove") || Play.Shown("hudItems"));
		Assert.Equal(2, AdManager.AD_COUNT);
	}

	[Fact]
	public void MissionContinueStartsEnemiesAndTimerUntilTimeOut()
	{
		Play.Castle();
		Hud.timeToComplete = 3;
		// With a 3 second limit and 1.5 seconds gone, the timer text reads 00:02 and the clipped
		// timer sprite has shrunk below 0.6 of its width.
		Play.Run("HudScript onMissionContinuePressed", "wait 1.5");
		Assert.True(Play.Shown("hudItems") && Play.Shown("Enemy1"));
		Assert.Equal("00:02", Play.Text("timerText"));
		Assert.True(Play.Get<tk2dClippedSprite>("TimerSprite").ClipRect.width < 0.6f);
		// Ten more seconds pass the limit, and the time-out brings up the fail screen.
		Play.Run("wait 10");
		Assert.True(Play.Shown("levelFailComplete"));
	}

	[Fact]
	public void PickupsAddCashHealthAndTime()
	{
		Play.Castle();
		Play.Run("HudScript onMissionContinuePressed", "touch Player CashBonus");
		Assert.Equal("50", Play.Text("txtCash"));
		Assert.Contains("[sound] PokerChips plays once", Play.Output);
		Assert.False(Play.Shown("CashBonus"));
		// The health bar shows damage taken, not health left: it is back at 0 once the bonus
		// restores full health of 100.
		Play.Run("Player ApplyDamage 10", "touch Player HealthBonus");
		Assert.Equal(100f, PlayerHealth.health);
		Assert.Equal(0f, Play.Get<tk2dUIProgressBar>("healthBar").Value);
		// After the time bonus and one second, the assertion expects 69 seconds left.
		Play.Run("touch Player TimeBonus", "wait 1");
		Assert.Equal("01:09", Play.Text("timerText"));
	}

	[Fact]
	public void PlayerDeathStopsEnemiesAndShowsTheFailScreen()
	{
		Play.Castle();
		Hud.timeToComplete = 5;
		Play.Run("HudScript onMissionContinuePressed", "Player ApplyDamage 40");
		// 40 damage out of 100 health puts the bar at 0.4, checked to 3 decimals.
		Assert.Equal(0.4f, Play.Get<tk2dUIProgressBar>("healthBar").Value, 3);
		Play.Run("Player ApplyDamage 100", "wait 3");
		Assert.Equal(0f, PlayerHealth.health);
		Assert.True(Play.Get<AIController>("Enemy2").hudOverride);
		Assert.False(Play.Get<Controller3DExample>("Player").enabled || Play.Get<CharacterController>("Player").enabled);
		Assert.True(Play.Get<Controller3DExample>("Player").isDead);
		// The fail screen is not yet shown 3 seconds after death, but it is shown after 8 more.
		Assert.False(Play.Shown("levelFailComplete"));
		Play.Run("wait 8");
		Assert.True(Play.Shown("levelFailComplete"));
		// The lose sound plays exactly once, even though damage kept arriving after death.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Play.Output, "playerLoose plays"));
	}

	[Fact]
	public void SurvivalKeepsItsBestOnlyWhenBeaten()
	{
		Play.Castle("SurvivalMax=2");
		Constants.SelectedGameMode = Constants.GAME_MODE.SURVIVAL;
		// One kill does not beat the stored best of 2, so the best is kept.
		Play.Run("HudScript onMissionContinuePressed", "Enemy1 ApplyDamage 100", "Player ApplyDamage 100");
		Assert.Equal(2, PreferenceManager.getSurvivalMax());
		// Setting health to 10 revives the player so that play can go on. Three kills in all then
		// beat the stored 2, and the best becomes 3.
		PlayerHealth.health = 10;
		Play.Run("Enemy2 ApplyDamage 100", "Enemy3 ApplyDamage 100", "Player ApplyDamage 100");
		Assert.Equal(3, PreferenceManager.getSurvivalMax());
	}

	[Fact]
	public void HealthNeverGoesBelowZeroAndDeathIsRaisedOnce()
	{
		Play.Castle();
		int deaths = 0;
		PlayerHealth.onDeath += go => deaths++;
		// 150 damage clamps health at 0, and the later hit of 10 raises no second death.
		Play.Run("Player ApplyDamage 150", "Player ApplyDamage 10");
		Assert.Equal(0f, PlayerHealth.health);
		Assert.Equal(1, deaths);
	}

	[Fact]
	public void LevelCompleteCreditsCashXPProgressAndShowsLevelUp()
	{
		Play.Castle("XP=90", "PlayerCash=5");
		Play.Run("HudScript lvlComplete false");
		// Cash goes from 5 to 55 and XP from 90 to 140, so each is credited 50.
		Assert.Equal(55, PreferenceManager.getPlayerCash());
		Assert.Equal(140, PreferenceManager.getXP());
		Assert.Equal(2, PreferenceManager.getEscapeLevel());
		// The end screen appears between 8 and 10 seconds after completion, with the level-up
		// screen at the origin showing level 2.
		Play.Run("wait 8");
		Assert.False(Play.Shown("levelFailComplete"));
		Play.Run("wait 2");
		Assert.True(Play.Shown("levelFailComplete"));
		Assert.Equal(Vector3.zero, Play.At("LevelUp"));
		Assert.Equal("2", Play.Text("levelUpScreenVal"));
		Assert.NotEqual(Vector3.zero, Play.At("RateUs"));
	}

	[Fact]
	public void ProgressRisesOnlyFromTheHighestOpenLevel()
	{
		Play.Castle("EscapeLevel=3", "RiotLevel=2");
		Play.Run("HudScript lvlComplete false");
		// Completing a level below the highest open one leaves the escape progress at 3.
		Assert.Equal(3, PreferenceManager.getEscapeLevel());
		Constants.SelectedGameMode = Constants.GAME_MODE.RIOT;
		Constants.Selected_Level = 2;
		// Completing riot level 2, the highest open one, raises the riot progress to 3.
		Play.Run("HudScript lvlComplete false");
		Assert.Equal(3, PreferenceManager.getRiotLevel());
	}

	[Fact]
	public void RatePromptEveryThirdCompletionPastLevelSix()
	{
		Play.Castle("EscapeLevel=7", "RateUsCounter=2");
		// From a counter of 2, the first completion does not bring the rate prompt to the origin,
		// but the second does, leaving the counter at 4.
		Play.Run("HudScript lvlComplete false", "wait 10");
		Assert.NotEqual(Vector3.zero, Play.At("RateUs"));
		Play.Run("HudScript lvlComplete false", "wait 10");
		Assert.Equal(Vector3.zero, Play.At("RateUs"));
		Assert.Equal(4, PreferenceManager.RateUsCounter);
	}

	[Fact]
	public void PauseResumeAndBackPause()
	{
		Play.Castle();
		Play.Run("HudScript onMissionContinuePressed", "HudScript OnPausePressed");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Shown("pausePanel") && !Play.Shown("hudItems"));
		Play.Run("HudScript OnResumePressed");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Play.Shown("hudItems") && !Play.Shown("pausePanel"));
		Play.Run("HudScript onBackPause");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Play.Shown("fireButtons"));
	}

	[Fact]
	public void MenuReturnsToTheMenuAndRetrySpendsEnergy()
	{
		Play.Castle();
		// A retry leaves 8 energy and reloads the castle scene itself.
		Play.Run("HudScript onRetryPressed", "wait 1.2");
		Assert.Equal(8, EnergyManager.EnergyValue);
		Assert.Equal("CastleEnvironment", Application.loadedLevelName);
		Play.Run("HudScript OnMenuPressed", "wait 2.5");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void RetryWithoutEnergyReturnsToTheMenu()
	{
		// With only 1 energy and EnergyTime set to the current Unix time, a retry returns to the
		// menu instead.
		Play.Castle("Energy=1", "EnergyTime=" + System.DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		Play.Run("HudScript onRetryPressed", "wait 1.2");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void ReviveWhileAnAdIsReady()
	{
		Play.Castle();
		// The revive restores 20 health, the HUD and a 01:00 timer. At 0.15 seconds the body
		// renderer is off, and the ad's shown line appears in the output.
		Play.Run("HudScript onMissionContinuePressed", "Player ApplyDamage 100", "wait 10", "HudScript onRevivePressed", "wait 0.15");
		Assert.Equal(20f, PlayerHealth.health);
		Assert.True(Play.Shown("hudItems") && !Play.Shown("levelFailComplete"));
		Assert.Equal("01:00", Play.Text("timerText"));
		Assert.False(Play.Get<SkinnedMeshRenderer>("Body").enabled);
		Assert.Contains("[ad] MoPub YOUR_MOPUB_AD_UNIT_ID shown", Play.Output);
	}

	[Fact]
	public void NoReviveWhileNoAdIsReady()
	{
		// Once ads are removed, revive does nothing and health stays 0.
		Play.Castle("AdsRemoved=1");
		Play.Run("Player ApplyDamage 100", "wait 10", "HudScript onRevivePressed");
		Assert.Equal(0f, PlayerHealth.health);
	}

	[Fact]
	public void EnergyDrinkSpeedsThePlayerForItsTime()
	{
		Play.Castle();
		Assert.False(Play.Shown("ChildEffect"));
		// The drink sets the animator speed to 1.5 and shows the effect, and both are undone by
		// 8.1 seconds.
		Play.Run("touch Player EnergyDrink");
		Assert.Equal(1.5f, Play.Get<Animator>("Player").speed);
		Assert.True(Play.Shown("ChildEffect"));
		Play.Run("wait 8.1");
		Assert.Equal(1f, Play.Get<Animator>("Player").speed);
		Assert.False(Play.Shown("ChildEffect"));
	}

	[Fact]
	public void DeadEnemyAlertsTheEnemiesItLists()
	{
		Play.Castle();
		// After Enemy1 dies, Enemy2 is alerted and moves below x 40, while Enemy3 stays unalerted
		// at x 60.
		Play.Run("HudScript onMissionContinuePressed", "Enemy1 ApplyDamage 100", "wait 1");
		Assert.True(Play.Get<AIController>("Enemy2").isAlert);
		Assert.False(Play.Get<AIController>("Enemy3").isAlert);
		Assert.True(Play.At("Enemy2").x < 40f);
		Assert.Equal(60f, Play.At("Enemy3").x);
	}

	[Fact]
	public void HudRatingLevelUpTipMissionTextButtonsAndFollowMe()
	{
		Play.Castle();
		// RateUsLATER leaves the rated flag unset, while RateUsNO sets it.
		Play.Run("HudScript RateUsLATER");
		Assert.False(PreferenceManager.HasRatedUs);
		Play.Run("HudScript RateUsNO");
		Assert.True(PreferenceManager.HasRatedUs);
		Play.Run("HudScript OnLevelUpContinuePressed", "HudScript enable_tip_massage Find the key", "HudScript setMissionDetailText Escape the castle", "HudScript Hide_Escape_Level", "HudScript playfollowme", "wait 1");
		Assert.NotEqual(Vector3.zero, Play.At("LevelUp"));
		Assert.Equal("Find the key", Play.Text("tutorial_msg"));
		Assert.Equal("Escape the castle", Play.Text("missionDetail"));
		// The expected text has two spaces between the word and the level number.
		Assert.Equal("Night  1", Play.Text("missionDetail1"));
		Assert.False(Play.Shown("AttackButton") || Play.Shown("KickButton"));
		Assert.Contains("[sound] FollowMe plays", Play.Output);
		// RateUsYES prints an "[open]" line through Application.OpenURL.
		Play.Run("HudScript RateUsYES");
		Assert.Contains("[open] ", Play.Output);
	}
}
