using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelleZo.Properties;

namespace SelleZo
{
    /// <summary>
    /// The About box: product name, version and copyright of the program, and the name and
    /// version of each plug-in assembly that DeviceManager loaded.
    /// </summary>
    public class VersionDialog : Form
    {
        internal static string ProductAndVersion =>
            $"{Resources.General_ProductName}\nVersion {Assembly.GetExecutingAssembly().GetName().Version}";

        public VersionDialog()
        {
            var copyright = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;
            var plugins = DeviceManager.Assemblies.Select(r => $"{r.GetName().Name} {r.GetName().Version}");

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            this.Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(12),
                Text = string.Join("\n", new[] { ProductAndVersion, copyright, string.Empty }.Concat(plugins)),
            });
            this.Controls.Add(okButton);

            this.Text = Resources.General_ProductName;
            this.AcceptButton = okButton;
            this.ClientSize = new Size(360, 200);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
        }
    }
}
