namespace CyvoNex;

using System;
using System.Collections.Generic;
using System.Linq;
using Common.Device;

/// <summary>
/// パラメーター切替種別の操作拡張メソッド
/// </summary>
public static class ExtensionOfParameterSwitchType
{
    /// <summary>
    /// 表示名を取得する
    /// </summary>
    /// <param name="source">機能を示す<see cref="ParameterSwitchType"/> の値</param>
    /// <returns>機能に対応した表示名</returns>
    /// <remarks>取得するリソースに該当する文字がないときは、<paramref name="source"/> の<see cref="Enum"/> から文字列を取得する</remarks>
    public static string GetDisplayText(this ParameterSwitchType source)
    {
        // A missing or empty resource entry falls back to the enum member name.
        var display = Properties.ParameterSwitchType.ResourceManager.GetString(source.ToString());
        return string.IsNullOrEmpty(display) ? source.ToString() : display;
    }

    /// <summary>
    /// カスタム属性を検索して返す
    /// </summary>
    /// <typeparam name="T"><see cref="Enum"/> に設定できるカスタム属性に対応する型</typeparam>
    /// <param name="source">カスタム属性を操作する値</param>
    /// <returns>検索したカスタム属性</returns>
    public static IEnumerable<T> EnumerateCustomAttributes<T>(this ParameterSwitchType source)
        where T : Attribute
    {
        // A value with no named member throws here instead of returning an empty sequence.
        var fieldName = Enum.GetName(typeof(ParameterSwitchType), source) ?? throw new NullReferenceException();
        return typeof(ParameterSwitchType).GetField(fieldName)?.GetCustomAttributes(typeof(T), false).Cast<T>() ?? throw new NullReferenceException();
    }

    /// <summary>
    /// <see cref="ParameterSwitchType"/> を<see cref="ushort"/> の値に変換する
    /// </summary>
    /// <param name="source"><see cref="ushort"/> に変換する<see cref="ParameterSwitchType"/> の値</param>
    /// <returns>変換された値</returns>
    public static ushort ToUInt16(this ParameterSwitchType source) => (ushort)source;

    /// <summary>
    /// <see cref="ParameterSwitchType"/> を2byte値配列に変換する
    /// </summary>
    /// <param name="source"><see cref="ParameterSwitchType"/> の値</param>
    /// <returns>変換された2byte配列</returns>
    public static byte[] ToBytes(this ParameterSwitchType source) => BitConverter.GetBytes((ushort)source);

    /// <summary>
    /// <see cref="ushort"/> から<see cref="ParameterSwitchType"/> に変換する
    /// </summary>
    /// <param name="source">変換基の<see cref="ushort"/> の値</param>
    /// <returns>変換された<see cref="ParameterSwitchType"/> の値</returns>
    public static ParameterSwitchType ToType(this ushort source) => (ParameterSwitchType)source;

    /// <summary>
    /// 2byte値配列から<see cref="ParameterSwitchType"/> に変換する
    /// </summary>
    /// <param name="source">変換元のバイト配列</param>
    /// <returns>変換された<see cref="ParameterSwitchType"/> の値</returns>
    public static ParameterSwitchType ToType(this byte[] source) => (ParameterSwitchType)BitConverter.ToUInt16(source, 0);
}
