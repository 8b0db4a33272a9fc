/*
 * Drives the menu scene through the Play helper and checks what the player would see: the text,
 * position, visibility and scale of named objects, the current MainMenu view, and lines written to
 * the captured console. Each test begins with Play.Start or Play.Castle, which reset static game
 * state and boot from a fresh save file. It then feeds command lines such as "MainMenu
 * OnPlayButtonPressed" or "wait 1.5" to Play.Run, which fails the test if any "[exception]" line
 * was printed. The tests treat a panel at local position Vector3.zero as open, and an object that
 * GameObject.Find no longer returns as hidden.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// This looks the menu up by object name on every read, so it finds the MainMenu of whichever
	/// Menu scene is loaded, including one reloaded after a level.
	/// </summary>
	static MainMenu Menu { get { return Play.Get<MainMenu>("MainMenu"); } }

	[Fact]
	public void MenuOpensWithMusicAdLoadItemsLevelCurrencyAndEnergy()
	{
		// XP 130 falls in level 2, which starts at 100 XP and spans 200, so the bar's x scale is
		// (130 - 100) / 200 = 0.15. With no Energy save, energy is full and the fill bar sits at
		// 1.
		Play.Start("XP=130", "PlayerCash=40", "PlayerCoins=7");
		Assert.True(Play.Get<AudioSource>("BgMusic").isPlaying);
		Assert.Equal(1, AdManager.AD_COUNT);
		Assert.Equal(1, PreferenceManager.getItemEquipped());
		Assert.Equal("2", Play.Text("levelNumber"));
		Assert.Equal(30f / 200f, Play.Get<Transform>("levelBar").localScale.x);
		Assert.Equal("40", Play.Text("cashCurrency"));
		Assert.Equal("7", Play.Text("coinCurrency"));
		Assert.Equal(1f, Play.Get<Transform>("fill").localScale.x);
		Assert.Equal(0f, Play.Get<CameraFade>("fadeOverlay").color.a);
		// Carriage returns are stripped so the match on a trailing "\n" holds whatever line ending
		// the console writer uses.
		Assert.Contains("[analytics] SplashStart:MainMenuScreen\n", Play.Output.Replace("\r", ""));
	}

	[Fact]
	public void FirstPlaySpendsEnergyAndLoadsLevelOneAfterTheFade()
	{
		Play.Start();
		// Without a FirstLaunch=0 save, Play goes straight into Escape level 1. At 1.5 seconds the
		// fade has begun but the scene is still Menu, and by 3 seconds the castle has loaded.
		Play.Run("MainMenu OnPlayButtonPressed", "wait 1.5");
		Assert.Equal(9, EnergyManager.EnergyValue);
		Assert.Equal(1, Constants.Selected_Level);
		Assert.True(Play.Get<CameraFade>("fadeOverlay").color.a > 0f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Play.Run("wait 1.5");
		Assert.Equal("CastleEnvironment", Application.loadedLevelName);
	}

	[Fact]
	public void LaterPlayShowsTheModesView()
	{
		// FirstLaunch=0 makes Play open the modes view, and EscapeLevel=2 unlocks the first two
		// Escape levels.
		Play.Start("FirstLaunch=0", "EscapeLevel=2");
		Play.Run("MainMenu OnPlayButtonPressed", "wait 1");
		Assert.Equal(MainMenu.View.MODES, Menu.currentView);
		Assert.Equal(Vector3.zero, Play.At("LevelsMain"));
		Assert.Equal(Vector3.zero, Play.At("BackButton"));
		Assert.True(Play.Shown("ModeObj"));
		Assert.Equal("2", Play.Text("EscapeLevel2"));
		Assert.Equal("LOCKED", Play.Text("EscapeLevel3"));
		Assert.False(Play.Shown("PlayButton") || Play.Shown("StoreButton"));
		Play.Run("wait 2");
		Assert.False(Play.Shown("ModeObj"));
	}

	[Fact]
	public void EscapeOpensItsLevelsALockedLevelStaysAndAnOpenOnePlays()
	{
		Play.Start("FirstLaunch=0");
		Play.Run("MainMenu OnPlayButtonPressed", "LevelButtonsInitializer OnEscapePressed", "wait 1");
		Assert.Equal(MainMenu.View.LEVELS, Menu.currentView);
		Assert.Equal(Vector3.zero, Play.At("LevelScreen"));
		// With no EscapeLevel save only level 1 is open, so pressing level 2 spends no energy and
		// stays on Menu.
		Play.Run("LevelButtonsInitializer OnLevelPressed 2", "wait 3");
		Assert.Equal(10, EnergyManager.EnergyValue);
		Assert.Equal("Menu", Application.loadedLevelName);
		Play.Run("LevelButtonsInitializer OnLevelPressed 1", "wait 3");
		Assert.Equal("CastleEnvironment", Application.loadedLevelName);
		Assert.Equal(Constants.GAME_MODE.ESCAPE, Constants.SelectedGameMode);
	}

	[Fact]
	public void RiotOpensItsLevelsAndBackReturnsToModes()
	{
		Play.Start("FirstLaunch=0", "RiotLevel=3");
		Play.Run("MainMenu OnPlayButtonPressed", "LevelButtonsInitializer OnRiotPressed", "wait 1");
		Assert.Equal(Vector3.zero, Play.At("RiotLevelScreen"));
		Assert.Equal("3", Play.Text("RiotLevel3"));
		// Back from the Riot level screen returns to modes and moves that screen off centre.
		// Pressing Riot again reopens it, and level 3, unlocked by RiotLevel=3, can then be
		// played.
		Play.Run("MainMenu OnBackButtonPressed", "wait 1");
		Assert.Equal(MainMenu.View.MODES, Menu.currentView);
		Assert.Equal(Vector3.zero, Play.At("LevelsMain"));
		Assert.NotEqual(Vector3.zero, Play.At("RiotLevelScreen"));
		Play.Run("LevelButtonsInitializer OnRiotPressed", "LevelButtonsInitializer OnLevelPressed 3", "wait 3");
		Assert.Equal("CastleEnvironment", Application.loadedLevelName);
		Assert.Equal(3, Constants.Selected_Level);
	}

	[Fact]
	public void SurvivalPlaysAtOnceWithNoTimer()
	{
		Play.Start("FirstLaunch=0");
		Play.Run("MainMenu OnPlayButtonPressed", "LevelButtonsInitializer OnSurvivalPressed", "wait 3");
		Assert.Equal("CastleEnvironment", Application.loadedLevelName);
		// Survival has no level choice: the mode button itself loads the castle, and the timer
		// panel is absent there.
		Assert.False(Play.Shown("timepanel"));
	}

	[Fact]
	public void PlayWithNoEnergyOpensTheEnergyPanel()
	{
		// EnergyTime set to now means no time has passed since the save, so no energy is regained
		// before Play is pressed.
		Play.Start("Energy=0", "EnergyTime=" + System.DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		Play.Run("MainMenu OnPlayButtonPressed", "wait 3");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(Vector3.zero, Play.At("Energy"));
		Assert.Equal("11", Play.Text("energyTime"));
	}

	[Fact]
	public void StoreOpensOnTheEquippedItemAndBackCloses()
	{
		// With item 3 bought and equipped, the store opens scrolled to 0.2. Item 1 reads OWNED
		// without a save of its own, and the unbought item 2 reads BUY. The screen's z rotation is
		// 0 while open and -180 once closed.
		Play.Start("ItemEquipped=3", "ItemBought3=1");
		Play.Run("MainMenu onStorePressed", "wait 1");
		Assert.Equal(MainMenu.View.STORE, Menu.currentView);
		Assert.Equal(0.2f, Play.Get<tk2dUIScrollableArea>("ScrollArea").Value);
		Assert.Equal(new[] { "OWNED", "BUY", "EQUIPPED" }, new[] { Play.Text("Item1"), Play.Text("Item2"), Play.Text("Item3") });
		Assert.Equal(0f, Play.Get<Transform>("StoreScreen").eulerAngles.z);
		Play.Run("MainMenu OnBackButtonPressed", "wait 1");
		Assert.Equal(MainMenu.View.START, Menu.currentView);
		Assert.True(Play.Shown("PlayButton"));
		Assert.Equal(-180f, Play.Get<Transform>("StoreScreen").eulerAngles.z);
	}

	[Fact]
	public void BackClosesTheEnergyPanelFirstThenStepsViewsThenQuits()
	{
		Play.Start("FirstLaunch=0");
		Play.Run("MainMenu OnPlayButtonPressed", "LevelButtonsInitializer OnEscapePressed", "MainMenu OnEnergyPressed", "wait 1");
		Assert.Equal(Vector3.zero, Play.At("Energy"));
		// Back closes the energy panel first and leaves the levels view unchanged. Later presses
		// step from LEVELS to MODES to START, and one more press at START requests quitting.
		Play.Run("MainMenu OnBackButtonPressed", "wait 1");
		Assert.NotEqual(Vector3.zero, Play.At("Energy"));
		Assert.Equal(MainMenu.View.LEVELS, Menu.currentView);
		Play.Run("MainMenu OnBackButtonPressed", "MainMenu OnBackButtonPressed");
		Assert.Equal(MainMenu.View.START, Menu.currentView);
		Assert.False(Application.quitRequested);
		Play.Run("MainMenu OnBackButtonPressed");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void EnergyPanelShowsTimeOrFullAndRefillsForTenCoins()
	{
		long now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		Play.Start("PlayerCoins=25", "Energy=7", "EnergyTime=" + (now - 100));
		Play.Run("MainMenu OnEnergyPressed");
		Assert.Equal("3", Play.Text("energyTime"));
		Assert.True(Play.Shown("energyFillButton"));
		Play.Run("MainMenu OnEnergyRefillPressed");
		Assert.Equal(10, EnergyManager.EnergyValue);
		Assert.Equal("15", Play.Text("coinCurrency"));
		Play.Run("MainMenu OnEnergyPressed", "MainMenu OnEnergyRefillPressed");
		Assert.Equal("YOUR ENERGY IS CURRENTLY FULL", Play.Text("energyFillText"));
		Assert.False(Play.Shown("energyFillButton"));
		Assert.Equal("15", Play.Text("coinCurrency"));
	}

	[Fact]
	public void NoRefillWithFewerThanTenCoins()
	{
		Play.Start("PlayerCoins=9", "Energy=4", "EnergyTime=" + System.DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		Play.Run("MainMenu OnEnergyPressed", "MainMenu OnEnergyRefillPressed");
		Assert.Equal(4, EnergyManager.EnergyValue);
		Assert.Equal(9, PreferenceManager.getPlayerCoins());
	}

	[Fact]
	public void IAPScreenShowsCashOffersAndStepsBack()
	{
		Play.Start();
		// Cash opens the IAP screen on cash offers. The first Back swaps to coin offers within the
		// same view, and the second leaves the IAP view without quitting. Coins opens straight on
		// coin offers.
		Play.Run("MainMenu OnAdCashPressed", "wait 1");
		Assert.Equal(Vector3.zero, Play.At("IAPScreen"));
		Assert.True(Play.Shown("cashOffers") && !Play.Shown("coinOffers"));
		Play.Run("MainMenu OnBackButtonPressed");
		Assert.True(Play.Shown("coinOffers") && !Play.Shown("cashOffers"));
		Assert.True(Menu.isIAPView);
		Play.Run("MainMenu OnBackButtonPressed", "wait 1");
		Assert.False(Menu.isIAPView);
		Assert.NotEqual(Vector3.zero, Play.At("IAPScreen"));
		Assert.False(Application.quitRequested);
		Play.Run("MainMenu OnAdCoinsPressed", "wait 1");
		Assert.Equal(Vector3.zero, Play.At("IAPScreen"));
		Assert.True(Play.Shown("coinOffers") && Menu.isIAPView);
	}

	[Fact]
	public void ClaimPaysOncePerShownAd()
	{
		Play.Start();
		Assert.Equal(Color.black, Play.Get<TextMesh>("ClaimText1").color);
		// ClaimCash pays 100 cash, and a ClaimGold issued straight after it pays nothing. After a
		// 0.1 second wait, the same claim pays 10 coins.
		Play.Run("ClaimCurrency ClaimCash", "ClaimCurrency ClaimGold");
		Assert.Equal("100", Play.Text("cashCurrency"));
		Assert.Equal(0, PreferenceManager.getPlayerCoins());
		Play.Run("wait 0.1", "ClaimCurrency ClaimGold");
		Assert.Equal("10", Play.Text("coinCurrency"));
	}

	[Fact]
	public void ClaimButtonsGreyAndPayNothingWhileNoAdIsReady()
	{
		Play.Start("AdsRemoved=1");
		Play.Run("ClaimCurrency ClaimCash", "wait 0.1");
		Assert.Equal(Color.gray, Play.Get<TextMesh>("ClaimText2").color);
		Assert.Equal(0, PreferenceManager.getPlayerCash());
	}

	[Fact]
	public void BillingAnswersUnpaidAndOnlyATestReportsAPurchase()
	{
		Play.Start();
		Assert.Contains("Ad Status = False", Play.Output);
		Assert.False(PreferenceManager.AdsRemoved);
		// A purchase reported with its second argument true adds its 50 coins and sets AdsRemoved.
		InAppHandler.ReportPurchase(50, true);
		Assert.Equal("50", Play.Text("coinCurrency"));
		Assert.True(PreferenceManager.AdsRemoved);
	}

	[Fact]
	public void LevelUpContinueFillsEnergyAndAsksForARatingAtLevelTwo()
	{
		Play.Start("XP=100", "Energy=3", "EnergyTime=" + System.DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		Play.Run("MainMenu ShowLevelUpScreen 2", "wait 1");
		Assert.Equal("2", Play.Text("levelUpScreenVal"));
		Play.Run("MainMenu OnLevelUpContinuePressed", "wait 1");
		Assert.Equal(10, EnergyManager.EnergyValue);
		Assert.Equal(Vector3.zero, Play.At("RateUs"));
		Play.Run("MainMenu RateUsLATER", "wait 1");
		Assert.NotEqual(Vector3.zero, Play.At("RateUs"));
		Assert.False(PreferenceManager.HasRatedUs);
		Play.Run("MainMenu RateUsYES");
		Assert.True(PreferenceManager.HasRatedUs);
		Assert.Contains("[open] market://", Play.Output);
	}

	[Fact]
	public void NoRatingPromptAtOtherLevelsOrAfterAnAnswer()
	{
		// At level 3 continuing opens no prompt. The second Start resets to a level 2 save, where
		// an earlier NO answer keeps the prompt closed.
		Play.Start("XP=300");
		Play.Run("MainMenu ShowLevelUpScreen 3", "MainMenu OnLevelUpContinuePressed", "wait 1");
		Assert.NotEqual(Vector3.zero, Play.At("RateUs"));
		Play.Start("XP=100");
		Play.Run("MainMenu RateUsNO", "MainMenu OnLevelUpContinuePressed", "wait 1");
		Assert.NotEqual(Vector3.zero, Play.At("RateUs"));
	}

	[Fact]
	public void LeaderboardCannotOpen()
	{
		Play.Start();
		Play.Run("MainMenu OnLeaderboardPressed");
		Assert.Contains("[leaderboard] cannot open", Play.Output);
	}

	[Fact]
	public void NextFromAWonLevelPressesPlayAfterOneSecond()
	{
		// Castle plays from a first launch into Escape level 1. After lvlComplete false and Next,
		// the game returns to Menu on START with its buttons hidden, and one second later it
		// reaches MODES with OnNextPressed cleared.
		Play.Castle();
		Play.Run("HudScript lvlComplete false", "HudScript onNextPressed", "wait 2.5");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(Play.Shown("PlayButton") || Play.Shown("StoreButton"));
		Assert.Equal(MainMenu.View.START, Menu.currentView);
		Play.Run("wait 1");
		Assert.Equal(MainMenu.View.MODES, Menu.currentView);
		Assert.False(Constants.OnNextPressed);
	}
}
