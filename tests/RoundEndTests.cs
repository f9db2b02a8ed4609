/*
 * Plays rounds through Neuron's static calls and reads two flags: the continue page's visibility,
 * and the settings button's, which marks a refresh. It checks the offer's one-second delay, the
 * refresh delays of rounds without an offer, accepting, declining by tap or countdown, and the
 * settings button.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZalteDor;

public class RoundEndTests
{
	private static bool PageShown()
	{
		return ContinuePage.Instance.gameObject.activeSelf;
	}

	// SettingsButton hides when a round starts and shows again when the game refreshes.
	private static bool Refreshed()
	{
		return SettingsButton.Instance.gameObject.activeSelf;
	}

	/// <summary>
	/// A round with both flags false, which earns the offer when the device is online.
	/// </summary>
	private static Run LoseRound()
	{
		Run run = new Run();
		Neuron.StartRun(run);
		Neuron.EndRun();
		return run;
	}

	[Fact]
	public void LostRoundOffersSecondChanceAfterOneSecond()
	{
		Game.Start();
		LoseRound();
		Engine.Run(0.9f);
		Assert.False(PageShown());

		Engine.Run(0.2f);
		Assert.True(PageShown());
		Assert.True(ContinuePage.Instance.GetComponent<Animation>().isPlaying);
		Assert.True(ContinuePage.Instance.GetComponent<Button>().interactable);
	}

	/// <summary>
	/// Rounds without an offer: a won one refreshes after 3 s, a used second chance or no
	/// connection after 1 s, each checked 0.1 s before and after.
	/// </summary>
	[Theory]
	[InlineData(true, false, true, 3f)]
	[InlineData(false, true, true, 1f)]
	[InlineData(false, false, false, 1f)]
	public void RoundWithoutOfferRefreshesAfterItsDelay(bool success, bool usedSecondChance, bool online, float delay)
	{
		Game.Start();
		if (!online)
			Application.internetReachability = NetworkReachability.NotReachable;
		Neuron.StartRun(new Run { success = success, usedSecondChance = usedSecondChance });
		Neuron.EndRun();
		Engine.Run(delay - 0.1f);
		Assert.False(Refreshed());

		Engine.Run(0.2f);
		Assert.True(Refreshed());
		Assert.False(PageShown());
	}

	[Fact]
	public void ContinueWatchesVideoAndUsesSecondChance()
	{
		Game.Start();
		Run run = LoseRound();
		Engine.Run(1.1f);
		// Accepting closes the page and spends the second chance, so the countdown's end must not
		// refresh.
		ContinuePage.Instance.GetComponent<Button>().Click();

		Assert.False(PageShown());
		Assert.True(run.usedSecondChance);
		Engine.Run(Scene.COUNTDOWN + 1f);
		Assert.False(Refreshed());
	}

	[Fact]
	public void TapDeclinesAndRefreshesOnce()
	{
		Game.Start();
		LoseRound();
		// A tap before the page appears does nothing.
		ContinuePage.Instance.OnPointerDown(null);
		Assert.False(Refreshed());
		Engine.Run(1.1f);
		ContinuePage.Instance.OnPointerDown(null);

		Assert.False(PageShown());
		Assert.True(Refreshed());
		// A new round hides the button, and its staying hidden shows the declined countdown did
		// not refresh again.
		Neuron.StartRun(new Run());
		Engine.Run(Scene.COUNTDOWN + 1f);
		Assert.False(Refreshed());
	}

	[Fact]
	public void CountdownEndDeclinesAndRefreshAwaitsInterstitial()
	{
		Game.Start();
		// Thirty-one seconds let the interstitial show when the countdown runs out, and the
		// refresh then waits for its dismissal.
		Engine.Run(31f);
		LoseRound();
		Engine.Run(1.1f + Scene.COUNTDOWN);

		Assert.False(PageShown());
		Assert.False(Refreshed());
		MoPubManager.OnInterstitialDismissedEvent(Interstitial.Instance.GetAdUnit());
		Assert.True(Refreshed());
	}

	[Fact]
	public void SettingsButtonOpensPageAndFollowsRounds()
	{
		Game.Start();
		SettingsButton.Instance.GetComponent<Button>().Click();
		Assert.True(SettingsPage.Instance.gameObject.activeSelf);

		Neuron.StartRun(new Run());
		Assert.False(Refreshed());
		Neuron.Refresh();
		Assert.True(Refreshed());
	}
}
