using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using ZalteDor;

/// <summary>
/// The engine's part: the scene that the game would load, built from the game's own classes.
/// </summary>
public static class Scene
{
	public const float COUNTDOWN = 5f;

	public static void Load()
	{
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		new GameObject("Device").AddComponent<Device>();
		new GameObject("Banner").AddComponent<Banner>();
		new GameObject("Interstitial").AddComponent<Interstitial>();
		new GameObject("SettingsPage").AddComponent<SettingsPage>();

		GameObject settingsButton = new GameObject("SettingsButton");
		settingsButton.AddComponent<Button>();
		settingsButton.AddComponent<SettingsButton>();

		// Serialized fields are set before the page wakes.
		GameObject page = new GameObject("ContinuePage");
		page.SetActive(false);
		page.AddComponent<Animation>().length = COUNTDOWN;
		Button continueButton = page.AddComponent<Button>();
		ContinuePage continuePage = page.AddComponent<ContinuePage>();
		typeof(ContinuePage).GetField("continueButton", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(continuePage, continueButton);
		page.SetActive(true);

		Engine.Frame();
	}
}
