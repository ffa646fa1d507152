namespace CyvoNex;

using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// イベントモード設定值の操作拡張メソッド
/// </summary>
public static class ExtensionOfEventMode
{
    /// <summary>
    /// 表示名を取得する
    /// </summary>
    /// <param name="source">機能を示す<see cref="EventMode"/> の値</param>
    /// <returns>機能に対応した表示名</returns>
    /// <remarks>取得するリソースに該当する文字がないときは、<paramref name="source"/> の<see cref="Enum"/> から文字列を取得する</remarks>
    public static string GetDisplayText(this EventMode source)
    {
        // A missing or empty resource entry falls back to the enum member name, so undefined
        // values still yield text.
        var display = Properties.EventMode.ResourceManager.GetString(source.ToString());
        return string.IsNullOrEmpty(display) ? source.ToString() : display;
    }

    /// <summary>
    /// カスタム属性を検索して返す
    /// </summary>
    /// <typeparam name="T"><see cref="Enum"/> に設定できるカスタム属性に対応する型</typeparam>
    /// <param name="source">カスタム属性を操作する値</param>
    /// <returns>検索したカスタム属性</returns>
    public static IEnumerable<T> EnumerateCustomAttributes<T>(this EventMode source)
        where T : Attribute
    {
        // Enum.GetName returns null for a value with no named member, such as a combined value and
        // extension; that case throws here rather than returning an empty list.
        var fieldName = Enum.GetName(typeof(EventMode), source) ?? throw new NullReferenceException();
        return typeof(EventMode).GetField(fieldName)?.GetCustomAttributes(typeof(T), false).Cast<T>() ?? throw new NullReferenceException();
    }

    /// <summary>
    /// <see cref="EventMode"/> を<see cref="short"/> の値に変換する
    /// </summary>
    /// <param name="source"><see cref="short"/> に変換する<see cref="EventMode"/> の値</param>
    /// <returns>変換された値</returns>
    public static short ToInt16(this EventMode source) => (short)source;

    /// <summary>
    /// <see cref="EventMode"/> から下位8ビット目までの値を得る
    /// </summary>
    /// <param name="source">処理対象<see cref="EventMode"/> の値</param>
    /// <returns>値のあるビットだけ残したものを<see cref="EventMode"/> の値に変換した値</returns>
    public static EventMode ToValue(this EventMode source) => (EventMode)((short)source & 0x00FF);

    /// <summary>
    /// <see cref="EventMode"/> から下位9ビット目以降の値を得る
    /// </summary>
    /// <param name="source">処理対象<see cref="EventMode"/> の値</param>
    /// <returns>拡張項目のあるビットだけ残したものを<see cref="EventMode"/> の値に変換した値</returns>
    public static EventMode ToExtension(this EventMode source) => (EventMode)((short)source & 0xFF00);

    /// <summary>
    /// <see cref="EventMode"/> の値と拡張情報を組み合わせた項目のイベント情報を得る
    /// </summary>
    /// <param name="value">値の最大値を設定するイベント項目を示す<see cref="EventMode"/> の値</param>
    /// <param name="extension">値の最大値を設定するイベント項目の拡張情報を示す<see cref="EventMode"/> の値</param>
    /// <returns>設定されたイベント情報</returns>
    public static EventMode ToEvent(this EventMode value, EventMode extension) => value | extension;

    /// <summary>
    /// <see cref="EventMode"/> を2byte値配列に変換する
    /// </summary>
    /// <param name="source"><see cref="EventMode"/> の値</param>
    /// <returns>変換された2byte配列</returns>
    public static byte[] ToBytes(this EventMode source) => BitConverter.GetBytes((short)source);

    /// <summary>
    /// <see cref="short"/> から<see cref="EventMode"/> に変換する
    /// </summary>
    /// <param name="source">変換基の<see cref="short"/> の値</param>
    /// <returns>変換された<see cref="EventMode"/> の値</returns>
    public static EventMode ToEventMode(this short source) => (EventMode)source;

    /// <summary>
    /// 2byte値配列から<see cref="EventMode"/> に変換する
    /// </summary>
    /// <param name="source">変換元のバイト配列</param>
    /// <returns>変換された<see cref="EventMode"/> の値</returns>
    public static EventMode ToEventMode(this byte[] source) => (EventMode)BitConverter.ToInt16(source, 0);

    /// <summary>
    /// 比較に使用する小数点の桁数を返す
    /// </summary>
    /// <param name="source">小数点を判断するイベントモード設定値</param>
    /// <param name="svPos">パラメーター<c>設定値小数点</c>の値</param>
    /// <param name="MaxValue">設定可能な最大設定値</param>
    /// <returns>設定値の小数点桁数</returns>
    public static int DecimalPoint(this EventMode source, int svPos, int MaxValue) => 1;
}
