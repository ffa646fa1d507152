using System.ComponentModel;
using RalveTor;

namespace LH7Device.Properties
{
    /// <summary>
    /// A description looked up once, when the attribute is built, in this plug-in's resources.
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
