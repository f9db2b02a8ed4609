/*
 * Each constructed subclass instance overwrites Instance, so the most recently constructed one
 * wins.
 */
using UnityEngine;

public abstract class Singleton<T> : Neuron where T : Singleton<T> {
    public static T Instance { get; private set; }
    public Singleton() { Instance = (T)this; }
}
