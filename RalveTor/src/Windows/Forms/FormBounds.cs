using System.Drawing;
using System.Windows.Forms;

namespace RalveTor.Windows.Forms
{
	/// <summary>
	/// A window's position, size and state, in a form that XML serialization can store.
	/// </summary>
	public class FormBounds
	{
		public Point Location { get; set; }

		public Size Size { get; set; }

		public FormWindowState WindowState { get; set; }

		/// <summary>
		/// Takes the form's normal bounds and its state; a minimized form counts as normal.
		/// </summary>
		public FormBounds SetFormBounds(Form form)
		{
			var bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
			Location = bounds.Location;
			Size = bounds.Size;
			WindowState = form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : form.WindowState;
			return this;
		}

		public void ApplyTo(Form form)
		{
			form.StartPosition = FormStartPosition.Manual;
			form.Bounds = new Rectangle(Location, Size);
			form.WindowState = WindowState;
		}
	}
}
