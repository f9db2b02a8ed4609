namespace ZalteDor
{
	/// <summary>
	/// The ad networks other than MoPub; none has work of its own here.
	/// </summary>
	public static class NetworkInitializations
	{
		public static void Proceed()
		{
			Device.Log("Other ad networks proceed");
		}
	}
}
