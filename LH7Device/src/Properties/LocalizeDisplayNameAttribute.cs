using System.ComponentModel;
using RalveTor;

namespace LH7Device.Properties
{
    /// <summary>
    /// A display name looked up once, when the attribute is built, in this plug-in's resources.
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
