// Stand-in for the Android side: the Java bridge (AndroidJavaClass, AndroidJavaObject) and the game's
// activity, UnityPlayer's currentActivity. The activity has a rewarded video ready while the device is
// online; showVideo plays it at once, MoPub reports it closed, and the activity sends
// RewardVideoCompleted to the GameObject that it names.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public void Dispose()
		{
			// No native reference to release in the stand-in.
		}

		public void Call(string methodName, params object[] args)
		{
			Call<object>(methodName, args);
		}

		public virtual T Call<T>(string methodName, params object[] args)
		{
			throw new NotSupportedException(methodName);
		}
	}

	public sealed class AndroidJavaClass : AndroidJavaObject
	{
		private readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity")
				throw new NotSupportedException(className + "." + fieldName);

			return (T)(object)new UnityPlayerActivity();
		}
	}

	internal sealed class UnityPlayerActivity : AndroidJavaObject
	{
		private const string REWARDED_VIDEO_AD_UNIT = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

		public override T Call<T>(string methodName, params object[] args)
		{
			if (methodName == "isRewardedVideoAvailable")
				return (T)(object)(Application.internetReachability != NetworkReachability.NotReachable);
			if (methodName != "showVideo")
				return base.Call<T>(methodName, args);

			Debug.Log("Activity plays a rewarded video for " + args[0]);
			if (MoPubManager.OnRewardedVideoClosedEvent != null)
				MoPubManager.OnRewardedVideoClosedEvent(REWARDED_VIDEO_AD_UNIT);
			GameObject.Find((string)args[0]).SendMessage("RewardVideoCompleted");
			return default(T);
		}
	}
}
