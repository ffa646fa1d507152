using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common.Device;
using RalveTor.Communicator;
using Xunit;

namespace SelleZo.Tests
{
	public class SimpleFormTests
	{
		/// <summary>Opens the window as Program.Main does, with or without the /FactoryMode switch.</summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void MainWindowOpensWithTheDeviceInItsTree(bool factoryMode)
		{
			var info = Plugins.Get("LH1");
			// The switch is read from this process's command line, so it is set as it reads it.
			typeof(Program).GetProperty("FactoryMode").SetValue(null, factoryMode);
			var dialogs = new List<string>();
			var config = new SystemConfig();
			using (var form = new SimpleForm(config, info))
			using (var timer = new Timer { Interval = 300 })
			{
				// Answers the message boxes the start shows (the port check finds no cable here),
				// then closes the window.
				timer.Tick += (sender, e) =>
				{
					var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(r => r != form && r.Visible);
					if (dialog != null)
					{
						dialogs.Add(dialog.Text);
						dialog.Close();
					}
					else if (form.Visible && dialogs.Count == 1)
					{
						// Outside the tick, so the timer answers the close prompt too.
						dialogs.Add(null);
						form.BeginInvoke((MethodInvoker)form.Close);
					}
				};
				var tree = (TreeView)form.Controls.Find("treeView", true).Single();
				TreeNode root = null;
				form.Load += (sender, e) => { timer.Start(); };
				form.FormClosing += (sender, e) => { root = tree.Nodes.Cast<TreeNode>().Single(); };

				Application.Run(form);

				Assert.Equal("LH1", root.Text);
				Assert.Equal(factoryMode, root.Nodes.Cast<TreeNode>().Any(r => r.Tag.GetType().Name == "FactoryMode"));
				Assert.IsAssignableFrom<IDevice>(root.Tag);
				// The window talks over the engineering cable, the link the plug-ins create.
				Assert.Equal(CommunicateType.Engineering, config.CommunicationType);
			}
		}
	}
}
