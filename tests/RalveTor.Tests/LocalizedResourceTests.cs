/*
 * Checks that LocalizeEnumConverter and PartialResourceManager find the Lamp texts by namespace
 * and class name.
 */
using System.Globalization;
using RalveTor.Communicator.Properties;
using Xunit;

namespace RalveTor.Tests
{
	/// <summary>
	/// Texts from the table RalveTor.Tests.Lamp.Resources (Lamp.Resources.resx), which names only On.
	/// </summary>
	public class LocalizedResourceTests
	{
		public enum Lamp
		{
			Off,
			On,
		}

		[Fact]
		public void EnumConverterSkipsMembersWithoutAText()
		{
			var converter = new LocalizeEnumConverter(typeof(Lamp));
			// Off has no text and is skipped rather than failing the conversion, and lowercase
			// "lit" still matches On's text "Lit".
			Assert.Equal(Lamp.On, converter.ConvertFrom(null, CultureInfo.InvariantCulture, "lit"));
		}

		[Fact]
		public void ResourcesAreFoundByNamespaceAndClassName()
		{
			Assert.Equal("Lit", PartialResourceManager.GetString("RalveTor.Tests", "Lamp", "On"));
			Assert.Equal("Lit", PartialResourceManager.GetManager("RalveTor.Tests", "Lamp").GetString("On"));
		}
	}
}
