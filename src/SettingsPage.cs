/// <summary>
/// Adds nothing to Page: hidden on wake, shown by the settings button's click.
/// </summary>
public sealed class SettingsPage : Page<SettingsPage>
{

}
