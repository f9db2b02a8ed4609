/// <summary>
/// Button that opens the settings page when clicked, hides when a run starts and shows again on
/// refresh.
/// </summary>
public sealed class SettingsButton : SingletonButton<SettingsButton>
{
	protected override void OnClick()
	{
		Singleton<SettingsPage>.Instance.Show();
	}

	protected override void OnStartRun(Run run)
	{
		Hide();
	}

	protected override void OnRefresh()
	{
		Show();
	}
}
