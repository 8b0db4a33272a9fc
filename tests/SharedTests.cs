/*
 * Checks shared helpers against the running game: sound playback and the sound setting, MoPub and
 * AdMob calls in the ad manager, visual effects and patrols in the castle scene, and the pooling
 * extension methods on GameObject. The menu-level tests boot with Play.Start, and the scene tests
 * enter the castle through Play.Castle.
 */
using System;
using UnityEngine;
using Xunit;

public class SharedTests
{
	[Fact]
	public void SoundManagerPlaysAndStopsEachSound()
	{
		Play.Start();
		Play.Run("SoundManager Play PanelWhoosh", "SoundManager Stop BgMusic");
		Assert.Contains("[sound] PanelWhoosh plays once", Play.Output);
		Assert.False(Play.Get<AudioSource>("BgMusic").isPlaying);
	}

	[Fact]
	public void NothingPlaysWhileSoundIsOff()
	{
		Play.Start("SoundStatus=0");
		Play.Run("SoundManager Play PokerChips");
		Methods.playSound(Play.Get<AudioSource>("Playbutton"));
		Assert.False(Play.Get<AudioSource>("BgMusic").isPlaying);
		Assert.DoesNotContain("plays", Play.Output);
	}

	[Fact]
	public void LoadMopubAsksForAVideoOnTheFirstAndEveryThirdCount()
	{
		Play.Start();
		Assert.Contains("-> LoadMopubVideo", Play.Output);
		string kinds = "";
		// The boot's first load asked for a video. The next five calls, counted 2 to 6, expect a
		// video only at counts 3 and 6.
		for (int count = 2; count <= 6; count++)
		{
			int before = Play.Output.Length;
			AdManager.LoadMopub();
			kinds += Play.Output.Substring(before).Contains("-> LoadMopubVideo") ? "v" : "i";
		}
		Assert.Equal("iviiv", kinds);
	}

	[Fact]
	public void ShowMopubShowsOnlyALoadedAd()
	{
		Play.Start();
		AdManager.ShowMopub();
		Play.Run("wait 0.1");
		Assert.Contains("[ad] MoPub YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID shown", Play.Output);
		MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADING;
		AdManager.ShowMopub();
		Assert.Equal(MoPubManager.INTERSTITIAL_STATES.LOADING, MoPubManager.INTERSTITIAL_AD_STATE);
	}

	[Fact]
	public void AdMobInterstitialLoadsShowsAndReloadsWhenClosed()
	{
		Play.Start();
		AdManager.RequestAdMobInterstitial();
		Assert.True(AdManager.interstitial.IsLoaded());
		AdManager.ShowAdmobInterstitial();
		Assert.Contains("ShowAdmonInterstitial", Play.Output);
		// One request is the explicit call above and the other follows the shown ad closing, which
		// is why an ad is loaded again afterwards.
		Assert.Equal(2, Play.Output.Split("RequestAdMobInterstitial").Length - 1);
		Assert.True(AdManager.interstitial.IsLoaded());
	}

	[Fact]
	public void EffectsMoveScalePingPongBlinkAndDarken()
	{
		Play.Castle();
		float low = 10f, high = -10f;
		bool even = false, odd = false;
		// Sixty frames of 0.02 seconds cover 1.2 seconds. Over them the flare must sweep at least
		// 4.9 units in x, star 1 must always appear with star 3 and never with star 2, and both
		// blink groups must show at some point.
		for (int frame = 0; frame < 60; frame++)
		{
			Play.Run("wait 0.02");
			low = Math.Min(low, Play.At("BGFlareAnimaton").x);
			high = Math.Max(high, Play.At("BGFlareAnimaton").x);
			Assert.False(Play.Shown("Star1") && Play.Shown("Star2"));
			Assert.Equal(Play.Shown("Star1"), Play.Shown("Star3"));
			even |= Play.Shown("Star1");
			odd |= Play.Shown("Star4");
		}
		Assert.True(even && odd && high - low >= 4.9f);
		Assert.Equal(new Color32(54, 54, 54, 255), (Color)Play.Get<MeshRenderer>("TurnMatBlack").materials[1].color);
		Play.Run("SpillingBloodScript spillBlood Player", "wait 1");
		Assert.Equal(1.1f, Play.Get<Transform>("bloodSpill").position.y);
		Assert.True(Play.Get<Transform>("bloodSpill").localScale.x > 0f);
		Assert.NotEqual(1f, Play.Get<Transform>("ScalingObject").localScale.x);
		Play.Run("wait 8");
		Assert.NotEqual(Vector3.zero, Play.At("depthMask"));
	}

	[Fact]
	public void PatrolsWalkToTheirTargetsAndWaypoints()
	{
		Play.Castle();
		Vector3 walker = Play.At("MoveTowardsTarget"), ship = Play.At("ShipMovement");
		Play.Run("wait 2");
		// Two seconds of walking move each mover 7 units, compared at one decimal place. The
		// walker heads toward lower x and the ship toward higher x.
		Assert.Equal(7f, Vector3.Distance(walker, Play.At("MoveTowardsTarget")), 1);
		Assert.True(Play.At("MoveTowardsTarget").x < walker.x);
		Assert.Equal(7f, Vector3.Distance(ship, Play.At("ShipMovement")), 1);
		Assert.True(Play.At("ShipMovement").x > ship.x);
	}

	[Fact]
	public void PoolingExtensionsReachThePool()
	{
		Play.Castle();
		GameObject effect = GameObject.Find("weapon"), sound = GameObject.Find("FollowMe");
		effect.DestroyAPS();
		Assert.False(effect.activeSelf);
		effect.PlayEffect(10);
		Assert.True(effect.activeSelf);
		sound.PlaySound();
		Assert.True(sound.GetComponent<AudioSource>().isPlaying);
	}
}
