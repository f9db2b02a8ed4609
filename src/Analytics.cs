/// <summary>
/// No analytics service is set up, so events go to the log.
/// </summary>
public static class Analytics
{
	public static void SendEvent(string name)
	{
		Device.Log("Analytics event: " + name);
	}
}
