using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SelleZo.Properties;

namespace SelleZo
{
    public partial class SimpleForm
    {
        /// <summary>
        /// The splash that Program.Main shows while it loads the settings and the plug-ins.
        /// </summary>
        internal static readonly SplashWindow splashWindow = new SplashWindow();
    }

    /// <summary>
    /// A splash screen with the product name and version. It runs on its own background UI
    /// thread, so the main thread keeps loading, and a startup error that never closes it does
    /// not keep the process alive.
    /// </summary>
    internal class SplashWindow
    {
        private Thread _thread;
        private Form _form;
        private readonly ManualResetEvent _shown = new ManualResetEvent(false);

        public void ShowThread()
        {
            // Mono sends every WindowsFormsSynchronizationContext post to the thread that made the
            // first one, so the main thread makes it before the splash thread can; otherwise the
            // progress and completion of background work never reach the forms once the splash ends.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            this._thread = new Thread(() =>
            {
                this._form = new Form
                {
                    FormBorderStyle = FormBorderStyle.None,
                    StartPosition = FormStartPosition.CenterScreen,
                    ClientSize = new Size(400, 160),
                    BackColor = Color.White,
                    ShowInTaskbar = false,
                    TopMost = true,
                };
                var label = new Label
                {
                    Dock = DockStyle.Fill,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Font = new Font(FontFamily.GenericSansSerif, 14F),
                    Text = $"{Resources.General_ProductName}\nVersion {Assembly.GetExecutingAssembly().GetName().Version}",
                };
                label.Paint += (sender, e) => this._shown.Set();
                this._form.Controls.Add(label);
                Application.Run(this._form);
            });
            this._thread.SetApartmentState(ApartmentState.STA);
            this._thread.IsBackground = true;
            this._thread.Start();

            // The main thread goes on once the splash has drawn its text: under Mono, fonts and
            // text handled on two threads at once can crash the process.
            this._shown.WaitOne(5000);
        }

        public void CloseThread()
        {
            if (this._thread == null)
            {
                return;
            }

            // Closed through its own thread, which then leaves its message loop and ends.
            if (this._shown.WaitOne(5000))
            {
                this._form.Invoke((MethodInvoker)this._form.Close);
            }
            this._thread.Join(5000);
            this._thread = null;
        }
    }
}
