/*
 * Contracts of the ad layer: an IAd hears consent changes and the SDK start, says whether it works
 * for a provide mode, and is enabled or disabled, while banner and interstitial callbacks hear
 * whether a load succeeded.
 */
namespace ZalteDor
{
	public enum ProvideMode
	{
		Full = 2
	}

	public interface IGDPRCallback
	{
		void OnConsentChanged(bool consent);
	}

	public interface IAd : IGDPRCallback
	{
		bool ShouldWorkForProvideMode(ProvideMode provideMode);
		void Enable();
		void Disable();
		void OnMoPubInitialized(string message);
	}

	public interface IAdCallback
	{

	}

	public interface IBannerCallback : IAdCallback
	{
		void OnBannerLoaded(float height);
		void OnBannerNotLoaded();
	}

	public interface IInterstitialCallback : IAdCallback
	{
		void OnInterstitialLoaded();
		void OnInterstitialNotLoaded();
	}
}
