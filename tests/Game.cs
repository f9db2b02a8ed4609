using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using ZalteDor;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	/// <summary>
	/// A new start of the game in this process: the statics of the game and of the stand-ins go back
	/// to their first values, as in a new process; saved data stays, as on a device.
	/// </summary>
	public static void Restart()
	{
		const BindingFlags STATICS = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		IEnumerable<Type> types = typeof(Neuron).Assembly.GetTypes().Where(type => !type.ContainsGenericParameters)
			.SelectMany(type => BaseTypes(type)).Distinct().Where(type => type != typeof(PlayerPrefs));
		foreach (FieldInfo field in types.SelectMany(type => type.GetFields(STATICS)).Where(field => !field.IsLiteral))
		{
			MethodInfo clear = field.FieldType.GetMethod("Clear", Type.EmptyTypes);
			if (!field.IsInitOnly)
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			else if (clear != null)
				clear.Invoke(field.GetValue(null), null);
		}
	}

	/// <summary>
	/// A first start: nothing saved, then the scene loads.
	/// </summary>
	public static void Start()
	{
		Restart();
		PlayerPrefs.DeleteAll();
		Scene.Load();
	}

	private static IEnumerable<Type> BaseTypes(Type type)
	{
		for (; type != null; type = type.BaseType)
			yield return type;
	}
}

public sealed class Listener : IBannerCallback, IInterstitialCallback
{
	public readonly List<string> heard = new List<string>();

	public void OnBannerLoaded(float height)
	{
		heard.Add("banner loaded " + height);
	}

	public void OnBannerNotLoaded()
	{
		heard.Add("banner not loaded");
	}

	public void OnInterstitialLoaded()
	{
		heard.Add("interstitial loaded");
	}

	public void OnInterstitialNotLoaded()
	{
		heard.Add("interstitial not loaded");
	}
}
