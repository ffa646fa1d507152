/*
 * Gives CommMode values a display label from the Properties.CommMode resources, falling back to
 * the member name when no entry exists. It also exposes attributes declared on the matching enum
 * field and converts between CommMode and Int32 or Byte by plain casts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CyvoNex.Properties;

namespace CyvoNex
{
    public static class ExtensionOfCommMode
    {
        public static String GetDisplayText(this CommMode source)
        {
            String displayText = Properties.CommMode.ResourceManager.GetString(source.ToString());
            if (String.IsNullOrEmpty(displayText))
                return source.ToString();
            return displayText;
        }

        public static IEnumerable<T> EnumerateCustomAttributes<T>(this CommMode source)
            where T : Attribute
        {
            return typeof(CommMode).GetField(Enum.GetName(typeof(CommMode), source)).GetCustomAttributes(typeof(T), false).Cast<T>();
        }

        #region enum conversion
        /// <summary>
        /// 変換
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static Int32 ToInt32(this CommMode source)
        {
            return (Int16)source;
        }
        /// <summary>
        /// 変換
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static Byte ToByte(this CommMode source)
        {
            // Keeps only the low byte of the Int16 value, so a member above 255 does not survive a
            // round trip through ToCommMode(Byte).
            return (Byte)(Int16)source;
        }
        /// <summary>
        /// 変換
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static CommMode ToCommMode(this Int32 source)
        {
            // Narrows to Int16 first, so only the low 16 bits of the Int32 survive. The result is
            // not checked against the defined members.
            return (CommMode)(Int16)source;
        }
        /// <summary>
        /// 変換
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static CommMode ToCommMode(this Byte source)
        {
            return (CommMode)source;
        }
        #endregion
    }

}
