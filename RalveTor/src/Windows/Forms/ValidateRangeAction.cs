namespace RalveTor.Windows.Forms
{
	/// <summary>
	/// When and how a numeric box treats a value outside its range.
	/// </summary>
	public enum ValidateRangeAction
	{
		/// <summary>The value is taken as it is.</summary>
		None,

		/// <summary>When the box loses focus, a value out of range is refused and the previous value comes back.</summary>
		OnFocusLost,

		/// <summary>When the box loses focus, a value out of range is moved to the nearest limit.</summary>
		Clamp,

		/// <summary>The value is left as typed for the code that finishes the edit, which checks its range.</summary>
		DoFinish,
	}
}
