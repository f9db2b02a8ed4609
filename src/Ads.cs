using UnityEngine;

public static class Ads
{
	/// <summary>
	/// The activity that plays the rewarded video knows whether one is ready.
	/// </summary>
	public static bool IsRewardedVideoAvailable()
	{
		using AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		using AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		return activity.Call<bool>("isRewardedVideoAvailable");
	}
}
