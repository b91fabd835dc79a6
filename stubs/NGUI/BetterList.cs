// Stand-in for NGUI's BetterList<T>: a growable list whose backing buffer (with spare room,
// padding left at default) is public.
using System;

public class BetterList<T>
{
    public T[] buffer;
    public int size = 0;

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length)
        {
            T[] bigger = new T[buffer == null ? 32 : buffer.Length * 2];
            if (buffer != null) Array.Copy(buffer, bigger, size);
            buffer = bigger;
        }
        buffer[size++] = item;
    }

    /// <summary>Keeps the buffer; only the count goes back to 0.</summary>
    public void Clear()
    {
        size = 0;
    }

    public T[] ToArray()
    {
        T[] items = new T[size];
        if (size > 0) Array.Copy(buffer, items, size);
        return items;
    }
}
