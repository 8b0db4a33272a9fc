/*
 * Rewards watching an interstitial ad: Update greys the child button texts unless an ad is ready,
 * a claim stores the reward and shows the ad, and OnAdShown pays out, refreshes the menu cash and
 * loads the next ad.
 */
using UnityEngine;
using System;

public class ClaimCurrency: MonoBehaviour
{
		public const int GoldAmount = 10;
	public const int CashAmount = 100;
	private MainMenu menu;
	TextMesh[] ButtonTexts;
	public Action AfterAdShown;
	// Use this for initialization
	void Start ()
	{
		menu = GameObject.FindObjectOfType<MainMenu>();
	
		ButtonTexts = GetComponentsInChildren<TextMesh>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.READY) {
			foreach (var text in ButtonTexts) {
				text.color = Color.black;
							
			}
		} else {
			foreach (var text in ButtonTexts) {
				text.color = Color.gray;
							
			}
		}
	}
	
	void ClaimCash ()
	{
		
		if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.READY) {
			MoPubManager.onInterstitialShownEvent += OnAdShown;
			AfterAdShown = () => {
				PreferenceManager.incrementPlayerCash (CashAmount);
			};
			MoPubAndroid.showInterstitialAd ("YOUR_MOPUB_AD_UNIT_ID");
			// Moving the state off READY greys the buttons and keeps a second claim from
			// subscribing again while this ad is out.
			MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADING;
		}
		
	}
	
	void ClaimGold ()
	{
		
		if (MoPubManager.INTERSTITIAL_AD_STATE == MoPubManager.INTERSTITIAL_STATES.READY) {
			MoPubManager.onInterstitialShownEvent += OnAdShown;
			AfterAdShown = () => {
				PreferenceManager.incrementPlayerCoins (GoldAmount);
			};
			MoPubAndroid.showInterstitialAd ("YOUR_MOPUB_AD_UNIT_ID");
			MoPubManager.INTERSTITIAL_AD_STATE = MoPubManager.INTERSTITIAL_STATES.LOADING;
		}
		
	}
	
	/// <summary>
	/// It unsubscribes first so one shown ad pays once, and because AfterAdShown is a single field,
	/// only the most recent claim's reward is kept.
	/// </summary>
	void OnAdShown ()
	{
		MoPubManager.onInterstitialShownEvent -= OnAdShown;
		if (AfterAdShown != null) {
			AfterAdShown ();
			menu.reloadCash ();
			AfterAdShown = null;
		}
		AdManager.LoadMopub();
	}

}
