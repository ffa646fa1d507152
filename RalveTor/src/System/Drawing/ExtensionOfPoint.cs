namespace System.Drawing
{
	/// <summary>
	/// Extensions of <see cref="Point"/>.
	/// </summary>
	public static class ExtensionOfPoint
	{
		public static PointF ToPointF(this Point point)
		{
			return new PointF(point.X, point.Y);
		}
	}
}
