// Stand-in for the MoPub SDK: it starts, loads and shows at once and raises MoPubManager's events as
// the SDK would; it keeps which banners are on screen and whether partner consent is granted. A host
// or a test raises the events that the network decides (failed, expired, clicked, dismissed).
using System;
using System.Collections.Generic;

public class MoPubBase
{
	public enum AdPosition { BottomCenter }
}

public sealed class MoPubAndroid : MoPubBase
{
	private const float BANNER_HEIGHT = 50f;

	public static bool IsSdkInitialized { get; private set; }
	public static readonly Dictionary<string, AdPosition> Banners = new Dictionary<string, AdPosition>();

	public static void InitializeSdk(string adUnitId)
	{
		IsSdkInitialized = true;
		if (MoPubManager.OnSdkInitializedEvent != null)
			MoPubManager.OnSdkInitializedEvent(adUnitId);
	}

	public static void LoadBannerPluginsForAdUnits(string[] adUnitIds)
	{
		// No network plug-ins to load in the stand-in.
	}

	public static void LoadInterstitialPluginsForAdUnits(string[] adUnitIds)
	{
		// No network plug-ins to load in the stand-in.
	}

	public static void CreateBanner(string adUnitId, AdPosition position)
	{
		Banners[adUnitId] = position;
		if (MoPubManager.OnAdLoadedEvent != null)
			MoPubManager.OnAdLoadedEvent(adUnitId, BANNER_HEIGHT);
	}

	public static void DestroyBanner(string adUnitId)
	{
		Banners.Remove(adUnitId);
	}

	public static void RequestInterstitialAd(string adUnitId, string keywords, string userDataKeywords)
	{
		if (MoPubManager.OnInterstitialLoadedEvent != null)
			MoPubManager.OnInterstitialLoadedEvent(adUnitId);
	}

	public static void ShowInterstitialAd(string adUnitId)
	{
		if (MoPubManager.OnInterstitialShownEvent != null)
			MoPubManager.OnInterstitialShownEvent(adUnitId);
	}

	public static class PartnerApi
	{
		public static bool ConsentGranted { get; private set; }

		public static void GrantConsent()
		{
			ConsentGranted = true;
		}

		public static void RevokeConsent()
		{
			ConsentGranted = false;
		}
	}
}

/// <summary>
/// The SDK's events, as fields so that a host can raise them too.
/// </summary>
public static class MoPubManager
{
	public static Action<string> OnSdkInitializedEvent;
	public static Action<string, float> OnAdLoadedEvent;
	public static Action<string, string> OnAdFailedEvent;
	public static Action<string> OnAdClickedEvent;
	public static Action<string> OnInterstitialLoadedEvent;
	public static Action<string, string> OnInterstitialFailedEvent;
	public static Action<string> OnInterstitialExpiredEvent;
	public static Action<string> OnInterstitialShownEvent;
	public static Action<string> OnInterstitialClickedEvent;
	public static Action<string> OnInterstitialDismissedEvent;
	public static Action<string> OnRewardedVideoClosedEvent;
}
