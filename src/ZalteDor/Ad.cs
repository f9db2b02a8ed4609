/*
 * Wraps MoPub banner and interstitial ads behind a generic base that tracks, for each ad type,
 * whether it is enabled and loaded, and tells registered callbacks when that changes. AdsSettings
 * registers each ad in Start and enables it once MoPub is ready and the provide mode allows it.
 * Enable starts Fetch, which loads plugins once and then asks the subclass to Load, or waits for
 * internet. MoPub events come back through the static OnLoaded, OnFailed, OnExpired and OnClosed
 * handlers, and the last three fetch again, throttled by Overflow. Banner adds a show/hide state
 * and Interstitial adds display pacing and a completion action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZalteDor
{
	/// <summary>
	/// Static fields belong to each closed generic type, so Banner and Interstitial keep separate
	/// callback sets, load flags and throttling counters; T is the subclass itself so static code
	/// can reach its overrides through Singleton&lt;T&gt;.Instance.
	/// </summary>
	public abstract class Ad<T, I> : Essential<T>, IAd, IGDPRCallback where T : Ad<T, I> where I : IAdCallback
	{
		private static readonly HashSet<IAdCallback> callbacks = new HashSet<IAdCallback>();
		private static string adUnit;
		private static bool isEnabled = false;
		private static bool pluginsLoaded = false;
		protected static bool loaded = false;
		/// <summary>
		/// Set when Fetch ran without internet; OnInternetStateChanged retries only in that case.
		/// </summary>
		private static bool waitingForInternetToReload = false;
		/// <summary>
		/// True during the 10 s pause started by Overflow; Fetch does nothing while it is set.
		/// </summary>
		private static bool overflowing = false;
		/// <summary>
		/// Time and count of recent Fetch attempts, used by Overflow to detect bursts.
		/// </summary>
		private static float lastFetch = 0f;
		private static int fetchCalls = 0;

		public abstract string GetAdUnit();
		public abstract bool ShouldWorkForProvideMode(ProvideMode provideMode);
		protected abstract void Load();
		protected abstract void LoadPlugins();
		protected abstract void CallOnLoaded(I callback);
		protected abstract void CallOnNotLoaded(I callback);

		protected override void Awake()
		{
			base.Awake();
			// Cached statically so the static event handlers can drop MoPub events meant for other
			// ad units.
			adUnit = GetAdUnit();
		}

		private void Start()
		{
			AdsSettings.RegisterAd(this);
		}

		protected static bool CanPlayAds()
		{
			return isEnabled && AdsSettings.IsMoPubReady();
		}

		public void OnMoPubInitialized(string message)
		{
			// The first ad notified marks MoPub ready, which also applies GDPR consent in
			// AdsSettings.OnMoPubReady; later ads skip this step.
			if (!AdsSettings.IsMoPubReady())
				AdsSettings.OnMoPubReady(message);

			if (ShouldWorkForProvideMode(AdsSettings.GetProvideMode()))
				Enable();
			else
				Disable();
		}

		public virtual void Enable()
		{
			// Before MoPub is ready this does nothing, and OnMoPubInitialized calls it again
			// later.
			if (isEnabled || !AdsSettings.IsMoPubReady())
				return;

			isEnabled = true;
			Fetch();
		}

		public virtual void Disable()
		{
			if (!isEnabled)
				return;

			isEnabled = false;
			loaded = false;
			foreach (IAdCallback callback in callbacks)
				CallOnNotLoaded((I)callback);
		}

		public static bool IsLoaded()
		{
			return loaded;
		}

		protected static void Fetch()
		{
			// Overflow is evaluated only when not already overflowing, so calls during the pause
			// are not counted and do not start a second delay.
			if (!CanPlayAds() || overflowing || Overflow())
				return;

			if (!pluginsLoaded)
			{
				pluginsLoaded = true;
				// Plugins and event subscriptions are set up once per ad type, on the first fetch
				// that gets past the guards.
				Singleton<T>.Instance.LoadPlugins();
			}

			// A new request replaces the current ad, so callbacks are told it is gone before
			// loading starts.
			if (loaded)
			{
				loaded = false;
				foreach (IAdCallback callback in callbacks)
					Singleton<T>.Instance.CallOnNotLoaded((I)callback);
			}

			if (Device.HasInternet())
				Singleton<T>.Instance.Load();
			else
				waitingForInternetToReload = true;
		}

		protected override void OnInternetStateChanged(bool hasInternet)
		{
			if (!waitingForInternetToReload || !hasInternet)
				return;

			waitingForInternetToReload = false;
			Fetch();
		}

		public static void RegisterCallback(I callback)
		{
			if (!callbacks.Contains(callback))
				callbacks.Add(callback);

			// A callback registered late is told at once if an ad is already loaded, so it does
			// not wait for the next load.
			if (loaded)
				Singleton<T>.Instance.CallOnLoaded(callback);
		}

		public static void UnregisterCallback(I callback)
		{
			if (callbacks.Contains(callback))
				callbacks.Remove(callback);
		}

		protected static void OnLoaded(string _adUnit)
		{
			// Events for other units are ignored, and so is a load that finishes after Disable,
			// because CanPlayAds is then false.
			if (_adUnit != adUnit || !CanPlayAds())
				return;

			Device.Log(typeof(T).Name + " loaded for ad unit " + adUnit);

			loaded = true;
			foreach (IAdCallback callback in callbacks)
				Singleton<T>.Instance.CallOnLoaded((I)callback);
		}

		protected static void OnFailed(string _adUnit, string error)
		{
			if (_adUnit != adUnit)
				return;

			Device.Log(typeof(T).Name + " failed to load for ad unit " + adUnit + " (" + error + ")");
			// Failure, expiry and close each request a new ad; repeated failures are throttled by
			// Overflow.
			Fetch();
		}

		protected static void OnExpired(string _adUnit)
		{
			if (_adUnit != adUnit)
				return;

			Device.Log(typeof(T).Name + " expired for ad unit " + adUnit);
			Fetch();
		}

		protected static void OnShown(string _adUnit)
		{
			if (_adUnit != adUnit)
				return;

			Device.Log(typeof(T).Name + " showing for ad unit " + adUnit);
			Analytics.SendEvent("Ad Shown:" + typeof(T).Name);
		}

		protected static void OnClicked(string _adUnit)
		{
			if (_adUnit != adUnit)
				return;

			Device.Log(typeof(T).Name + " clicked for ad unit " + adUnit);
			Analytics.SendEvent("Ad Clicked:" + typeof(T).Name);
		}

		protected static void OnClosed(string _adUnit)
		{
			if (_adUnit != adUnit)
				return;

			Device.Log(typeof(T).Name + " closed for ad unit " + adUnit);
			Fetch();
		}

		public void OnConsentChanged(bool consent)
		{
			// Consent changes are forwarded only once MoPub is ready; until then, OnMoPubReady
			// applies the current GDPR state.
			if (!AdsSettings.IsMoPubReady())
				return;

			if (consent)
				MoPubAndroid.PartnerApi.GrantConsent();
			else
				MoPubAndroid.PartnerApi.RevokeConsent();
		}

		private static bool Overflow()
		{
			// Counts Fetch calls that come less than 1 s after the previous one, and a gap of 1 s
			// or more restarts the count at 1. Example: six calls 0.2 s apart reach fetchCalls 6,
			// so the sixth returns true and blocks its fetch.
			if (Time.unscaledTime - lastFetch < 1f)
				fetchCalls++;
			else
				fetchCalls = 1;

			lastFetch = Time.unscaledTime;
			if (fetchCalls > 5)
			{
				if (!overflowing)
					Singleton<T>.Instance.StartCoroutine(DelayNextFetch());

				return true; // Overflowing or too soon to reload
			}

			return false; // Not overflowing and far enough from last load
		}

		/// <summary>
		/// Pauses fetching for 10 s and then retries once; that retry passes through Overflow
		/// again, which by then restarts the count at 1.
		/// </summary>
		private static IEnumerator DelayNextFetch()
		{
			overflowing = true;
			yield return new WaitForSeconds(10f);
			overflowing = false;
			Fetch();
		}
	}

	public sealed class Banner : Ad<Banner, IBannerCallback>
	{
		private const string AD_UNIT = "YOUR_BANNER_AD_UNIT_ID";
		/// <summary>
		/// Height reported by the last banner load, passed to callbacks in CallOnLoaded.
		/// </summary>
		private static float height;
		/// <summary>
		/// Forbidden means hidden by Hide with no banner created, Allowed means a banner may be
		/// created, and Showing means a banner loaded and callbacks were told.
		/// </summary>
		private enum ShowingState { Forbidden, Allowed, Showing }
		private static ShowingState showing;

		public float GetHeight()
		{
			return height;
		}

		public override string GetAdUnit()
		{
			return AD_UNIT;
		}

		protected override void LoadPlugins()
		{
			Device.Log("Banner loading plugins for ad unit " + AD_UNIT);
			MoPubAndroid.LoadBannerPluginsForAdUnits(new string[] { AD_UNIT });

			MoPubManager.OnAdLoadedEvent += OnBannerLoaded;
			// Banner failures and clicks go straight to the shared handlers, which filter by ad
			// unit.
			MoPubManager.OnAdFailedEvent += OnFailed;
			MoPubManager.OnAdClickedEvent += OnClicked;
		}

		protected override void Load()
		{
			// Fetch reaches this point even when hidden or already showing, but only the Allowed
			// state creates a banner.
			if (showing != ShowingState.Allowed)
				return;

			MoPubAndroid.CreateBanner(AD_UNIT, MoPubBase.AdPosition.BottomCenter);
		}

		public override bool ShouldWorkForProvideMode(ProvideMode newMode)
		{
			return newMode == ProvideMode.Full;
		}

		protected override void CallOnLoaded(IBannerCallback callback)
		{
			callback.OnBannerLoaded(height);
		}

		protected override void CallOnNotLoaded(IBannerCallback callback)
		{
			callback.OnBannerNotLoaded();
		}

		public override void Disable()
		{
			base.Disable();
			// A hidden state survives Disable; any other state returns to Allowed so a later
			// Enable can create a new banner.
			if (showing != ShowingState.Forbidden)
			{
				showing = ShowingState.Allowed;
				MoPubAndroid.DestroyBanner(AD_UNIT);
			}
		}

		private void OnBannerLoaded(string adUnit, float _height)
		{
			height = _height;
			// A banner that arrives after Hide is removed: the state is set to Allowed first
			// because Hide returns early when already Forbidden, then Hide destroys the banner and
			// restores Forbidden.
			if (showing == ShowingState.Forbidden)
			{
				showing = ShowingState.Allowed;
				Hide();
			}
			else
			{
				// Callbacks get OnLoaded only on the step from Allowed to Showing; a repeated load
				// while Showing only logs and sends the shown event.
				if (showing == ShowingState.Allowed)
				{
					showing = ShowingState.Showing;
					OnLoaded(adUnit);
				}

				OnShown(adUnit);
			}
		}

		public static void Show()
		{
			if (showing != ShowingState.Forbidden)
				return;

			showing = ShowingState.Allowed;
			Fetch();
		}

		public static void Hide()
		{
			if (showing == ShowingState.Forbidden)
				return;

			showing = ShowingState.Forbidden;
			MoPubAndroid.DestroyBanner(AD_UNIT);
			// OnClosed calls Fetch, which clears the loaded flag and notifies callbacks, but Load
			// refuses while Forbidden, so no banner appears until Show.
			OnClosed(AD_UNIT);
		}
	}

	public sealed class Interstitial : Ad<Interstitial, IInterstitialCallback>
	{
		private const string AD_UNIT = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		private static float lastDisplayTime;
		/// <summary>
		/// Runs started since the last interstitial or rewarded video, counted in OnStartRun.
		/// </summary>
		private static int gamesInARow;
		/// <summary>
		/// Actions waiting for the current interstitial to finish; OnInterstitialComplete runs them
		/// all together and then clears them.
		/// </summary>
		public static System.Action OnComplete;

		public override string GetAdUnit()
		{
			return AD_UNIT;
		}

		protected override void LoadPlugins()
		{
			Device.Log("Interstitial loading plugins for ad unit " + AD_UNIT);
			MoPubAndroid.LoadInterstitialPluginsForAdUnits(new string[] { AD_UNIT });

			MoPubManager.OnInterstitialLoadedEvent += OnLoaded;
			MoPubManager.OnInterstitialFailedEvent += OnFailed;
			MoPubManager.OnInterstitialExpiredEvent += OnExpired;
			MoPubManager.OnInterstitialShownEvent += OnShown;
			MoPubManager.OnInterstitialClickedEvent += OnClicked;
			MoPubManager.OnInterstitialDismissedEvent += OnInterstitialComplete;
			MoPubManager.OnRewardedVideoClosedEvent += OnRewardedVideoComplete;
			// Starting the clock at plugin load means no interstitial passes the 30 s rule right
			// after startup.
			lastDisplayTime = Time.unscaledTime;
		}

		protected override void Load()
		{
			MoPubAndroid.RequestInterstitialAd(AD_UNIT, string.Empty, string.Empty);
		}

		public override bool ShouldWorkForProvideMode(ProvideMode newMode)
		{
			return newMode == ProvideMode.Full;
		}

		protected override void CallOnLoaded(IInterstitialCallback callback)
		{
			callback.OnInterstitialLoaded();
		}

		protected override void CallOnNotLoaded(IInterstitialCallback callback)
		{
			callback.OnInterstitialNotLoaded();
		}

		private static bool CanDisplayInterstitial()
		{
			// Display is allowed after more than 30 s or from the third started run. Example: 12 s
			// after the last ad, a gamesInARow of 3 lets it show, but a count of 2 does not.
			return Time.unscaledTime - lastDisplayTime > 30f || gamesInARow >= 3;
		}

		private static void ResetDisplayConditions()
		{
			lastDisplayTime = Time.unscaledTime;
			gamesInARow = 0;
		}

		public static void Show(System.Action onComplete)
		{
			// When the ad is skipped, the action runs immediately so the caller's flow continues
			// without an ad.
			if (loaded && CanDisplayInterstitial())
				Force(onComplete);
			else if (onComplete != null)
				onComplete();
		}

		public static void Force(System.Action onComplete)
		{
			if (!loaded)
			{
				if (onComplete != null)
					onComplete();

				return;
			}

			if (onComplete != null)
				OnComplete += onComplete;

			MoPubAndroid.ShowInterstitialAd(AD_UNIT);
			// Invoked by method name, so OnTimeout must keep that name; if no dismiss event
			// cancels it within 5 s, OnTimeout completes the interstitial anyway.
			Singleton<Interstitial>.Instance.Invoke("OnTimeout", 5f);
		}

		private void OnTimeout()
		{
			OnInterstitialComplete(AD_UNIT);
		}

		private static void OnInterstitialComplete(string adUnit)
		{
			// Closing triggers a fresh fetch for the next interstitial.
			OnClosed(adUnit);
			Singleton<Interstitial>.Instance.CancelInvoke("OnTimeout");

			ResetDisplayConditions();

			if (OnComplete != null)
				OnComplete();

			// Cleared after running so each queued action fires only once.
			OnComplete = null;
		}

		private static void OnRewardedVideoComplete(string adUnit)
		{
			// A rewarded video also restarts the 30 s window and the run count.
			ResetDisplayConditions();
		}

		protected override void OnStartRun(Run run)
		{
			gamesInARow++;
		}
	}
}
