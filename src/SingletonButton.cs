/*
 * Routes clicks to each subclass's OnClick, from a Button that must already be on the GameObject
 * at Awake, as Scene adds it first; Show and Hide toggle the object.
 */
using UnityEngine.UI;

public abstract class SingletonButton<T> : Singleton<T> where T : SingletonButton<T>
{
	protected override void Awake()
	{
		base.Awake();
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	protected abstract void OnClick();

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
