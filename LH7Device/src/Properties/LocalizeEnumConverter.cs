using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace LH7Device.Properties
{
    /// <summary>
    /// Shows an enum's members by the texts of this plug-in's resource table named after the enum
    /// (for example LH7Device.Properties.BaudrateType), keyed by member name.
    /// </summary>
    public class LocalizeEnumConverter : EnumConverter
    {
        public LocalizeEnumConverter(Type type)
            : base(type)
        {
        }

        private ResourceManager GetResourceManager()
        {
            return new ResourceManager(typeof(LocalizeEnumConverter).Namespace + "." + EnumType.Name, EnumType.Assembly);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                ResourceManager rm = this.GetResourceManager();
                foreach (var v in Enum.GetValues(EnumType))
                {
                    if (string.Equals(rm.GetString(Enum.GetName(EnumType, v)), text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return v;
                    }
                }
            }

            // Texts with no matching resource are parsed as member names.
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Values that are not defined members give no name and take the default conversion.
            var key = (destinationType == typeof(string)) ? Enum.GetName(EnumType, value) : null;
            if (key != null)
            {
                var text = this.GetResourceManager().GetString(key);
                if (!string.IsNullOrEmpty(text))
                {
                    return text;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
