/*
 * Pools instances per concrete subclass: Get reuses a pooled one or creates one, and Kill returns
 * it to the pool at most once per Get.
 */
using UnityEngine;

public abstract class Recyclable<T> : Neuron, IRecyclable where T : Recyclable<T> {
    private static readonly Pool<T> pool = new Pool<T>();
    private bool alive;
    public static T Get() {
        T item;
        // An empty pool instantiates the Resources prefab named exactly like the type.
        if (pool.IsEmpty()) item = ((GameObject)Instantiate(Resources.Load(typeof(T).Name))).GetComponent<T>();
        else item = pool.Pop();
        item.alive = true;
        item.OnEnabled();
        return item;
    }
    public void Kill() {
        if (!alive) return;
        alive = false;
        pool.Add((T)this);
        OnDisabled();
    }
    protected virtual void OnEnabled() { }
    protected virtual void OnDisabled() { }
}
