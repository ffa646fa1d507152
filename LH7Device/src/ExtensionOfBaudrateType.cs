namespace LH7Device
{
	using System;

	/// <summary>
	/// Extension methods of BaudrateType.
	/// </summary>
	public static class ExtensionOfBaudrateType
	{
		/// <summary>
		/// Gets the display text.
		/// </summary>
		/// <param name="source">The value.</param>
		/// <returns>The display text.</returns>
		public static string GetDisplayText(this BaudrateType source)
		{
			// A missing or empty resource entry falls back to the enum member name.
			string value = Properties.BaudrateType.ResourceManager.GetString(source.ToString());
			return string.IsNullOrEmpty(value) ? source.ToString() : value;
		}

		/// <summary>
		/// Converts to a byte array.
		/// </summary>
		/// <param name="source">The value.</param>
		/// <returns>The two bytes.</returns>
		public static byte[] ToBytes(this BaudrateType source)
		{
			// Two signed bytes in machine order, like the other option types' ToBytes.
			return BitConverter.GetBytes((Int16)source);
		}
	}
}
