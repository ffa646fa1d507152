namespace System.Drawing
{
	/// <summary>
	/// Extensions of <see cref="RectangleF"/>.
	/// </summary>
	public static class ExtensionOfRectangleF
	{
		/// <summary>
		/// The rectangle with each value rounded to the nearest integer.
		/// </summary>
		public static Rectangle Round(this RectangleF rectangle)
		{
			return Rectangle.Round(rectangle);
		}
	}
}
