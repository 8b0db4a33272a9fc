using UnityEngine;

#if !UNITY_WP8
using GoogleMobileAds.Api;
#endif

public class AdManager {

	public const string AD_COUNT_PREFERENCE = "AD_COUNT_PREFERENCE";
	public const int 	SKIP_AD_TILL		= 0;

	#region APP KEYS
	#region TapJoy
	public const string TAPJOY_APP_SECRET_KEY 	= "YOUR_TAPJOY_APP_SECRET_KEY";
	public const string TAPJOY_APP_ID 			= "YOUR_TAPJOY_APP_ID";
	public const string TAPJOY_RECONNECT_ID 	= "YOUR_TAPJOY_RECONNECT_ID";

	#endregion
	#region Chartboost
	public const string CB_APPID				= "YOUR_CHARTBOOST_APP_ID";
	public const string CB_APPSIGNATURE   	 	= "YOUR_CHARTBOOST_APP_SIGNATURE";
	#endregion
	#region ADMOB
	public const string AdMob_BannerAd 			= "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	public const string AdMob_AllInterstitial 		= "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
	#endregion

	public const string PH_GAMELAUNCH 			= "game_launch";
	public const string PH_LEVEL_SELECT			= "level_select";
	public const string PH_GAMERESUME			= "game_resume";
	public const string PH_LEVELCOMPLETE		= "level_complete";
	public const string PH_STOREOPEN			= "store_open";
	public const string PH_MAINMENU				= "main_menu";
	public const string PH_INAPPOPEN			= "iap_open";

	public const int P_ANDROID = 0;
	public const int P_AMAZON = 1;
	public const int PLATFORM = 0;

	public static bool 		TAPJOY_INIT		= false;

	public static BannerView		bannerView;
	public static InterstitialAd	interstitial;

	#endregion

	public static int AD_COUNT_SESSION 	= 0;
	public static int AD_COUNT
	{
		get
		{
			return PlayerPrefs.GetInt(AD_COUNT_PREFERENCE,0);
		}
		set
		{
			PlayerPrefs.SetInt(AD_COUNT_PREFERENCE ,value);
		}
	}

	public static void RequestAdMobInterstitial()
	{
		if(PreferenceManager.AdsRemoved){
			return ;
		}
		interstitial = new InterstitialAd (AdMob_AllInterstitial);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
		Debug.Log("RequestAdMobInterstitial");
	}

	public static void ShowAdmobInterstitial()
	{
		if(PreferenceManager.AdsRemoved){
			return ;
		}
		if(interstitial != null && interstitial.IsLoaded())
		{
			interstitial.AdClosed += (System.Object sender, System.EventArgs e) =>{
				RequestAdMobInterstitial();
			};
			interstitial.Show();
			Debug.Log("ShowAdmonInterstitial");
		}else{
			RequestAdMobInterstitial();
		}
	}

	//************* Admob Banner Event**********
	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		
		Debug.Log("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		
		Debug.Log(
			"HandleFailedToReceiveAd event received with message: " + args.Message);
	}
	
	public void HandleAdOpened(object sender, System.EventArgs args)
	{
		Debug.Log("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, System.EventArgs args)
	{
		Debug.Log("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, System.EventArgs args)
	{
		Debug.Log("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
		Debug.Log("HandleAdLeftApplication event received");
	}
	
	//************* Admob Interstitial Event**********
	public void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		Debug.Log("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log(
			"HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
		Debug.Log("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, System.EventArgs args)
	{
		Debug.Log("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		Debug.Log("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		Debug.Log("HandleInterstitialLeftApplication event received");
	}

	public static UpsightAdmanager upSightAdmanager
	{
		get
		{
			return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>();
		}
	}

	public static void ShowPHContent(string tag)
	{
	}

	private static void LoadMopubInterstitial()
	{
		Debug.Log ("AD_LOG: ADManager.LoadMopubInterstitial");
		if(!PreferenceManager.AdsRemoved){
			if(MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADED &&
			   MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADING)
			{
				Debug.Log ("AD_LOG: Loading Interstitial. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
				MoPubAndroid.requestInterstitialAd(MP_AllInterstitial);
				MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADING;
			}
			else{
				Debug.Log ("AD_LOG: Interstitial is already laoded. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
			}
		}
	}	
	private static void LoadMopubVideo()
	{
		Debug.Log ("AD_LOG: ADManager.LoadMopubVideo");
		if(!PreferenceManager.AdsRemoved){
			if(MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADED &&
			   MoPubManager.INTERSTITIAL_AD_STATE != MoPubManager.INTERSTITIAL_STATES.LOADING)
			{
				Debug.Log ("AD_LOG: Loading Interstitial. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
				MoPubAndroid.requestInterstitialAd(MP_VIDEO);
				MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADING;
			}
			else{
				Debug.Log ("AD_LOG: Interstitial is already laoded. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
			}
		}
	}

	private static void ShowMopubContent()
	{
		Debug.Log ("AD_LOG: ADManager.ShowMopubContent");
		if(!PreferenceManager.AdsRemoved){
			Debug.Log ("AD_LOG: Mopub full show");

			if(MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.LOADED)
			{
				MoPubAndroid.showInterstitialAd(MP_AllInterstitial);
				MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.SHOWN;
			}
			else{
				Debug.Log ("AD_LOG: Ad is not ready. Ad State: " + MoPubManager.INTERSTITIAL_AD_STATE);
			}
		}
	}

	public static void ShowMopub()
	{
		Debug.Log ("AD_LOG: ADManager.ShowMopub");
		ShowMopubContent();
	}

	public const string MP_BannerAd 		= "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	public const string MP_VIDEO = "YOUR_MOPUB_VIDEO_AD_UNIT_ID";

	public static void LoadMopub()
	{
		Debug.Log ("AD_LOG: ADManager.LoadMopub");
		AD_COUNT++ ;
		if(AD_COUNT > 0)
			{
			if( AD_COUNT == 1 || AD_COUNT%3 == 0 ){
				Debug.Log ("AD_LOG: ADManager.LoadMopub -> LoadMopubVideo");
				LoadMopubVideo();
			}else{
				Debug.Log ("AD_LOG: ADManager.LoadMopub -> LoadMopubInterstitial");
				LoadMopubInterstitial();
			}
		}
	}
}
