/*
 * Maps BaudrateType values to a display label from resources, to attributes declared on their enum
 * fields, to a bit rate in bits per second, and to and from Int32 and Byte. GetBaudrate throws for
 * any member outside its three cases, while the casts take any number without checking it is a
 * defined member.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using CyvoNex.Properties;

namespace CyvoNex
{
    public static class ExtensionOfBaudrateType
    {
        public static String GetDisplayText(this BaudrateType source)
        {
            // Looks the label up by member name in the Properties.BaudrateType resources. A
            // missing or empty entry falls back to that name, so callers never get an empty label.
            String displayText = Properties.BaudrateType.ResourceManager.GetString(source.ToString());
            if (String.IsNullOrEmpty(displayText))
                return source.ToString();
            return displayText;
        }

        public static IEnumerable<T> EnumerateCustomAttributes<T>(this BaudrateType source)
            where T : Attribute
        {
            // Reads the non-inherited attributes from the enum field whose name matches source.
            // Because the field is found by name, source must be a named member.
            return typeof(BaudrateType).GetField(Enum.GetName(typeof(BaudrateType), source)).GetCustomAttributes(typeof(T), false).Cast<T>();
        }

        public static int GetBaudrate(this BaudrateType source)
        {
            switch (source)
            {
                case BaudrateType._9600bps:
                    return 9600;
                case BaudrateType._19200bps:
                    return 19200;
                case BaudrateType._38400bps:
                    return 38400;
                default:
                    throw new InvalidEnumArgumentException("source", (Int16)source, source.GetType());
            }
        }

        #region enum conversion
        /// <summary>
        /// 変換
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static Int32 ToInt32(this BaudrateType source)
        {
            return (Int16)source;
        }
        /// <summary>
        /// 変換
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static Byte ToByte(this BaudrateType source)
        {
            // Goes through Int16 and then keeps only the low byte, so in the default unchecked
            // context a value of 300 becomes 44.
            return (Byte)(Int16)source;
        }
        /// <summary>
        /// 変換
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static BaudrateType ToBaudrateType(this Int32 source)
        {
            return (BaudrateType)(Int16)source;
        }
        /// <summary>
        /// 変換
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static BaudrateType ToBaudrateType(this Byte source)
        {
            return (BaudrateType)source;
        }
        #endregion
    }

}
