// Stand-in for NGUI: BetterList<T>, a growable array whose buffer and size are open to the caller.
public class BetterList<T>
{
	public T[] buffer;
	public int size = 0;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length)
		{
			T[] grown = new T[(buffer == null) ? 32 : buffer.Length * 2];
			if (buffer != null && size > 0) System.Array.Copy(buffer, grown, size);
			buffer = grown;
		}
		buffer[size++] = item;
	}

	public void RemoveAt(int index)
	{
		if (buffer == null || index < 0 || index >= size) return;
		--size;
		buffer[index] = default(T);
		for (int b = index; b < size; ++b) buffer[b] = buffer[b + 1];
		buffer[size] = default(T);
	}

	// As in NGUI, the buffer is kept; only the count drops.
	public void Clear() { size = 0; }
}
