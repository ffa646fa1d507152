/*
 * Holds a device's read-only information strings and its communication settings, and converts
 * those settings to and from byte frames for a block of five 16-bit registers at reference 40061.
 * GetReadCommands builds the request for that block, SetReceiveCommand decodes the matching
 * response into the properties, and GetWriteCommands serializes the current properties into a
 * write frame for the same block. Modbus and Character are coupled: every Modbus assignment
 * overwrites Character, and Character refuses 7-data-bit formats while Modbus holds its default
 * value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Common;
using CyvoNex.Properties;
using RalveTor.Communicator;
using RalveTor.Communicator.Protocol;
using static System.Collections.Generic.ExtensionOfIEnumerable;

using BitConverter = System.BitConverter;
using static RalveTor.Communicator.DeviceFunctionExtention;


namespace CyvoNex.Engineer
{
    /// <summary>
    /// エンジニアリング情報を表すクラスを定義します。
    /// </summary>
    public class EngineerParameter : IEngineerParameter
    {
        #region 情報 プロパティ


        /// <summary>
        /// モデル名を取得または設定します。
        /// </summary>
        [LocalizeCategory("Category_Infomation")]
        [LocalizeDisplayName("Property_ModelName")]
        [LocalizeDescription("Description_ModelName")]
        [ReadOnly(true)]
        public string ModelName
        {
            get;
            set;
        }

        /// <summary>
        /// 機番を取得または設定します。
        /// </summary>
        [LocalizeCategory("Category_Infomation")]
        [LocalizeDisplayName("Property_SerialCode")]
        [LocalizeDescription("Description_SerialCode")]
        [ReadOnly(true)]
        public string SerialCode
        {
            get;
            set;
        }

        /// <summary>
        /// ROMバージョンを取得または設定します。
        /// </summary>
        [LocalizeCategory("Category_Infomation")]
        [LocalizeDisplayName("Property_RomVersion")]
        [LocalizeDescription("Description_RomVersion")]
        [ReadOnly(true)]
        public string ROMVersion
        {
            get;
            set;
        }

        #endregion

        #region コミュニケーション プロパティ

        /// <summary>
        /// デバイス番号を取得または設定します。
        /// </summary>
        [LocalizeCategory("Category_Communication")]
        [LocalizeDisplayName("Property_DeviceNo")]
        [LocalizeDescription("Description_DeviceNo")]
        [DefaultValue((short)1)]
        public short DeviceNo
        {
            get;
            set;
        }

        /// <summary>
        /// プロトコルタイプを取得または設定します。
        /// </summary>
        [LocalizeCategory("Category_Communication")]
        [LocalizeDisplayName("Property_ProtocolType")]
        [LocalizeDescription("Description_ProtocolType")]
        [TypeConverter(typeof(LocalizeEnumConverter))]
        [DefaultValue(default(ProtocolType))]
        public ProtocolType Modbus
        {
            get
            {
                return this._modbus;
            }
            set
            {
                this._modbus = value;
                // This goes through the Character setter, so any protocol change discards a
                // previously chosen character format: the default protocol yields _8N1 and every
                // other protocol yields _7E1.
                this.Character = this._modbus == default(ProtocolType) ? CharaType._8N1 : CharaType._7E1;
            }
        }
        private ProtocolType _modbus;

        /// <summary>
        /// 通訊モードを取得または設定します。
        /// </summary>
        [LocalizeCategory("Category_Communication")]
        [LocalizeDisplayName("Property_CommMode")]
        [LocalizeDescription("Description_CommMode")]
        [DefaultValue(CommMode.Upper)]
        public CommMode Function
        {
            get;
            set;
        }

        /// <summary>
        /// ボーレートを取得または設定します。
        /// </summary>
        [LocalizeCategory("Category_Communication")]
        [LocalizeDisplayName("Property_BaudrateType")]
        [LocalizeDescription("Description_BaudrateType")]
        [DefaultValue(BaudrateType._9600bps)]
        public BaudrateType Baudrate
        {
            get;
            set;
        }

        /// <summary>
        /// キャラクタを取得または設定します。
        /// </summary>
        [LocalizeCategory("Category_Communication")]
        [LocalizeDisplayName("Property_CharaType")]
        [LocalizeDescription("Description_CharaType")]
        [DefaultValue(CharaType._8N1)]
        public CharaType Character
        {
            get
            {
                return this._character;
            }
            set
            {
                // Returning early on an unchanged value skips the check below, so reassigning the
                // current format never throws.
                if (this._character == value)
                {
                    return;
                }

                // A format with 7 data bits is only accepted when the protocol is not the default;
                // otherwise the exception is thrown and the stored value stays as it was.
                if (this.Modbus == default(ProtocolType) && value.GetDataBits() == 7)
                {
                    throw new InvalidEnumArgumentException(Resources.Exception_CharacterType);
                }

                this._character = value;
            }
        }
        private CharaType _character = CharaType._8N1;

        #endregion

        /// <summary>
        /// <see cref="EngineerParameter"/> の新しいインスタンスを初期化します。
        /// </summary>
        public EngineerParameter()
        {
            this.DeviceNo = 1;
            // Setting Modbus already sets Character to _8N1, so the Character assignment below
            // hits the early return.
            this.Modbus = default(ProtocolType);
            this.Function = CommMode.Upper;
            this.Baudrate = BaudrateType._9600bps;
            this.Character = CharaType._8N1;
        }

        /// <summary>
        /// 情報が正しいかどうかを検証します。
        /// </summary>
        public void ValidateConfig()
        {
        }

        #region IEngineerParameter メンバー

        /// <summary>
        /// Frame layout: the literal byte 1, the function code, the relative address as two bytes,
        /// then the register count 5 as two bytes. Exactly one tuple is yielded, keyed by 40061.
        /// </summary>
        public IEnumerable<Tuple<int, byte[]>> GetReadCommands()
        {
            List<byte> command;

            command = new List<byte>();
            command.Add(1);
            command.Add((byte)DeviceFunction.AnalogConfigRead);
            // BitConverter emits the host's byte order, so Reverse puts the high byte first on
            // little-endian machines; for example, a count of 5 becomes 0x00 0x05.
            command.AddRange(BitConverter.GetBytes(DeviceFunction.AnalogConfigRead.GetRelativeCode(40061)).Reverse());
            command.AddRange(BitConverter.GetBytes((short)5).Reverse());
            yield return Tuple.Create(40061, command.ToArray());
        }

        /// <summary>
        /// レスポンスコマンドを設定します。
        /// </summary>
        /// <param name="reference">コマンドの既定番号</param>
        /// <param name="command">レスポンスコマンド</param>
        public void SetReceiveCommand(int reference, byte[] command)
        {
            // The first three response bytes are dropped and the rest is read as high-byte-first
            // pairs, so 0x00 0x05 decodes to 5. At least five pairs must follow, or indexing
            // vals[4] throws.
            var vals = command.Skip(3).Chunk(2).Select(r => BitConverter.ToInt16(r.Reverse().ToArray(), 0)).ToArray();
            // Modbus is assigned before Character so that its setter's reset does not overwrite
            // the received format, and so the 7-data-bit check sees the new protocol.
            this.Modbus = (ProtocolType)vals[0];
            this.Function = (CommMode)vals[1];
            this.DeviceNo = vals[2];
            this.Baudrate = (BaudrateType)vals[3];
            // A received 7-data-bit format under the default protocol throws here, after the first
            // four properties have already been updated.
            this.Character = (CharaType)vals[4];
        }

        public IEnumerable<Tuple<int, byte[]>> GetWriteCommands()
        {
            List<byte> command;

            command = new List<byte>();
            command.Add(1);
            command.Add((byte)DeviceFunction.MultiAnalogWrite);
            command.AddRange(BitConverter.GetBytes(DeviceFunction.MultiAnalogWrite.GetRelativeCode(40061)).Reverse());
            command.AddRange(BitConverter.GetBytes((short)5).Reverse());
            // Byte count of the payload: 5 registers × 2 bytes = 10.
            command.Add((byte)(5 * 2));

            // Values are written in the same order and byte order that SetReceiveCommand reads
            // them, so a frame written here decodes back to the same settings.
            command.AddRange(BitConverter.GetBytes((short)this.Modbus).Reverse());
            command.AddRange(BitConverter.GetBytes((short)this.Function).Reverse());
            command.AddRange(BitConverter.GetBytes(this.DeviceNo).Reverse());
            command.AddRange(BitConverter.GetBytes((short)this.Baudrate).Reverse());
            command.AddRange(BitConverter.GetBytes((short)this.Character).Reverse());
            yield return Tuple.Create(40061, command.ToArray());
        }
        #endregion
    }
}
