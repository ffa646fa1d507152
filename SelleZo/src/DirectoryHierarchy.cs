/*
 * Builds the application's folder paths, most of them under the executable's startup directory,
 * and picks help pages by the language of the current culture.
 */
using System.IO;
using System.Windows.Forms;

namespace SelleZo
{
	public class DirectoryHierarchy
	{
		public static string Startup => Application.StartupPath;
		public static string RootPath => Path.GetPathRoot(DirectoryHierarchy.Startup);
		/// <summary>
		/// SpecialFolderOption.Create makes the folder when it does not exist yet.
		/// </summary>
		public static string ProgramDataDirectory => System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData, System.Environment.SpecialFolderOption.Create);
		public static string MyDocumentsDirectory => System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.Create);
		public static string ConfigDirectory => Path.Combine(Startup, "Config");
		public static string LogDirectory => Path.Combine(Startup, "Log");
		public static string HelpFilePath
		{
			get
			{
				// For the culture fr-FR this gives Startup\HTML\fr\help.html; nothing checks that
				// the file exists.
				var culture = Application.CurrentCulture.TwoLetterISOLanguageName;
				return Path.Combine(Startup, "HTML", culture, "help.html");
			}
		}

		public static string GetHelpFilePath(string filename)
		{
			var culture = Application.CurrentCulture.TwoLetterISOLanguageName;
			return Path.Combine(Startup, "HTML", culture, filename);
		}
	}

}
