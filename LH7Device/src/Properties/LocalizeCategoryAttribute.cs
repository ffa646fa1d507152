using System;
using System.ComponentModel;
using RalveTor;

namespace LH7Device.Properties
{
    /// <summary>
    /// A category whose text is looked up in this plug-in's resources by key.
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
                // A key with no resource shows the key itself.
                return Resources.ResourceManager.GetString(key).DoNullOrEmpty(key);
            }
            catch
            {
                return key;
            }
        }
    }
}
