/*
 * Checks the object that lives across scenes. A launch counts a run and requests ads, and failed
 * ad requests are retried. Scenes reached through the loading scene show an interstitial on every
 * fourth counted load.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AcrossScenesTests {
	[Fact]
	public void P1_PersistentObjectAndAds() {
		string[] launch = Game.Launch(0, ("muted", 1), ("run_counter", 2));
		Assert.Equal(new[] { "scene loaded: menu", "ad: interstitial requested", "ad: banner requested", "ad: banner hidden" }, launch.Take(4));
		// The launch resets muted to 0 and counts one more run, so run_counter 2 becomes 3.
		Assert.Equal((0, 3), (PlayerPrefs.GetInt("muted"), PlayerPrefs.GetInt("run_counter")));
		PersistentScript persistent = Object.FindObjectOfType<PersistentScript>();
		// Reloading the menu keeps a single PersistentScript, the same instance, and counts no
		// further run.
		Application.LoadLevel(0);
		Engine.Run(2);
		Assert.Same(persistent, Object.FindObjectsOfType<PersistentScript>().Single());
		Assert.Equal(3, PlayerPrefs.GetInt("run_counter"));
		Game.Printed();
		persistent.Interstitial.Show();
		Assert.Equal(new[] { "ad: interstitial shown", "ad: interstitial requested" }, Game.Printed());
	}

	[Fact]
	public void P1_FailedAdsAreRetriedEveryTenSecondsFiveTimesAtMost() {
		Game.Launch();
		PersistentScript persistent = Object.FindObjectOfType<PersistentScript>();
		AdNetwork.offline = true;
		persistent.RequestNewBanner();
		persistent.RequestNewInterstitial();
		Game.Printed();
		Engine.Run(499);
		Assert.Empty(Game.Printed());
		// The 500th frame brings the first retry of both ads.
		Engine.Run(1);
		// Sorting by length fixes the order of the two lines; the banner line is the shorter.
		Assert.Equal(new[] { "ad: banner requested", "ad: interstitial requested" }, Game.Printed().OrderBy(l => l.Length));
		// 3000 more frames would allow six more retries, but only four come, so each failed ad is
		// retried five times in all.
		Engine.Run(3000);
		string[] retries = Game.Printed();
		Assert.Equal(4, retries.Count(l => l == "ad: banner requested"));
		Assert.Equal(4, retries.Count(l => l == "ad: interstitial requested"));
	}

	static bool LoadThroughLoadingScene(int scene) {
		PlayerPrefs.SetInt("scene_to_load", scene);
		Application.LoadLevel("loadingScene");
		Engine.Run(40);
		Assert.Equal(scene, Application.loadedLevel);
		return Game.Printed().Contains("ad: interstitial shown");
	}

	[Fact]
	public void P2_LoadingScene() {
		Game.Launch();
		PlayerPrefs.SetInt("scene_to_load", 5);
		Application.LoadLevel("loadingScene");
		Engine.Run(35);
		Assert.Equal(new[] { "scene loaded: loadingScene", "ad: banner hidden" }, Game.Printed());
		Assert.Equal(1, Object.FindObjectOfType<PersistentScript>().LoadCounter);
		Engine.Run(2);
		Assert.Equal("scene4", Application.loadedLevelName);
	}

	[Fact]
	public void P2_InterstitialOnEveryFourthCountedLoadOnly() {
		Game.Launch();
		Assert.False(LoadThroughLoadingScene(2));
		Assert.False(LoadThroughLoadingScene(3));
		// The load of scene 0 is not counted, so the fourth counted load is the fifth call, and
		// the next call starts the count again.
		Assert.False(LoadThroughLoadingScene(0));
		Assert.False(LoadThroughLoadingScene(2));
		Assert.True(LoadThroughLoadingScene(2));
		Assert.False(LoadThroughLoadingScene(2));
	}
}
