using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common.Device;
using RalveTor.Communicator;
using SelleZo.Data;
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

		/// <summary>
		/// Shows the window, lets its start show its box (the port check finds no cable here), then
		/// runs the job and returns, for each message box the job showed, its buttons' texts; each
		/// box is answered as given (closed when the answer is None).
		/// </summary>
		private static List<string> BoxesOfAJobInTheWindow(Action<SimpleForm, TreeView> job, DialogResult answer)
		{
			var texts = new List<string>();
			using (var form = new SimpleForm(new SystemConfig(), Plugins.Get("LH1")))
			using (var timer = new Timer { Interval = 100 })
			{
				timer.Tick += (sender, e) =>
				{
					foreach (var box in Application.OpenForms.Cast<Form>().Where(r => r.GetType().Name.Contains("MessageBox")).ToArray())
					{
						texts.Add(string.Join(" ", box.Controls.Cast<Control>().Select(r => r.Text)));
						if (answer == DialogResult.None) { box.Close(); } else { box.DialogResult = answer; }
					}
				};
				timer.Start();
				form.Show();
				for (var i = 0; i < 100 && texts.Count == 0; i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(100);
				}
				texts.Clear();
				job(form, (TreeView)form.Controls.Find("treeView", true).Single());
				var shown = texts.ToList();
				answer = DialogResult.None;
				form.Close();
				return shown;
			}
		}

		/// <summary>A node of a plug-in that has no parameter panel.</summary>
		private class PlainNode : INode
		{
			public PlainNode() { Node = new TreeNode("Plain") { Tag = this }; }
			public TreeNode Node { get; private set; }
			public string NodeName { get; set; }
			public bool AllowEditName { get { return true; } }
			public string HelpTag { get { return "Plain"; } }
			public bool AllowClipBoard { get { return false; } }
			public bool AllowDelete { get { return false; } }
			public bool CanPrint { get { return false; } }
			public bool Landscape { get { return false; } }
			public void Print(System.Drawing.Printing.PrintPageEventArgs ev) { }
		}

		[Fact]
		public void ANodeWithoutAPanelIsSelectedAndACommunicationErrorThereIsShown()
		{
			var labelEdit = false;
			var boxes = BoxesOfAJobInTheWindow((form, tree) =>
			{
				var plain = new PlainNode();
				tree.Nodes[0].Nodes.Add(plain.Node);
				tree.SelectedNode = plain.Node;
				labelEdit = tree.LabelEdit;

				var communicator = (Communicator)typeof(SimpleForm).GetField("_commManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				communicator.OnExceptionOccurrenced(new InvalidOperationException("Line lost"));
			}, DialogResult.None);

			// Selecting it sets label editing as the node allows, with no error box; the error is
			// the one box shown.
			Assert.True(labelEdit);
			Assert.Equal(new[] { "OK" }, boxes);
		}

		[Fact]
		public void AFilePassedByASecondLaunchAsksToSaveTheEditsFirst()
		{
			var info = Plugins.Get("LH1");
			var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + info.Extension);
			var saved = info.CreateDevice();
			saved.Initialize(null);
			saved.Setup();
			saved.Collection[40201].SetValue(12.3);
			DBManager.SaveDevice(path, saved);
			IDevice device = null;

			// The edit is not saved, and the question is cancelled: the file is not loaded.
			var boxes = BoxesOfAJobInTheWindow((form, tree) =>
			{
				device = (IDevice)tree.Nodes[0].Tag;
				device.Collection[40201].SetValue(55.5);
				form.Wakeup(path);
			}, DialogResult.Cancel);

			// The question to save first (Yes, No, Cancel), where the load would show its OK box.
			Assert.Equal(new[] { "Yes No Cancel" }, boxes);
			Assert.Equal(55.5, device.Collection[40201].Value);
		}
	}
}
