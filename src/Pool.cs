/*
 * Hands items back last in, first out; Pop throws when empty, so check IsEmpty first.
 */
using System.Collections.Generic;

public class Pool<T>
{
	private readonly Stack<T> items = new Stack<T>();

	public bool IsEmpty()
	{
		return items.Count == 0;
	}

	public T Pop()
	{
		return items.Pop();
	}

	public void Add(T item)
	{
		items.Push(item);
	}
}
