using System;
using System.Diagnostics;

namespace RalveTor.IO
{
	/// <summary>
	/// <see cref="XmlFileSerializer"/> for callers that want no exceptions: a failed save is only
	/// traced, and a failed load gives the default.
	/// </summary>
	public static class XmlFileSerialization
	{
		public static void ToXmlFile<T>(T obj, string path)
		{
			try
			{
				XmlFileSerializer.Serialize(path, obj);
			}
			catch (Exception e)
			{
				Trace.WriteLine(e);
			}
		}

		/// <summary>
		/// Reads the file, or returns the default when it is missing or unreadable.
		/// </summary>
		public static T FromXmlFile<T>(T defaultValue, string path) where T : class
		{
			try
			{
				return XmlFileSerializer.Deserialize<T>(path) ?? defaultValue;
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}
	}
}
