using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common.Device;
using Xunit;

namespace SelleZo.Tests
{
	public class SimpleFormTests
	{
		[Fact]
		public void MainWindowOpensWithTheDeviceInItsTree()
		{
			var info = Plugins.Get("LH1");
			var dialogs = new List<string>();
			using (var form = new SimpleForm(new SystemConfig(), info))
			using (var timer = new Timer { Interval = 300 })
			{
				// Answers the message boxes the start shows (the port check finds no cable here),
				// then closes the window.
				timer.Tick += (sender, e) =>
				{
					var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(r => r != form);
					if (dialog != null)
					{
						dialogs.Add(dialog.Text);
						dialog.Close();
					}
					else if (form.Visible && dialogs.Any())
					{
						form.Close();
					}
				};
				var tree = (TreeView)form.Controls.Find("treeView", true).Single();
				TreeNode root = null;
				form.Load += (sender, e) => { timer.Start(); };
				form.FormClosing += (sender, e) => { root = tree.Nodes.Cast<TreeNode>().Single(); };

				Application.Run(form);

				Assert.Equal("LH1", root.Text);
				Assert.IsAssignableFrom<IDevice>(root.Tag);
			}
		}
	}
}
