/*
 * Keeps one object alive across scenes that counts launches, holds session flags, and owns the
 * banner and interstitial ads. Failed ad loads are retried after 10 seconds, up to 5 times, and a
 * closed interstitial is replaced at once. Other scripts read LoadCounter, PleaseVoteShown, Banner
 * and Interstitial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

public class PersistentScript : MonoBehaviour {

	/// <summary>
	/// Because the field is static, it outlives scene loads and records that the first instance has
	/// already been kept.
	/// </summary>
	private static bool created = false;


	public int LoadCounter {
		get;
		set;
	}

	public bool PleaseVoteShown {
		get;
		set;
	}

	private const string bannerAdUnit = "BANNER_AD_UNIT_ID";
	private const string interstitialAdUnit = "INTERSTITIAL_AD_UNIT_ID";

	InterstitialAd interstitial;
	BannerView banner;

	int againInterstitialCounter;
	int againBannerCounter;

	void Awake() {
		// The first instance survives scene changes and counts the run. Later copies, for example
		// from reloading the scene that holds this object, destroy themselves so only one ad owner
		// exists.
		if(created==false) {
			DontDestroyOnLoad(this.gameObject);
			// Mute is reset on every launch, so it lasts only for one session.
			PlayerPrefs.SetInt("muted", 0);
			PlayerPrefs.SetInt("run_counter", PlayerPrefs.GetInt("run_counter", 0) + 1);
			PlayerPrefs.Save();
			created = true;
		} else {
			Destroy(this.gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		PleaseVoteShown = false;
		LoadCounter = 0;

		againInterstitialCounter = 0;
		againBannerCounter = 0;
		
		banner = new BannerView(bannerAdUnit, AdSize.SmartBanner, AdPosition.Top);
		interstitial = new InterstitialAd(interstitialAdUnit);

		banner.OnAdFailedToLoad += HandleBannerFailedToLoad;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdClosed += HandleInterstitialClosed;

		RequestNewInterstitial();
		RequestNewBanner();
		// The banner is requested but stays hidden until another script shows it.
		banner.Hide();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void RequestNewBanner() {
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("TEST_DEVICE_ID_1")
				.AddTestDevice("TEST_DEVICE_ID_2")
				.AddTestDevice("TEST_DEVICE_ID_3")
				.Build ();
			banner.LoadAd (request);
	}

	public void RequestNewInterstitial() {
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("TEST_DEVICE_ID_1")
				.AddTestDevice("TEST_DEVICE_ID_2")
				.AddTestDevice("TEST_DEVICE_ID_3")
				.Build ();
			interstitial.LoadAd (request);
	}

	public void HandleBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		// The counters are only reset in Start, so the 5-retry limit covers the whole session, not
		// each failure streak.
		if(againBannerCounter < 5) {
			StartCoroutine(WaitAndRequestNewBanner());
			againBannerCounter++;
		}
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		if(againInterstitialCounter < 5) {
			StartCoroutine(WaitAndRequestNewInterstitial());
			againInterstitialCounter++;
		}
	}

	/// <summary>
	/// A shown interstitial cannot be shown again, so a new one is requested as soon as it closes.
	/// </summary>
	public void HandleInterstitialClosed(object sender, System.EventArgs args) {
		RequestNewInterstitial ();
	}

	IEnumerator WaitAndRequestNewInterstitial() {
		yield return new WaitForSeconds (10);
		RequestNewInterstitial ();
	}

	IEnumerator WaitAndRequestNewBanner() {
		yield return new WaitForSeconds (10);
		RequestNewBanner ();
	}

	public BannerView Banner {
		get {
			return banner;
		}
	}

	public InterstitialAd Interstitial {
		get {
			return interstitial;
		}
	}

	void OnDestroy() {
		if (interstitial != null) {
			interstitial.Destroy();
		}
		
		if (banner != null) {
			banner.Destroy();
		}
	}

}
