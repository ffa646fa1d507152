using System;
using System.ComponentModel;
using RalveTor;

namespace CyvoNex.Properties
{
    /// <summary>
    /// A category whose text is the plug-in resource named by the key.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizeCategoryAttribute : CategoryAttribute
    {
        public LocalizeCategoryAttribute(string key)
            : base(key)
        {
        }

        protected override string GetLocalizedString(string key)
        {
            try
            {
                // A key with no text shows the key itself.
                return Resources.ResourceManager.GetString(key).DoNullOrEmpty(key);
            }
            catch
            {
                return key;
            }
        }
    }
}
