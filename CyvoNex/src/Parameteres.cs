/*
 * Builds the device's fixed parameter table from comma-separated rows that are written in the
 * code. Each group method turns its rows into ParameterRecord objects through Parse.
 * CreateParameteres joins the groups in this order: analog set, analog input, digital set, digital
 * input. No state is shared between calls, so each call parses every row again and returns new
 * records.
 */
using Common;
using Common.Device;
using CyvoNex.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace CyvoNex
{
    public static class Parameteres
    {
        /// <summary>
        /// Fields by index: 0 reference, 1 read code, 2 write code, 3 default, 4 minimum reference,
        /// 5 minimum, 6 maximum reference, 7 maximum, 8 decimal reference, 9 decimal places, 10
        /// status reference. An empty field leaves its nullable property null; empty decimal places
        /// means 0.
        /// </summary>
        private static ParameterRecord Parse(string line)
        {
            // Splitting is plain, with no quoting, so a trailing comma still counts as an empty
            // eleventh field (status reference).
            var arg = line.Split(',');

            try
            {
                // A row with any other field count gives null, and the group lists keep that null
                // as an element.
                if(arg.Length != 11)
                {
                    return null;
                }

                var pr = new ParameterRecord();
                pr.ReferenceCode = int.Parse(arg[0]);   //变量地址
                pr.ReadCode = arg[1].IsNullOrEmpty() ? null : new byte?(byte.Parse(arg[1]));    //读取功能
                pr.WriteCode = arg[2].IsNullOrEmpty() ? null : new byte?(byte.Parse(arg[2]));   //设置功能
                pr.DecimalReference = arg[8].IsNullOrEmpty() ? null : new int?(int.Parse(arg[8]));  //小数位地址
                pr.DecimalPlace = arg[9].IsNullOrEmpty() ? 0 : int.Parse(arg[9]);   //小数位数
                // Range checking needs both the minimum and the maximum value. If either is empty,
                // neither bound is parsed, even when the other value or a bound reference is
                // present. For example, "48052,3,6,0,,,,,,0," keeps its default of 0 but has no
                // range.
                pr.AllowValidate = !arg[5].IsNullOrEmpty() && !arg[7].IsNullOrEmpty(); //是否验证范围
                if (pr.AllowValidate)
                {
                    pr.MinimumReference = arg[4].IsNullOrEmpty() ? null : new int?(int.Parse(arg[4]));  //最小地址
                    // The rows write decimals with a dot, so they are parsed with the invariant
                    // culture, whatever the machine's regional settings.
                    pr.Minimum = double.Parse(arg[5], CultureInfo.InvariantCulture);  //最小值
                    pr.MaximumReference = arg[6].IsNullOrEmpty() ? null : new int?(int.Parse(arg[6]));  //最大地址
                    pr.Maximum = double.Parse(arg[7], CultureInfo.InvariantCulture);  //最大值
                }
                // Looks up the display name under a key such as "PARAM_40001". ResourceManager
                // returns null when the key is missing.
                pr.DataName = ParameterResources.ResourceManager.GetString(string.Format("PARAM_{0}", pr.ReferenceCode));  //设置名称
                pr.StatusReference = arg[10].IsNullOrEmpty() ? null : new int?(int.Parse(arg[10]));    //状态字地址
                double? defaultValue = arg[3].IsNullOrEmpty() ? null : new double?(double.Parse(arg[3], CultureInfo.InvariantCulture));  //默认值
                // A null default compares as false, so only a negative default or bound marks the
                // record as signed. For example, 40211 has a minimum of -100, so AllowMinus is
                // true.
                pr.AllowMinus = defaultValue < 0 || pr.Maximum < 0 || pr.Minimum < 0; //是否有负数
                if (defaultValue != null)
                {
                    // Scales the default by 10^DecimalPlace and stores it as two bytes in the
                    // machine's byte order. For row 40005 (default 800, one decimal), 800 × 10 =
                    // 8000 is stored as UInt16. For row 40211 (default -100, one decimal), -1000
                    // is stored as Int16.
                    pr.DefaultData = defaultValue < 0 ? BitConverter.GetBytes((Int16)(defaultValue.Value * Math.Pow(10, pr.DecimalPlace))) : BitConverter.GetBytes((UInt16)(defaultValue.Value * Math.Pow(10, pr.DecimalPlace))); //设置默认值转换成byte值
                    pr.Data = pr.DefaultData;
                }

                return pr;
            }
            catch(Exception)
            {
                // Format and overflow errors from any number field pass to the caller unchanged.
                // One bad row stops the whole list.
                throw;
            }
        }

        /// <summary>
        /// 创建参数项集合
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<ParameterRecord> CreateParameteres()
        {
            // The order of the AddRange calls sets the order of the result, and any null entries
            // from Parse are kept.
            List<ParameterRecord> parameteres = new List<ParameterRecord>();
            parameteres.AddRange(AnalogSetParameteres());
            parameteres.AddRange(AnalogInputParameteres());
            parameteres.AddRange(DigitalSetParameteres());
            parameteres.AddRange(DigitalInputParameteres());

            return parameteres;
        }

        /// <summary>
        /// 模拟量设置量
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<ParameterRecord> AnalogSetParameteres()
        {
            // In row "40005,3,6,800,,0.1,,800,,1,40001", the range is 0.1 to 800 with one decimal
            // place, and the status reference is 40001. Rows such as
            // "40201,...,0,40004,0,40005,800,40008,1," also give reference codes for the minimum,
            // the maximum and the decimal place. Rows 49551 to 49563 give only read and write
            // codes, so they have no default, no range and no Data.
            return new List<ParameterRecord>()
            {
                Parse("40001,3,6,1,,1,,3,,0,"),
                Parse("40004,3,6,0,,0,,799.9,,1,40001"),
                Parse("40005,3,6,800,,0.1,,800,,1,40001"),
                Parse("40008,3,,1,,1,,1,,0,"),
                Parse("40011,3,,1,,1,,1,,0,"),
                Parse("40012,3,6,0.1,,0,,99.9,,1,"),
                Parse("40020,3,6,0,,0,,1,,0,"),
                Parse("40022,3,6,5,,0.5,,180,,1,"),
                Parse("40031,3,6,1,,0,,14,,0,"),
                Parse("40032,3,6,2,,0,,99.99,,2,40031"),
                Parse("40033,3,6,0,,0,,1,,0,"),
                Parse("40060,3,6,0,,0,,47,,0,"),
                Parse("40061,3,6,0,,0,,1,,0,"),
                Parse("40062,3,6,0,,0,,2,,0,"),
                Parse("40063,3,6,1,,1,,99,,0,"),
                Parse("40064,3,6,0,,0,,2,,0,"),
                Parse("40065,3,6,4,,0,,9,,0,40061"),
                Parse("40092,3,6,0,,0,,1,,0,"),
                Parse("40093,3,6,0,,0,,1,,0,"),

                Parse("40113,3,6,0,,0,,100,,1,"),
                Parse("40116,3,6,0,,-199.9,,0,40008,1,"),
                Parse("40117,3,6,0,,0,,199.9,40008,1,"),
                Parse("40118,3,6,1,,1,,2,,0,"),
                Parse("40119,3,6,0,,0,,1,,0,"),
                Parse("40124,3,6,0,,0,,9.9,,1,"),
                Parse("40126,3,6,3600,,0,,9999,,0,"),
                Parse("40201,3,6,0,40004,0,40005,800,40008,1,"),
                Parse("40206,3,6,5,,0,,999.9,,1,"),
                Parse("40207,3,6,60,,0,,9999,,0,"),
                Parse("40208,3,6,30,,0,,9999,,0,"),
                Parse("40209,3,6,0,,0,,99.9,,1,"),
                Parse("40210,3,6,100,,0.1,,100,,1,"),
                Parse("40211,3,6,-100,,-100,,-0.1,,1,"),
                Parse("40212,3,6,100,,0.1,,100,,1,"),
                Parse("40213,3,6,0,,-19.99,,99.99,,2,"),
                Parse("40216,3,6,50,,-100,,100,,1,"),
                Parse("40231,3,6,800,,-199.9,,999.9,,1,40031"),
                Parse("40240,3,6,0,,0,,1,,0,"),
                Parse("40246,3,6,0,,-19.99,,99.99,,2,"),

                Parse("40707,3,6,0,,0,,100,,1,"),

                Parse("48001,3,6,0,,0,,3,,0,"),
                Parse("48051,3,6,0,,0,,16,,0,"),
                Parse("48052,3,6,0,,,,,,0,"),
                Parse("48053,3,,0,,0,,65535,,0,"),
                Parse("48054,3,,0,,0,,65535,,0,"),
                Parse("48055,3,,0,,0,,65535,,0,"),
                Parse("48056,3,,0,,0,,65535,,0,"),
                Parse("48057,3,,0,,0,,65535,,0,"),
                Parse("48058,3,,0,,0,,65535,,0,"),
                Parse("48059,3,,0,,0,,65535,,0,"),
                Parse("48060,3,,0,,0,,65535,,0,"),
                Parse("48061,3,6,0,,0,,4,,0,"),
                Parse("48062,3,6,0,,0,,4,,0,"),
                Parse("48063,3,6,0,,0,,65535,,0,"),
                Parse("48064,3,6,0,,0,,65535,,0,"),
                Parse("48065,3,6,0,,0,,65535,,0,"),
                Parse("48066,3,6,0,,0,,65535,,0,"),
                Parse("48070,,6,0,,0,,1,,0,"),
                Parse("48071,,6,34335,,34335,,34335,,0,"),
                Parse("48081,,6,0,,0,,1,,0,"),
                
                Parse("49501,3,6,0,,0,,2,,0,"),
                Parse("49502,3,6,0,,0,,1,,0,"),
                Parse("49503,3,6,0,,0,,1,,0,"),
                Parse("49504,3,6,0,40209,0,40210,100,,1,"),
                Parse("49510,3,6,0,,0,,1,,0,"),
                Parse("49512,3,6,0,40004,0,40005,800,,1,40062"),
                Parse("49551,3,6,,,,,,,0,"),
                Parse("49552,3,6,,,,,,,0,"),
                Parse("49553,3,6,,,,,,,0,"),
                Parse("49554,3,6,,,,,,,0,"),
                Parse("49555,3,6,,,,,,,0,"),
                Parse("49556,3,6,,,,,,,0,"),
                Parse("49557,3,6,,,,,,,0,"),
                Parse("49558,3,6,,,,,,,0,"),
                Parse("49559,3,6,,,,,,,0,"),
                Parse("49560,3,6,,,,,,,0,"),
                Parse("49561,3,6,,,,,,,0,"),
                Parse("49562,3,6,,,,,,,0,"),
                Parse("49563,3,6,,,,,,,0,"),
                Parse("49564,3,6,0,,0,,1,,0,"),
                Parse("49588,3,6,0,,0,,1,,0,"),
                Parse("49589,3,6,0,,0,,1,,0,"),
                Parse("49591,3,6,0,,0,,1,,0,"),
                Parse("49592,3,,0,,0,,1,,0,"),
                Parse("49594,3,6,0,,0,,36500,,0,"),
                Parse("49595,3,6,0,,0,,36500,,0,"),
                Parse("49596,3,6,0,,0,,36500,,0,"),
                Parse("49597,3,6,0,,0,,36500,,0,")
            };
        }

        /// <summary>
        /// 模拟量输入量
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<ParameterRecord> AnalogInputParameteres()
        {
            // These rows have no write code, so WriteCode stays null. Rows 30004 to 30006 have no
            // default, so DefaultData and Data are not set for them. Row 30101 has an empty
            // minimum and maximum, so it is not range-checked.
            return new List<ParameterRecord>()
            {
                Parse("30004,4,,,,0,,65535,,0,"),
                Parse("30005,4,,,,0,,65535,,0,"),
                Parse("30006,4,,,,0,,65535,,0,"),

                Parse("30046,4,,0,,-300,,300,,1,"),
                Parse("30101,4,,0,,,,,40008,1,"),
                Parse("30102,4,,0,,0,,2,,0,"),
                Parse("30103,4,,0,,0,,800,40008,1,"),
                Parse("30104,4,,0,,0,,2,,0,"),
                Parse("30105,4,,0,,0,,100,,1,"),
                Parse("30106,4,,0,,0,,4,,0,"),
                Parse("30109,4,,0,,0,,800,40008,1,"),
                Parse("30110,4,,0,,0,,65535,40008,1,40031"),

                Parse("30114,4,,5,,0,,999.9,,1,"),
                Parse("30115,4,,60,,0,,9999,,0,"),
                Parse("30116,4,,30,,0,,9999,,0,"),
                Parse("30117,4,,0,,0,,99.9,,1,"),
                Parse("30118,4,,1,,0.1,,100,,1,"),

                Parse("30141,4,,0,,0,,1,,0,"),

                Parse("30142,4,,0,,0,,2,,0,"),
                Parse("30143,4,,0,,0,,1,,0,")
            };
        }

        /// <summary>
        /// 开关量设置量
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<ParameterRecord> DigitalSetParameteres()
        {
            // A single row with read code 1, write code 5, default 0 and a range of 0 to 1.
            return new List<ParameterRecord>()
            {
                Parse("101,1,5,0,,0,,1,,0,")
            };
        }

        /// <summary>
        /// 开关量输入量
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<ParameterRecord> DigitalInputParameteres()
        {
            // Three rows with read code 2 and no write code. Each one defaults to 0 and is checked
            // against a range of 0 to 1.
            return new List<ParameterRecord>()
            {
                Parse("10002,2,,0,,0,,1,,0,"),
                Parse("10117,2,,0,,0,,1,,0,"),
                Parse("10118,2,,0,,0,,1,,0,")
            };
        }
    }
}
