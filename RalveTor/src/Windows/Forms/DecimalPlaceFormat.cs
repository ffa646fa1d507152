namespace RalveTor.Windows.Forms
{
	/// <summary>
	/// How a numeric box shows digits beyond its decimal places.
	/// </summary>
	public enum DecimalPlaceFormat
	{
		/// <summary>They are cut off.</summary>
		Normal,

		/// <summary>They are rounded, halves away from zero.</summary>
		Round,
	}
}
