using System.Linq;

namespace System.Collections.Generic
{
	/// <summary>
	/// Extensions of <see cref="IEnumerable{T}"/>.
	/// </summary>
	public static class ExtensionOfIEnumerable
	{
		/// <summary>
		/// Splits the sequence into arrays of the given size; the last one may be shorter.
		/// </summary>
		public static IEnumerable<T[]> Chunk<T>(this IEnumerable<T> source, int size)
		{
			var chunk = new List<T>(size);
			foreach (var item in source)
			{
				chunk.Add(item);
				if (chunk.Count == size)
				{
					yield return chunk.ToArray();
					chunk.Clear();
				}
			}

			if (chunk.Count > 0)
			{
				yield return chunk.ToArray();
			}
		}

		/// <summary>
		/// The sequence with one item appended.
		/// </summary>
		public static IEnumerable<T> Concat<T>(this IEnumerable<T> source, T item)
		{
			return Enumerable.Concat(source, new[] { item });
		}

		/// <summary>
		/// The first item of each key, in order.
		/// </summary>
		public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
		{
			var keys = new HashSet<TKey>();
			foreach (var item in source)
			{
				if (keys.Add(keySelector(item)))
				{
					yield return item;
				}
			}
		}

		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (var item in source)
			{
				action(item);
			}
		}

		/// <summary>
		/// The bytes, least significant first, as an Int16.
		/// </summary>
		public static short ToInt16(this IEnumerable<byte> source)
		{
			return BitConverter.ToInt16(source.ToArray(), 0);
		}

		/// <summary>
		/// The bytes, least significant first, as an Int32.
		/// </summary>
		public static int ToInt32(this IEnumerable<byte> source)
		{
			return BitConverter.ToInt32(source.ToArray(), 0);
		}

		/// <summary>
		/// The bytes, least significant first, as a Single.
		/// </summary>
		public static float ToSingle(this IEnumerable<byte> source)
		{
			return BitConverter.ToSingle(source.ToArray(), 0);
		}

		/// <summary>
		/// The bytes as hexadecimal pairs separated by spaces, for logs.
		/// </summary>
		public static string ToBinaryString(this IEnumerable<byte> source)
		{
			return string.Join(" ", source.Select(r => r.ToString("X2")));
		}
	}
}
