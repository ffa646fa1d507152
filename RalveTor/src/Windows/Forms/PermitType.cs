namespace RalveTor.Windows.Forms
{
	/// <summary>
	/// The characters a <see cref="PermitTextBox"/> lets the user type.
	/// </summary>
	public enum PermitType
	{
		/// <summary>Any character.</summary>
		None,

		/// <summary>Hexadecimal digits: 0-9, A-F and a-f.</summary>
		Hex,
	}
}
