/*
 * Tracks the registered ads, starts MoPub SDK initialization when the first ad registers, and
 * enables or disables ads according to the saved provide mode. Ads registered after the SDK is
 * initialized are switched at once, while earlier ones are disabled and wait for the
 * SDK-initialized event. OnMoPubReady applies GDPR consent before continuing network setup, and
 * SetProvideMode saves the new mode and re-applies it to every registered ad.
 */
using System.Collections.Generic;

namespace ZalteDor
{
	public static class AdsSettings
	{
		private static readonly HashSet<IAd> ads = new HashSet<IAd>();
		private static bool moPubReady = false;
		private const string PROVIDE_MODE_KEY = "ghpofroighjiruhferiu";
		private static ProvideMode provideMode;
		private static bool initialized = false;

		public static void RegisterAd(IAd ad)
		{
			// Duplicate registration is ignored, so event subscriptions are not doubled.
			if (ads.Contains(ad))
				return;

			ads.Add(ad);
			if (MoPubAndroid.IsSdkInitialized)
			{
				if (ad.ShouldWorkForProvideMode(GetProvideMode()))
					ad.Enable();
				else
					ad.Disable();
			}
			else
			{
				ad.Disable();
				MoPubManager.OnSdkInitializedEvent += ad.OnMoPubInitialized;

				// Only the first registered ad triggers GDPR callback registration and SDK
				// initialization.
				if (ads.Count == 1)
				{
					JuiceGDPR.RegisterCallback(ad);
					MoPubAndroid.InitializeSdk("YOUR_BANNER_AD_UNIT_ID");
				}
			}
		}

		public static bool IsMoPubReady()
		{
			return moPubReady;
		}

		public static void OnMoPubReady(string message)
		{
			moPubReady = true;

			if (JuiceGDPR.Consents())
				MoPubAndroid.PartnerApi.GrantConsent();
			else
				MoPubAndroid.PartnerApi.RevokeConsent();

			NetworkInitializations.Proceed();
		}

		public static ProvideMode GetProvideMode()
		{
			if (!initialized)
			{
				// Read once and cached; a missing saved value falls back to Full.
				provideMode = (ProvideMode)Data.LoadInt(PROVIDE_MODE_KEY, (int)ProvideMode.Full);
				initialized = true;
			}

			return provideMode;
		}

		public static void SetProvideMode(ProvideMode mode)
		{
			provideMode = mode;
			Data.SaveInt(PROVIDE_MODE_KEY, (int)provideMode);

			foreach (IAd ad in ads)
			{
				if (ad.ShouldWorkForProvideMode(provideMode))
					ad.Enable();
				else
					ad.Disable();
			}
		}
	}
}
