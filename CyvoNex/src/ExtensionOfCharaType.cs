/*
 * Decodes each CharaType member into the serial framing it names: data bits, System.IO.Ports
 * parity and stop bits. The three switches each cover the same ten members, so any other value
 * makes all three throw InvalidEnumArgumentException. The file also supplies a resource-based
 * display label, attribute lookup on the matching enum field, and unchecked casts to and from
 * Int32 and Byte.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using CyvoNex.Properties;

namespace CyvoNex
{
    public static class ExtensionOfCharaType
    {
        public static String GetDisplayText(this CharaType source)
        {
            // A missing or empty resource entry falls back to the member name, so the label is
            // never empty.
            String displayText = Properties.CharaType.ResourceManager.GetString(source.ToString());
            if (String.IsNullOrEmpty(displayText))
                return source.ToString();
            return displayText;
        }

        public static IEnumerable<T> EnumerateCustomAttributes<T>(this CharaType source)
            where T : Attribute
        {
            return typeof(CharaType).GetField(Enum.GetName(typeof(CharaType), source)).GetCustomAttributes(typeof(T), false).Cast<T>();
        }

        public static int GetDataBits(this CharaType source)
        {
            // Reads the leading digit of the member name: the _8xx members give 8 and the _7xx
            // members give 7. None of the handled 7-bit members has parity None.
            switch (source)
            {
                case CharaType._8N1:
                case CharaType._8N2:
                case CharaType._8E1:
                case CharaType._8E2:
                case CharaType._8O1:
                case CharaType._8O2:
                    return 8;
                case CharaType._7E1:
                case CharaType._7E2:
                case CharaType._7O1:
                case CharaType._7O2:
                    return 7;
                default:
                    throw new InvalidEnumArgumentException("source", (Int16)source, source.GetType());
            }
        }

        public static System.IO.Ports.Parity GetParity(this CharaType source)
        {
            // The middle letter picks the parity: N gives None, E gives Even and O gives Odd. For
            // example, _7E2 returns Parity.Even and _8N1 returns Parity.None.
            switch (source)
            {
                case CharaType._8N1:
                case CharaType._8N2:
                    return System.IO.Ports.Parity.None;
                case CharaType._7E1:
                case CharaType._7E2:
                case CharaType._8E1:
                case CharaType._8E2:
                    return System.IO.Ports.Parity.Even;
                case CharaType._7O1:
                case CharaType._7O2:
                case CharaType._8O1:
                case CharaType._8O2:
                    return System.IO.Ports.Parity.Odd;
                default:
                    throw new InvalidEnumArgumentException("source", (Int16)source, source.GetType());
            }
        }

        public static System.IO.Ports.StopBits GetStopBits(this CharaType source)
        {
            // The trailing digit picks the stop bits, so _8E2 gives StopBits.Two.
            // StopBits.OnePointFive and StopBits.None are never returned.
            switch (source)
            {
                case CharaType._7E1:
                case CharaType._7O1:
                case CharaType._8N1:
                case CharaType._8E1:
                case CharaType._8O1:
                    return System.IO.Ports.StopBits.One;
                case CharaType._7E2:
                case CharaType._7O2:
                case CharaType._8N2:
                case CharaType._8E2:
                case CharaType._8O2:
                    return System.IO.Ports.StopBits.Two;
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
        public static Int32 ToInt32(this CharaType source)
        {
            return (Int16)source;
        }
        /// <summary>
        /// 変換
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static Byte ToByte(this CharaType source)
        {
            return (Byte)(Int16)source;
        }
        /// <summary>
        /// 変換
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static CharaType ToCharaType(this Int32 source)
        {
            // Narrows the Int32 to Int16 before the enum cast, so in the default unchecked context
            // 70000 becomes 4464. The result is not checked against the defined members.
            return (CharaType)(Int16)source;
        }
        /// <summary>
        /// 変換
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static CharaType ToCharaType(this Byte source)
        {
            return (CharaType)source;
        }
        #endregion
    }
}
