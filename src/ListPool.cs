/*
 * Keeps one shared pool of List<T> per element type; Clear, handed to the pool as its second
 * callback, empties a list.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public static class ListPool<T>
{
    private static readonly ObjectPool<List<T>> s_ListPool = new ObjectPool<List<T>>(null, new UnityAction<List<T>>(Clear));

    private static void Clear(List<T> l)
    {
        l.Clear();
    }

    public static List<T> Get()
    {
        return s_ListPool.Get();
    }

    public static void Release(List<T> toRelease)
    {
        s_ListPool.Release(toRelease);
    }
}
