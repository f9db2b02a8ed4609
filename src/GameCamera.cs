public static class GameCamera
{
	/// <summary>
	/// Ends the round: the interstitial gets its chance, then the game refreshes.
	/// </summary>
	public static void InitiateRefresh()
	{
		ZalteDor.Interstitial.Show(Neuron.Refresh);
	}
}
