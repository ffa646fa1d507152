using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace CyvoNex.Properties
{
    /// <summary>
    /// Shows enum members by the texts of the plug-in's table named after the enum
    /// (CyvoNex.Properties.&lt;EnumName&gt;, key = member name).
    /// </summary>
    public class LocalizeEnumConverter : EnumConverter
    {
        public LocalizeEnumConverter(Type type)
            : base(type)
        {
        }

        private ResourceManager GetResourceManager()
        {
            // The table lives in this plug-in even for an enum of another assembly (the protocol).
            return new ResourceManager("CyvoNex.Properties." + EnumType.Name, typeof(LocalizeEnumConverter).Assembly);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            ResourceManager rm = GetResourceManager();
            foreach (var v in Enum.GetValues(EnumType))
            {
                var key = Enum.GetName(EnumType, v);
                if (string.Equals(rm.GetString(key), text, StringComparison.CurrentCultureIgnoreCase))
                {
                    return v;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string))
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }

            // Values that are not defined members go to the default conversion.
            var key = Enum.GetName(EnumType, value);
            if (key != null)
            {
                var text = GetResourceManager().GetString(key);
                if (!string.IsNullOrEmpty(text))
                {
                    return text;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
