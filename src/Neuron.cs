/*
 * Each Neuron adds itself to a shared static list on Awake, and the static StartRun, EndRun,
 * Refresh and InternetStateChanged calls pass the matching virtual hook to all of them in wake
 * order. StartRun also keeps the run so GetCurrentRun and Continue can reach it, so Continue needs
 * a StartRun first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every script: the live Neurons hear the game's events.
/// </summary>
public abstract class Neuron : MonoBehaviour
{
	private static readonly List<Neuron> neurons = new List<Neuron>();
	private static Run currentRun;

	protected virtual void Awake()
	{
		neurons.Add(this);
	}

	public static Run GetCurrentRun()
	{
		return currentRun;
	}

	public static void StartRun(Run run)
	{
		currentRun = run;
		Tell(neuron => neuron.OnStartRun(run));
	}

	public static void EndRun()
	{
		Tell(neuron => neuron.OnEndRun());
	}

	public static void Refresh()
	{
		Tell(neuron => neuron.OnRefresh());
	}

	public static void InternetStateChanged(bool hasInternet)
	{
		Tell(neuron => neuron.OnInternetStateChanged(hasInternet));
	}

	public static void Continue()
	{
		currentRun.usedSecondChance = true;
	}

	private static void Tell(Action<Neuron> message)
	{
		// Iterates a copy, so a hook that wakes a new Neuron cannot change the list mid-loop.
		foreach (Neuron neuron in neurons.ToArray())
			message(neuron);
	}

	protected virtual void OnStartRun(Run run)
	{

	}

	protected virtual void OnEndRun()
	{

	}

	protected virtual void OnRefresh()
	{

	}

	protected virtual void OnInternetStateChanged(bool hasInternet)
	{

	}
}
