/*
 * Lets a property category be given as a resource key, which is looked up in the project resources
 * only when the category text is requested.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace RalveTor.Communicator.Properties
{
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
                return Resources.ResourceManager.GetString(key).DoNullOrEmpty(key);
            }
            catch
            {
                // Any exception during the lookup leaves the raw key shown as the category name.
                return key;
            }
        }
    }
}
