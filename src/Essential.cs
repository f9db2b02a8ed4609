/// <summary>
/// A singleton kept across scenes.
/// </summary>
public abstract class Essential<T> : Singleton<T> where T : Essential<T>
{
	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}
}
