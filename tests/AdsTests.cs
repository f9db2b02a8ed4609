/*
 * Tests the ad layer by raising the SDK's events through MoPubManager's fields and reading the
 * effects back, each test starting from statics that Game resets. It covers the single SDK start
 * with consent, banner placement and late loads, interstitial pacing and completion, fetch
 * throttling, refetch after expiry, the saved provide mode and consent forwarding.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ZalteDor;

public class AdsTests
{
	private static void Dismiss()
	{
		MoPubManager.OnInterstitialDismissedEvent(Interstitial.Instance.GetAdUnit());
	}

	[Fact]
	public void FirstAdStartsSdkOnceThenAppliesConsentAndEnablesAds()
	{
		// Game.Start would load the scene before the answer could be saved, so its steps run by
		// hand with the answer in between.
		Game.Restart();
		PlayerPrefs.DeleteAll();
		JuiceGDPR.Answer(true);
		int starts = 0;
		MoPubManager.OnSdkInitializedEvent += message => starts++;
		Scene.Load();

		Assert.Equal(1, starts);
		Assert.True(AdsSettings.IsMoPubReady());
		Assert.True(MoPubAndroid.PartnerApi.ConsentGranted);
		Assert.True(Interstitial.IsLoaded());
		Banner.Show();
		Assert.True(Banner.IsLoaded());
	}

	[Fact]
	public void BannerLoadsAtBottomAndHideRemovesEvenALateOne()
	{
		Game.Start();
		Listener listener = new Listener();
		Banner.RegisterCallback(listener);
		string adUnit = Banner.Instance.GetAdUnit();
		Banner.Show();
		Assert.Equal(MoPubBase.AdPosition.BottomCenter, MoPubAndroid.Banners[adUnit]);
		Assert.Equal(new[] { "banner loaded 50" }, listener.heard);

		Banner.Hide();
		Assert.Empty(MoPubAndroid.Banners);
		Assert.Equal("banner not loaded", listener.heard.Last());

		// The SDK finishes a banner that it began before Hide.
		MoPubAndroid.CreateBanner(adUnit, MoPubBase.AdPosition.BottomCenter);
		// The late banner must be removed at once and go unheard, leaving only the load and the
		// Hide entries.
		Assert.Empty(MoPubAndroid.Banners);
		Assert.Equal(2, listener.heard.Count);
	}

	[Fact]
	public void InterstitialWaitsThirtySecondsOrThreeRoundsUnlessForced()
	{
		Game.Start();
		int shown = 0;
		MoPubManager.OnInterstitialShownEvent += adUnit => shown++;
		// Just after loading, neither thirty seconds nor three rounds have passed, so Show is
		// refused.
		Interstitial.Show(null);
		Assert.Equal(0, shown);

		for (int round = 0; round < 3; round++)
			Neuron.StartRun(new Run());
		Interstitial.Show(null);
		Assert.Equal(1, shown);
		Dismiss();
		// A shown ad starts the wait over, so an immediate Show is refused.
		Interstitial.Show(null);
		Assert.Equal(1, shown);

		Engine.Run(30.5f);
		Interstitial.Show(null);
		Assert.Equal(2, shown);
		Dismiss();

		Engine.Run(30.5f);
		// A closed rewarded video also restarts the wait, while Force ignores the wait.
		MoPubManager.OnRewardedVideoClosedEvent("rewarded");
		Interstitial.Show(null);
		Assert.Equal(2, shown);
		Interstitial.Force(null);
		Assert.Equal(3, shown);
	}

	[Fact]
	public void InterstitialCompletesOnceOnDismissOrTimeout()
	{
		Game.Start();
		int completed = 0;
		// The callback waits for the dismissal, then must not run again when the timeout passes.
		Interstitial.Force(() => completed++);
		Assert.Equal(0, completed);
		Dismiss();
		Assert.Equal(1, completed);
		Engine.Run(5.5f);
		Assert.Equal(1, completed);

		Interstitial.Force(() => completed++);
		// Without a dismissal the timeout completes it: not after 4.8 s, but by 5.1 s.
		Engine.Run(4.8f);
		Assert.Equal(1, completed);
		Engine.Run(0.3f);
		Assert.Equal(2, completed);
	}

	[Fact]
	public void SixFetchesWithinASecondPauseFetchingForTenSeconds()
	{
		Game.Start();
		// Moves more than a second past loading, so only the failures below fall in the one-second
		// window.
		Engine.Run(1.1f);
		Listener listener = new Listener();
		Interstitial.RegisterCallback(listener);
		// Each failure refetches and each fetch loads at once, so seven failures in one frame give
		// six loads: the seventh fetch is paused.
		for (int failure = 0; failure < 7; failure++)
			MoPubManager.OnInterstitialFailedEvent(Interstitial.Instance.GetAdUnit(), "no fill");
		Assert.Equal(6, listener.heard.Count(heard => heard == "interstitial loaded"));

		// The paused fetch is still held at 9.8 s and loads by 10.1 s.
		Engine.Run(9.8f);
		Assert.Equal(6, listener.heard.Count(heard => heard == "interstitial loaded"));
		Engine.Run(0.3f);
		Assert.Equal(7, listener.heard.Count(heard => heard == "interstitial loaded"));
	}

	[Fact]
	public void ExpiredAdFetchesAgainOnceTheConnectionIsBack()
	{
		Game.Start();
		Application.internetReachability = NetworkReachability.NotReachable;
		// This frame lets Device report the lost connection before the ad expires.
		Engine.Frame();
		MoPubManager.OnInterstitialExpiredEvent(Interstitial.Instance.GetAdUnit());
		Assert.False(Interstitial.IsLoaded());

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Engine.Frame();
		Assert.True(Interstitial.IsLoaded());
	}

	[Fact]
	public void ProvideModeIsSavedAndSwitchesEveryAd()
	{
		Game.Start();
		Assert.Equal(ProvideMode.Full, AdsSettings.GetProvideMode());
		int created = 0;
		MoPubManager.OnAdLoadedEvent += (adUnit, height) => created++;
		Banner.Show();

		// Leaving Full disables each ad: the interstitial unloads and the banner is destroyed.
		AdsSettings.SetProvideMode((ProvideMode)1);
		Assert.False(Interstitial.IsLoaded());
		Assert.Empty(MoPubAndroid.Banners);
		AdsSettings.SetProvideMode(ProvideMode.Full);
		Assert.True(Interstitial.IsLoaded());
		// Repeating Full must not create another banner: created counts the first Show and one
		// re-creation.
		AdsSettings.SetProvideMode(ProvideMode.Full);
		Assert.NotEmpty(MoPubAndroid.Banners);
		Assert.Equal(2, created);

		AdsSettings.SetProvideMode((ProvideMode)1);
		// The mode survives Restart because saved data stays.
		Game.Restart();
		Assert.Equal((ProvideMode)1, AdsSettings.GetProvideMode());
	}

	[Fact]
	public void ConsentAnswerGrantsOrRevokesPartnerConsent()
	{
		Game.Start();
		JuiceGDPR.Answer(true);
		Assert.True(MoPubAndroid.PartnerApi.ConsentGranted);
		JuiceGDPR.Answer(false);
		Assert.False(MoPubAndroid.PartnerApi.ConsentGranted);
	}
}
