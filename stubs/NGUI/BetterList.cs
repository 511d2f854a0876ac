// Stand-in for NGUI's BetterList<T> (NGUI widget kit): a growable list exposing its buffer and size.
using System.Collections.Generic;

public class BetterList<T>
{
	public T[] buffer;
	public int size = 0;

	public delegate int CompareFunc(T left, T right);

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; ++i) yield return buffer[i];
	}

	public T this[int i] { get { return buffer[i]; } }

	public T[] ToArray()
	{
		T[] items = new T[size];
		if (size > 0) System.Array.Copy(buffer, items, size);
		return items;
	}

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) System.Array.Resize(ref buffer, buffer == null ? 32 : buffer.Length << 1);
		buffer[size++] = item;
	}

	public bool Remove(T item)
	{
		for (int i = 0; i < size; ++i)
		{
			if (EqualityComparer<T>.Default.Equals(buffer[i], item))
			{
				RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	public void RemoveAt(int index)
	{
		// There is no range check here, unlike NGUI, which ignores an index outside 0 to size-1.
		--size;
		for (int i = index; i < size; ++i) buffer[i] = buffer[i + 1];
		buffer[size] = default(T);
	}

	public void Clear() { size = 0; }

	/// <summary>Stable insertion sort, as NGUI's.</summary>
	public void Sort(CompareFunc comparer)
	{
		for (int i = 1; i < size; ++i)
		{
			T v = buffer[i];
			int j = i - 1;
			while (j >= 0 && comparer(buffer[j], v) > 0)
			{
				buffer[j + 1] = buffer[j];
				--j;
			}
			buffer[j + 1] = v;
		}
	}
}
