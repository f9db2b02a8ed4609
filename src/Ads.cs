using UnityEngine;

public static class Ads
{
	/// <summary>
	/// The activity that plays the rewarded video knows whether one is ready.
	/// </summary>
	public static bool IsRewardedVideoAvailable()
	{
		using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		return jo.Call<bool>("isRewardedVideoAvailable");
	}
}
