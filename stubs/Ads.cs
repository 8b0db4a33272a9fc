// Stand-ins for the ad networks, none of which is here: AdMob (GoogleMobileAds.Api), MoPub,
// Tapdaq and Upsight. MoPub's interstitial loads and shows on the manager's next Update; AdMob's
// loads at once; Tapdaq has nothing available, so the game takes its no-ad paths.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView { }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class InterstitialAd
	{
		string unitId;
		bool loaded;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) { unitId = adUnitId; }

		/// <summary>
		/// In this stub the request is ignored and the ad counts as loaded at once, unlike AdMob,
		/// which loads over the network and reports later.
		/// </summary>
		public void LoadAd(AdRequest request) { loaded = true; }

		public bool IsLoaded() { return loaded; }

		/// <summary>
		/// Here AdClosed is raised inside Show. In AdMob it comes only once the user closes the
		/// shown ad.
		/// </summary>
		public void Show()
		{
			Debug.Log("[ad] AdMob interstitial " + unitId + " shown and closed");
			loaded = false;
			if (AdClosed != null) AdClosed(this, EventArgs.Empty);
		}
	}
}

public class MoPubManager : MonoBehaviour
{
	public enum INTERSTITIAL_STATES { NONE, LOADING, LOADED, READY = LOADED, SHOWN }

	public static INTERSTITIAL_STATES INTERSTITIAL_AD_STATE;
	public static event Action onInterstitialShownEvent;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (MoPubAndroid.requested != null)
		{
			Debug.Log("[ad] MoPub " + MoPubAndroid.requested + " loaded");
			MoPubAndroid.requested = null;
			INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.LOADED;
		}
		if (MoPubAndroid.shown != null)
		{
			Debug.Log("[ad] MoPub " + MoPubAndroid.shown + " shown");
			MoPubAndroid.shown = null;
			INTERSTITIAL_AD_STATE = INTERSTITIAL_STATES.SHOWN;
			if (onInterstitialShownEvent != null) onInterstitialShownEvent();
		}
	}
}

public static class MoPubAndroid
{
	internal static string requested, shown;

	public static void requestInterstitialAd(string adUnitId) { requested = adUnitId; }

	public static void showInterstitialAd(string adUnitId) { shown = adUnitId; }
}

public class TapdaqManager : MonoBehaviour
{
	public class Placement
	{
		public bool isloaded;
	}

	public bool isAdAvailable;
	public Placement PH2_Ad = new Placement();

	public void showMainMenu() { Debug.Log("[ad] Tapdaq main menu ad: none available"); }

	public void HideMainMenuAd() { }

	public bool getIsMainMenuAdLoaded() { return false; }
}

public class ShowTapdaq : MonoBehaviour
{
	public TapdaqManager tapdaqManager;
	public event Action onAdClose;
	public event Func<int> CurrentLevel;

	public void ShowTapDaqAd() { Debug.Log("[ad] Tapdaq ad for level " + CurrentLevel() + ": none available"); }
}

public class TapdaqCaller : MonoBehaviour
{
	public event Func<int> CurrentLevel;
}

public class UpsightAdmanager : MonoBehaviour { }
