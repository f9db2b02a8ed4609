/*
 * Saves each consent answer as 1 or 0 under one key and passes it to every registered callback;
 * Consents reads false until a true answer is saved.
 */
using System.Collections.Generic;

namespace ZalteDor
{
	/// <summary>
	/// The player's GDPR answer: no consent until the player answers.
	/// </summary>
	public static class JuiceGDPR
	{
		private const string CONSENT_KEY = "gdpr_consent";
		private static readonly List<IGDPRCallback> callbacks = new List<IGDPRCallback>();

		public static bool Consents()
		{
			return Data.LoadInt(CONSENT_KEY, 0) == 1;
		}

		public static void RegisterCallback(IGDPRCallback callback)
		{
			callbacks.Add(callback);
		}

		public static void Answer(bool consent)
		{
			Data.SaveInt(CONSENT_KEY, consent ? 1 : 0);
			// Runs in registration order, also when the answer is unchanged.
			foreach (IGDPRCallback callback in callbacks)
				callback.OnConsentChanged(consent);
		}
	}
}
