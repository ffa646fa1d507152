/*
 * Converts enum values to and from display text. It reads a resource set whose name is the enum's
 * namespace, then its type name, then ".Resources", taken from the enum's assembly, with each
 * member name as the key; for an enum Foo.Bar.Mode that is "Foo.Bar.Mode.Resources". ConvertTo
 * returns the resource text for a member. ConvertFrom scans the members and returns the first
 * whose resource text matches the input, ignoring case under the current culture. Whatever is not
 * resolved this way falls through to EnumConverter, so plain member names still convert in both
 * directions.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace RalveTor.Communicator.Properties
{
    public class LocalizeEnumConverter : EnumConverter
    {
        /// <summary>
        /// 初期化
        /// </summary>
        public LocalizeEnumConverter(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// 変換(string to enum)
        /// </summary>
        /// <param name="culture">カルチャー</param>
        /// <param name="value">対象</param>
        /// <param name="context">コンテキスト</param>
        /// <returns>変換した値</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // string値を受け取る
            string text = value as string;
            // Non-string input, including null (the as cast yields null), goes straight to
            // EnumConverter's own conversion.
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            // Resourceマネージャを取得する
            ResourceManager rm = new ResourceManager(EnumType.Namespace + "." + EnumType.Name + ".Resources", EnumType.Assembly);

            // リソースマネージャーから見つからなかった
            if (rm == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            // リソースにしたがって値をチェックする
            foreach (var v in Enum.GetValues(EnumType))
            {
                // 表示名を取得する
                var key = Enum.GetName(EnumType, v);

                // there is an item with the display label inside the resource
                // return the enum value
                if (string.Equals(rm.GetString(key), text, StringComparison.CurrentCultureIgnoreCase))
                {
                    // Members are tried in Enum.GetValues order, so if two members share the same
                    // resource text, the earlier one wins.
                    return v;
                }
            }

            // 渡されたリソースが考慮されないか、渡された値と一致しないように実行を継続させる
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// 変換(enum to string)
        /// </summary>
        /// <param name="culture">カルチャー</param>
        /// <param name="value">対象</param>
        /// <param name="context">コンテキスト</param>
        /// <param name="destinationType">変換後の型</param>
        /// <returns>変換した値</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // string型を受け取る
            if (destinationType != typeof(string))
            {
                // Only string output is localised; every other destination type is handled by
                // EnumConverter unchanged.
                return base.ConvertTo(context, culture, value, destinationType);
            }

            // GetName returns null when the value matches no single named member, such as an
            // undefined number or a combined flags value; such values skip the resource lookup and
            // are formatted by the base converter.
            var key = Enum.GetName(EnumType, value);

            if (key != null)
            {
                // Resourceマネージャを取得する
                ResourceManager rm = new ResourceManager(EnumType.Namespace + "." + EnumType.Name + ".Resources", EnumType.Assembly);

                // リソースマネージャーから見つからなかった
                if (rm == null)
                {
                    return base.ConvertTo(context, culture, value, destinationType);
                }

                // キーを使用してリソース内の文字列値を返す
                var text = rm.GetString(key);

                // ボタン表示の文字列を返す
                if (!text.IsNullOrEmpty())
                {
                    // Only text that passes the IsNullOrEmpty test is returned; otherwise
                    // execution reaches the base converter below, which yields the member name.
                    return text;
                }
            }

            // 渡されたリソースが考慮されないか、渡された値と一致しないように実行を継続させる
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
