/*
 * Saves FormBounds through XmlFileSerialization into folders that don't exist yet and loads them
 * back. It also contrasts two loaders on missing or malformed files: FromXmlFile returns the
 * default it is given, while XmlFileSerializer.Deserialize throws.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RalveTor.IO;
using RalveTor.Windows.Forms;
using Xunit;

namespace RalveTor.Tests
{
	[Collection("Forms")]
	public class XmlFileTests
	{
		private static string NewPath()
		{
			// The GUID folder and its Config subfolder are both new, so saving must create them.
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Config", "Bounds.xml");
		}

		[Fact]
		public void WindowBoundsSurviveSaveAndLoadIntoANewFolder()
		{
			var path = NewPath();
			using (var form = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(30, 40, 500, 300) })
			{
				XmlFileSerialization.ToXmlFile(new FormBounds().SetFormBounds(form), path);
			}

			using (var form = new Form())
			{
				// The file exists, so the null default is not used and the loaded bounds are
				// applied.
				XmlFileSerialization.FromXmlFile<FormBounds>(null, path).ApplyTo(form);
				Assert.Equal(new Rectangle(30, 40, 500, 300), form.Bounds);
				Assert.Equal(FormWindowState.Normal, form.WindowState);
			}
		}

		[Fact]
		public void MissingOrBrokenFileGivesTheDefaultOrReachesTheCaller()
		{
			var path = NewPath();
			var fallback = new FormBounds();
			// For a missing file, the very fallback instance is returned, not a copy.
			Assert.Same(fallback, XmlFileSerialization.FromXmlFile(fallback, path));
			// ThrowsAny accepts any IOException subtype, such as a missing directory or missing
			// file.
			Assert.ThrowsAny<IOException>(() => XmlFileSerializer.Deserialize<FormBounds>(path));

			Directory.CreateDirectory(Path.GetDirectoryName(path));
			// A truncated document makes the fallback path run a second time.
			File.WriteAllText(path, "<FormBounds><Size>");
			Assert.Same(fallback, XmlFileSerialization.FromXmlFile(fallback, path));
			// The parse failure reaches the caller as InvalidOperationException.
			Assert.Throws<InvalidOperationException>(() => XmlFileSerializer.Deserialize<FormBounds>(path));
		}
	}
}
