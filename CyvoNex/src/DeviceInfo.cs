namespace CyvoNex;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RalveTor.Communicator;
using RalveTor.Controls;
using Common;
using Common.Device;
using CyvoNex.Config;
using CyvoNex.Engineer;

using CommunicateType = RalveTor.Communicator.CommunicateType;

#pragma warning disable S927 // param name

/// <summary>
/// <see cref="IDeviceInfo" />の実装に使用するクラス
/// </summary>
public class DeviceInfo : IDeviceInfo
{
    /// <summary>
    /// 設定変更時に発生するイベント
    /// </summary>
    public event EventHandler? ConfigChanged;

    /// <summary>
    ///  機種識別名を取得する
    /// </summary>
    public string SeriesCode => "LH1";

    /// <summary>
    /// 構成定義拡張子を取得する
    /// </summary>
    public string Extension => Properties.Resources.DeviceInfo_Extension;

    /// <summary>
    ///  制御機取扱説明書ファイル名を取得する
    /// </summary>
    public string ManualFileName => Properties.Resources.DeviceInfo_ManualFileName;

    /// <summary>
    ///  ヘルプファイル名を取得する
    /// </summary>
    public string HelpFileName => Properties.Resources.DeviceInfo_HelpFileName;

    /// <summary>
    ///  機種の画像を取得する
    /// </summary>
    public Image DeviceImage => Properties.Resources.lh;

    /// <summary>
    ///  機種のアイコンを取得する
    /// </summary>
    public Icon DeviceIcon => Properties.Resources.LH1;


    /// <summary>
    ///  通信機能の設定を取得する
    /// </summary>
    public ConnectionConfig Config { get; private set; } = new ConnectionConfig();

    /// <summary>
    ///  製品名を取得または設定する
    /// </summary>
    public string ProductName { get; set; } = string.Empty;

    /// <inheritdoc/>
    public DeviceInfo() => this.Config.ConfigChanged += this.CommunicationConfig_Changed;

    /// <inheritdoc/>
    /// <returns>機種がサポートする通信タイプ</returns>
    public IEnumerable<CommunicateType> ValidCommunication()
    {
        // Only the engineering cable and serial links are offered: the config creates no other
        // link, so any other type is never yielded and never becomes a choice for this series.
        yield return CommunicateType.Engineering;
        yield return CommunicateType.Serial;
    }

    /// <inheritdoc />
    public Form GetConfigForm(string productName)
    {
        // The form is bound to the live Config instance, so edits made in it reach this object and
        // raise ConfigChanged through the subscription made in the constructor.
        return new ConnectionConfigForm(this.Config) { Product = productName };
    }

    /// <inheritdoc />
    public void ValidatePort()
    {
        // Only a port flagged as the engineering cable is used; if none is listed, or none is
        // flagged, control falls through to the exception.
        var ports = SerialPortUtility.GetPorts();
        if (ports.Any() && ports.FirstOrDefault(r => r.IsEngineerPort) is { } target)
        {
            // A changed port number is tried first and kept only if the engineering link opens;
            // otherwise Revert restores the previous setting before the exception is thrown.
            if (this.Config.Engineering.PortNo != target.PortNo)
            {
                this.Config.Engineering.PortNo = target.PortNo;
                if (this.CanConnect(CommunicateType.Engineering))
                {
                    this.Config.Commit();
                    return;
                }

                this.Config.Revert();
            }
            else if (this.CanConnect(CommunicateType.Engineering))
            {
                return;
            }
        }

        throw new InvalidOperationException(Properties.Resources.Exception_EngineerCableNotFound);
    }

    /// <inheritdoc/>
    /// <param name="type">機種が持つ通信タイプを指定</param>
    /// <returns>通信タイプに適したインスタンスを返す</returns>
    public ICommunication Create(CommunicateType type) => this.Config.Create(type);

    /// <inheritdoc/>
    /// <returns>機種情報インスタンスを返す</returns>
    public IDevice CreateDevice() => this.CreateDevice(1, "LH1", "LH1");

    /// <inheritdoc/>
    /// <param name="slave">スレーブIDを設定</param>
    /// <returns>機種情報にスレーブID<paramref name="slave"/> を設定しインスタンスを返す</returns>
    public IDevice CreateDevice(int slave) => this.CreateDevice(slave, $"LH{slave}", $"LH{slave}");

    /// <inheritdoc/>
    /// <param name="slave">スレーブIDを得る値を<see cref="IDevice.Slave"/> を設定</param>
    /// <param name="name">ID名を<see cref="IDevice.Name"/> に設定</param>
    /// <param name="model">機種名を<see cref="IDevice.Model"/> に設定</param>
    /// <returns>機種情報にパラメータ<paramref name="slave"/>、<paramref name="name"/>、<paramref name="model"/> を設定しインスタンスを返す</returns>
    public IDevice CreateDevice(int slave, string name, string model) =>
        new Device(name, slave, model, this.SeriesCode);

    /// <inheritdoc/>
    public IDevice? SearchModule(ICommunication comm, int slave, CancellationToken token)
    {
        // Null is returned both for a missing link and for a timed-out read, so callers treat no
        // answer as no unit at that slave.
        var dev = default(IDevice?);
        if (comm is null)
        {
            return dev;
        }

        try
        {
            var manager = new ParameterManager(token);
            // Reads 27 holding registers starting at 49551; only the seven registers 49551 to
            // 49557 are used below to build the model name.
            _ = manager.ReadDevice(comm, 49551, DeviceFunction.AnalogConfigRead, slave, 27);
            // Each register's bytes are reversed before ASCII decoding and registers are ordered
            // by address, so the characters come out in register order; padding NULs and spaces
            // are then trimmed.
            var model = new string(manager.Parameters
                .Where(r => r.ReferenceCode.IsRanged(49551, 49557))
                .OrderBy(r => r.ReferenceCode)
                .SelectMany(r => System.Text.Encoding.ASCII.GetChars([.. r.Data.Reverse()]))
                .ToArray()).Trim('\0').Trim();

            dev
                = this.CreateDevice(slave, $"LH{slave}", model: model);
        }
        catch (CommErrorException error) when (error.ErrorType is CommErrorType.Timeout)
        {
        }

        return dev;
    }

    /// <inheritdoc/>
    public Common.IEngineerForm CreateEngineerForm(ICommunication comm, string productName) =>
        new EngineerForm(comm, productName);

    /// <inheritdoc/>
    public void Load(DirectoryInfo directory)
    {
        // The handler is moved from the old Config to the loaded one, so the old instance no
        // longer raises ConfigChanged here and the new one does.
        this.Config.ConfigChanged -= this.CommunicationConfig_Changed;
        this.Config = ConnectionConfig.Load(directory);
        this.Config.ConfigChanged += this.CommunicationConfig_Changed;
    }

    /// <inheritdoc/>
    public void Save(DirectoryInfo directory) => this.Config.Save(directory);

#pragma warning restore S927
    private bool CanConnect(CommunicateType type)
    {
        // The link of the given type is opened for the test.
        using var comm = this.Create(type);
        try
        {
            comm.Open();
            return true;
        }
        catch (Exception)
        {
            return false;
        }
        finally
        {
            // Close runs on both outcomes, before the using block disposes the link.
            comm.Close();
        }
    }

    /// <summary>
    /// Re-raises the config event with this DeviceInfo as sender, so listeners see the device info
    /// rather than the config.
    /// </summary>
    private void CommunicationConfig_Changed(object? sender, EventArgs ev) => this.ConfigChanged?.Invoke(this, ev);
}
