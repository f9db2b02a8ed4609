/*
 * Walks one scripted session and prints what it sees: the scene loads, the banner shows, a lost
 * round brings up the continue page, a click spends the second chance, a second loss is checked
 * for the page and the button, and the settings button is clicked. Engine.Run advances frames so
 * that delayed reactions have happened before each check.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZalteDor;

public static class Program
{
	public static void Main()
	{
		Say("The scene loads; the ads start");
		Scene.Load();

		Say("The menu shows the banner");
		Banner.Show();

		Say("A round starts and is lost");
		Neuron.StartRun(new Run());
		Say("Settings button shown: " + SettingsButton.Instance.gameObject.activeSelf);
		Neuron.EndRun();
		Engine.Run(1f);
		Say("Continue page shown: " + ContinuePage.Instance.gameObject.activeSelf);

		Say("The player clicks continue");
		ContinuePage.Instance.GetComponent<Button>().Click();
		Say("Second chance used: " + Neuron.GetCurrentRun().usedSecondChance);

		Say("The round is lost again");
		Neuron.EndRun();
		Engine.Run(1f);
		Say("Continue page shown: " + ContinuePage.Instance.gameObject.activeSelf
			+ "; settings button shown: " + SettingsButton.Instance.gameObject.activeSelf);

		Say("The player clicks the settings button");
		SettingsButton.Instance.GetComponent<Button>().Click();
		Say("Settings page shown: " + SettingsPage.Instance.gameObject.activeSelf);
	}

	private static void Say(string text)
	{
		Console.WriteLine("> " + text);
	}
}
