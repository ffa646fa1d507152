/*
 * Resolves a description resource key once, while the attribute is constructed, and stores the
 * result in the base DescriptionAttribute; any exception stores the key itself.
 */
using System.ComponentModel;
using System.Resources;

namespace RalveTor.Communicator.Properties
{
    /// <summary>
    /// 詳細属性のローカライズ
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

        /// <summary>
        /// The lookup runs at construction, so the stored text follows the UI culture current at
        /// that moment.
        /// </summary>
        public LocalizeDescriptionAttribute(string key)
            : base(Localize(key))
        {
        }
    }
}
