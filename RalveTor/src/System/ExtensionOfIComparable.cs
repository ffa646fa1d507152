namespace System
{
	/// <summary>
	/// Range checks of comparable values.
	/// </summary>
	public static class ExtensionOfIComparable
	{
		/// <summary>
		/// Whether the value lies between minimum and maximum, both included.
		/// </summary>
		public static bool IsRanged<T>(this T value, T minimum, T maximum) where T : IComparable<T>
		{
			return value.CompareTo(minimum) >= 0 && value.CompareTo(maximum) <= 0;
		}

		/// <summary>
		/// The value moved into the range between minimum and maximum, both included.
		/// </summary>
		public static T RoundingRange<T>(this T value, T minimum, T maximum) where T : IComparable<T>
		{
			return value.CompareTo(minimum) < 0 ? minimum : value.CompareTo(maximum) > 0 ? maximum : value;
		}
	}
}
