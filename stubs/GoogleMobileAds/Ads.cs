// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api), written from the scripts' calls.
// There is no ad server: a load succeeds at once unless AdNetwork.offline is set (then it fails and
// raises OnAdFailedToLoad), showing or hiding an ad is printed, and a shown interstitial is closed
// at once, as the player closing it would.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {

	/// <summary>The stand-in's own switch: while offline every ad load fails.</summary>
	public static class AdNetwork {
		public static bool offline;
	}

	public class AdRequest {
		public class Builder {
			public Builder AddTestDevice(string deviceId) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Top }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class BannerView {
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd(AdRequest request) {
			Engine.Print("ad: banner requested");
			if (AdNetwork.offline && OnAdFailedToLoad != null)
				OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
		}
		public void Show() { Engine.Print("ad: banner shown"); }
		public void Hide() { Engine.Print("ad: banner hidden"); }
		public void Destroy() { }
	}

	public class InterstitialAd {
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;
		bool loaded;

		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) {
			Engine.Print("ad: interstitial requested");
			loaded = !AdNetwork.offline;
			if (!loaded && OnAdFailedToLoad != null)
				OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
		}
		public bool IsLoaded() { return loaded; }
		public void Show() {
			Engine.Print("ad: interstitial shown");
			loaded = false;
			if (OnAdClosed != null)
				OnAdClosed(this, EventArgs.Empty);
		}
		public void Destroy() { }
	}
}
