/*
 * Checks reachability every frame against the last value seen and, only when it differs, flips the
 * field and tells every Neuron the new state.
 */
using UnityEngine;

public sealed class Device : Essential<Device>
{
	private bool hasInternet = HasInternet();

	private void Update()
	{
		if (HasInternet() == hasInternet)
			return;

		hasInternet = !hasInternet;
		Neuron.InternetStateChanged(hasInternet);
	}

	public static bool HasInternet()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public static void Log(string message)
	{
		Debug.Log(message);
	}
}
