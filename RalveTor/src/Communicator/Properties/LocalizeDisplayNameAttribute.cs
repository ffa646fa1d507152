/*
 * Turns a display-name resource key into text while the attribute is constructed; if the lookup
 * throws, the key itself becomes the display name.
 */
using System.ComponentModel;
using System.Resources;

namespace RalveTor.Communicator.Properties
{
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
