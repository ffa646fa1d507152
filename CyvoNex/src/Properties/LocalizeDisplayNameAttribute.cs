using System.ComponentModel;
using RalveTor;

namespace CyvoNex.Properties
{
    /// <summary>
    /// A display name whose text is the plug-in resource named by the key.
    /// </summary>
    public class LocalizeDisplayNameAttribute : DisplayNameAttribute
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

        public LocalizeDisplayNameAttribute(string key)
            : base(Localize(key))
        {
        }
    }
}
