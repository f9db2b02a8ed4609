/// <summary>
/// A page is hidden until it is shown.
/// </summary>
public abstract class Page<T> : Singleton<T> where T : Page<T>
{
	protected override void Awake()
	{
		base.Awake();
		Hide();
	}

	public virtual void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	protected virtual void Update()
	{

	}
}
