using System.IO;
using System.Xml.Serialization;

namespace RalveTor.IO
{
	/// <summary>
	/// Writes objects to XML files and reads them back; errors reach the caller.
	/// </summary>
	public static class XmlFileSerializer
	{
		/// <summary>
		/// Writes the object to the file, creating its folder when it is missing.
		/// </summary>
		public static void Serialize<T>(string path, T obj)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
			{
				new XmlSerializer(typeof(T)).Serialize(stream, obj);
			}
		}

		/// <summary>
		/// Reads an object of type T from the file.
		/// </summary>
		public static T Deserialize<T>(string path)
		{
			using (var stream = File.OpenRead(path))
			{
				return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
			}
		}
	}
}
