namespace CyvoNex;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

/// <summary>
/// 入力レンジの属性
/// </summary>
public struct InputRange
{
    /// <summary>
    /// Kの属性を作成する
    /// </summary>
    /// <value>属性情報</value>
    public static InputRange K => new(InputType.K, 8000, 0, 1, 1, 1);

    /// <summary>
    /// Jの属性を作成する
    /// </summary>
    /// <value>属性情報</value>
    public static InputRange J => new(InputType.J, 8000, 0, 1, 1, 1);

    /// <summary>
    /// Ptの属性を作成する
    /// </summary>
    /// <value>属性情報</value>
    public static InputRange Pt => new(InputType.Pt, 8000, 0, 1, 1, 1);

    /// <summary>
    /// KF属性を作成する
    /// </summary>
    /// <value>属性情報</value>
    public static InputRange KF => new(InputType.K, 9999, 0, 1, 1, 1, true);

    /// <summary>
    /// JF属性を作成する
    /// </summary>
    /// <value>属性情報</value>
    public static InputRange JF => new(InputType.J, 9999, 0, 1, 1, 1, true);

    /// <summary>
    /// PtF属性を作成する
    /// </summary>
    /// <value>属性情報</value>
    public static InputRange PtF => new(InputType.Pt, 9999, 0, 1, 1, 1, true);
    /// <summary>
    /// 種別を取得する
    /// </summary>
    public InputType Type { get; private set; }

    /// <summary>
    /// 表示名を取得する
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// 最大値を取得する
    /// </summary>
    public double Maximum { get; private set; }

    /// <summary>
    /// 最小値を取得する
    /// </summary>
    public double Minimum { get; private set; }

    /// <summary>
    /// 最大値の小数点桁数を取得する
    /// </summary>
    public int MaxDecimalPoint { get; private set; }

    /// <summary>
    /// 最小値の小数点桁数を取得する
    /// </summary>
    public int MinDecimalPoint { get; private set; }

    /// <summary>
    /// 通常小数点桁数を取得する
    /// </summary>
    public int DecimalPoint { get; private set; }

    /// <summary>
    /// 入力レンジが表示単位が℉であるかどうかを取得する
    /// </summary>
    public bool IsFahrenheit { get; private set; }

    /// <summary>
    /// Fahrenheit is always false through this constructor; only the overload with isF can set it.
    /// </summary>
    private InputRange(InputType type, double maximum, double minimum, int maxDecpos, int minDecpos, int decPos)
    {
        this.Type = type;
        this.Maximum = maximum;
        this.Minimum = minimum;
        this.MaxDecimalPoint = maxDecpos;
        this.MinDecimalPoint = minDecpos;
        this.DecimalPoint = decPos;
        // The display name comes from the input type's resource text, so the K and KF ranges share
        // the same name.
        this.Name = type.GetDisplayText();
        this.IsFahrenheit = false;
    }

    private InputRange(InputType type, double maximum, double minimum, int maxDecpos, int minDecpos, int decPos, bool isF)
    {
        this.Type = type;
        this.Maximum = maximum;
        this.Minimum = minimum;
        this.MaxDecimalPoint = maxDecpos;
        this.MinDecimalPoint = minDecpos;
        this.DecimalPoint = decPos;
        this.Name = type.GetDisplayText();
        this.IsFahrenheit = isF;
    }

    /// <summary>
    /// 値が入力レンジに収まっているかを得る
    /// </summary>
    /// <param name="value">入力レンジの値が収まっているか確認する値</param>
    /// <returns>値が入力レンジの範囲内である場合<c>true</c>、それ以外の場合<c>false</c></returns>
    public bool IsRanged(double value) => value.IsRanged(this.Minimum, this.Maximum);

    /// <summary>
    /// 小数値の桁数が入力レンジに設定されているかを得る
    /// </summary>
    /// <param name="decPos">入力レンジの小数点が設定されているか確認する値</param>
    /// <returns><c>true</c>の場合、小数点桁数はレンジに収まっている。<c>false</c>の場合、小数点桁数はレンジに収まっていない</returns>
    public bool IsDecimalRanged(int decPos) => decPos.IsRanged(this.MinDecimalPoint, this.MaxDecimalPoint);
}

/// <summary>
/// 入力レンジ種別の操作拡張メソッド
/// </summary>
public static class ExtensionOfInputType
{
    /// <summary>
    /// 表示名を取得する
    /// </summary>
    /// <param name="source">機能を示す<see cref="InputType"/> の値</param>
    /// <returns>機能に対応した表示名</returns>
    /// <remarks>取得するリソースに該当する文字がないときは、<paramref name="source"/> の<see cref="Enum"/> から文字列を取得する</remarks>
    public static string GetDisplayText(this InputType source)
    {
        var display = Properties.InputType.ResourceManager.GetString(source.ToString());
        return string.IsNullOrEmpty(display) ? source.ToString() : display;
    }

    /// <summary>
    /// カスタム属性を検索して返す
    /// </summary>
    /// <typeparam name="T"><see cref="Enum"/> に設定できるカスタム属性に対応する型</typeparam>
    /// <param name="source">カスタム属性を操作する値</param>
    /// <returns>検索したカスタム属性</returns>
    public static IEnumerable<T> EnumerateCustomAttributes<T>(this InputType source)
        where T : Attribute
    {
        var fieldName = Enum.GetName(typeof(InputType), source) ?? throw new NullReferenceException();
        // A value with no named member throws before the field lookup, so unknown codes never
        // yield an empty sequence.
        return typeof(InputType).GetField(fieldName)?.GetCustomAttributes(typeof(T), false).Cast<T>() ?? throw new NullReferenceException();
    }

    /// <summary>
    /// 入力レンジ種別が電圧入力((μ)V/mA)属性かどうかを取得する
    /// </summary>
    /// <param name="source"><see cref="InputType"/> の値</param>
    /// <returns><c>true</c>の場合、電圧入力の属性を持っている。<c>false</c>の場合、電圧入力の属性を持っていない</returns>
    public static bool IsVoltage(this InputType source) => source.GetKind() is InputKind.Voltage;

    /// <summary>
    /// 入力レンジ種別がリモート入力((μ)V/mA)属性かどうかを取得する
    /// </summary>
    /// <param name="source"><see cref="InputType"/> の値</param>
    /// <returns><c>true</c>の場合、リモート入力の属性を持っている。<c>false</c>の場合、リモート入力の属性を持っていない</returns>
    public static bool IsRemote(this InputType source) => source.GetKind() is InputKind.Remote;

    /// <summary>
    /// 入力レンジ種別が熱電対input属性かどうかを取得する
    /// </summary>
    /// <param name="source"><see cref="InputType"/> の値</param>
    /// <returns><c>true</c>の場合、熱電対inputの属性を持っている。<c>false</c>の場合、熱電対inputの属性を持っていない</returns>
    public static bool IsThermocouple(this InputType source) => source.GetKind() is InputKind.Thermocouple;

    /// <summary>
    /// 入力レンジ種別が測温体inputの属性かどうかを取得する
    /// </summary>
    /// <param name="source"><see cref="InputType"/> の値</param>
    /// <returns><c>true</c>の場合、測温体inputの属性を持っている。<c>false</c>の場合、測温体inputの属性を持っていない</returns>
    public static bool IsResistor(this InputType source) => source.GetKind() is InputKind.Resistor;

    /// <summary>
    /// 入力レンジ種別からCyvoNexで使用するinput属性を得る
    /// </summary>
    /// <param name="source"><see cref="InputType"/> の値</param>
    /// <returns>入力レンジ種別に対応したinput属性</returns>
    public static InputKind GetKind(this InputType source) => source switch
    {
        InputType.K or InputType.J => InputKind.Thermocouple,
        InputType.Pt => InputKind.Resistor,
        _ => throw new InvalidEnumArgumentException(nameof(source), (ushort)source, source.GetType()),
    };

    /// <summary>
    /// 入力レンジ種別から入力レンジを得る
    /// </summary>
    /// <param name="source"><see cref="InputType"/> の値</param>
    /// <param name="isF">表示単位が℉であるかどうか</param>
    /// <returns>入力レンジ種別<paramref name="source"/> に対応した入力レンジ</returns>
    public static InputRange GetRange(this InputType source, bool isF) => source switch
    {
        InputType.J => isF ? InputRange.JF : InputRange.J,
        InputType.K => isF ? InputRange.KF : InputRange.K,
        InputType.Pt => isF ? InputRange.PtF : InputRange.Pt,
        _ => throw new InvalidEnumArgumentException(nameof(source), (ushort)source, source.GetType()),
    };

    /// <summary>
    /// 入力レンジ種別から入力レンジを得る
    /// </summary>
    /// <param name="source"><see cref="InputType"/> の値</param>
    /// <returns>入力レンジ種別<paramref name="source"/> に対応した入力レンジ</returns>
    public static InputRange GetRange(this InputType source) => source.GetRange(false);
}
