/*
 * Shows a timed second-chance prompt at the end of a run that offers a rewarded video to continue.
 * OnEndRun schedules either Show or Abort after a delay. Show starts the animation and enables
 * input, and Update closes the page once the animation stops. The continue button asks the Android
 * activity to show a video, and RewardVideoCompleted or OnRewardedVideoClosed then either resume
 * the run or close the page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ContinuePage : Page<ContinuePage>, IPointerDownHandler
{
	private Animation anim;
	[SerializeField] private Button continueButton;
	private bool clickable = false;

	protected override void Awake()
	{
		base.Awake();

		anim = GetComponent<Animation>();
		continueButton.onClick.AddListener(TryContinue);


        // Starting disabled keeps Update from aborting before Show is called.
        Deactivate();
		Debug.Log("继续游戏父对象=="+transform.name);
	}

	private void Activate()
	{
		enabled = true;
		clickable = true;
		continueButton.interactable = true;

		anim.Play();
    }
	private void Deactivate()
	{
		enabled = false;
		clickable = false;
		continueButton.interactable = false;

		anim.Stop();
	}

	protected override void OnEndRun()
	{
		// A successful run closes after 3 seconds. A failed run with the second chance used, or
		// with no video available, closes after 1 second. Otherwise the prompt appears after 1
		// second. Invoke takes method names as strings, so renaming Abort or Show breaks these
		// calls.
		if(Neuron.GetCurrentRun().success)
			Invoke("Abort", 3f);
		else if(Neuron.GetCurrentRun().usedSecondChance || !Ads.IsRewardedVideoAvailable())
			Invoke("Abort", 1f);
		else
			Invoke("Show", 1f);
	}

	public override void Show()
	{
		base.Show();
		Activate();

    }

	public void OnPointerDown(PointerEventData data)
	{
		// While the prompt is active, a tap anywhere on it dismisses it.
		if(!clickable)
			return;

		Deactivate();
		Abort();
	}

	private void TryContinue()
	{
        // Disabling the component stops Update from aborting while the video plays.
        enabled = false;
        using AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("showVideo",new object[] { transform.name });//获取游戏对象上的名称
    }
	private void ValidateContinue()
	{
		Hide();
		Neuron.Continue();
		Debug.Log("继续游戏父对象==" + transform.name);
	}
	private void Abort()
	{
		Hide();
		GameCamera.InitiateRefresh();
	}
	private void OnRewardedVideoClosed(bool finishedVideo)
	{
		if(finishedVideo)
			ValidateContinue();
		else
			Abort();
	}
   
	protected override void Update()
	{
		base.Update();

		// The animation's length acts as the timeout: when it ends without a choice, the page
		// closes.
		if(anim.isPlaying)
			return;
		Deactivate();
		Abort();
		Debug.Log("继续游戏父对象==" + transform.name);
	}
    private void Start()
    {
        
        Debug.Log("继续游戏父对象==" + transform.name);
    }


    private void RewardVideoCompleted()
    {
        // Do stuffs when video fully watched 
        ValidateContinue();
        enabled = false;

    }

}
