using System.Windows.Forms;

namespace RalveTor.Windows.Forms
{
	/// <summary>
	/// The tool strip the program's views place their buttons on.
	/// </summary>
	public class CSToolStrip : ToolStrip
	{
	}
}
