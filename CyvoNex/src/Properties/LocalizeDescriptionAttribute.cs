using System.ComponentModel;
using RalveTor;

namespace CyvoNex.Properties
{
    /// <summary>
    /// A description whose text is the plug-in resource named by the key.
    /// </summary>
    public class LocalizeDescriptionAttribute : DescriptionAttribute
    {
        private static string Localize(string key)
        {
            try
            {
                return Resources.ResourceManager.GetString(key).DoNullOrEmpty(key);
            }
            catch
            {
                return key;
            }
        }

        public LocalizeDescriptionAttribute(string key)
            : base(Localize(key))
        {
        }
    }
}
