using System;
using System.Linq;
using System.Text;

namespace RalveTor.Communicator.Protocol
{
    /// <summary>
    /// Modbus TCP プロトコル処理クラス
    /// </summary>
    public class ModbusTCPProtocol : ModbusRTUProtocol
    {
        /// <summary>
        /// This field hides the base class field; the base _waitTime is not used through this
        /// property.
        /// </summary>
        private int _waitTime;

        public override int WaitTime
        {
            get
            {
                return _waitTime;
            }
        }

        /// <summary>
        /// 機器固有のTCPコマンドか
        /// </summary>
        public bool UseJalvalorTCP { get; set; } = true;

        /// <summary>
        /// 初期化
        /// </summary>
        public ModbusTCPProtocol()
        {
            _waitTime = 1000;
        }

        /// <summary>
        /// 同値比較
        /// </summary>
        /// <param name="obj">比較対象</param>
        /// <returns>
        /// 一致 -> true
        /// 不一致 -> false
        /// </returns>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        /// <summary>
        /// ハッシュ生成
        /// </summary>
        /// <returns>ハッシュ</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// 同値比較
        /// </summary>
        /// <param name="protocol">比較対象</param>
        /// <returns>
        /// 一致 -> true
        /// 不一致 -> false
        /// </returns>
        public bool Equals(ModbusTCPProtocol protocol)
        {
            // Unlike the base classes, the type name is not compared, and UseJalvalorTCP is
            // compared instead.
            return WaitTime == protocol.WaitTime
                && CheckSumLength == protocol.CheckSumLength
                && UseJalvalorTCP == protocol.UseJalvalorTCP;
        }

        /// <summary>
        /// コマンドエンコード処理
        /// </summary>
        ///
        /// <param name="command">コマンドデータ</param>
        ///
        /// <returns>エンコード済みコマンドデータ</returns>
        public override byte[] Encode(byte[] command)
        {
            // When the device-specific mode is on, frames are plain RTU with a CRC and no MBAP
            // header.
            if (UseJalvalorTCP)
            {
                return base.Encode(command);
            }

            var head = new byte[6];

            // The transaction ID is always 1, so replies cannot be matched to requests by ID.
            head[0] = 0x00; // Transation identify Hi
            head[1] = 0x01; // Transation identify Lo
            head[2] = 0x00; // Protocol identify Hi
            head[3] = 0x00; // Protocol identify Lo

            // The length field is big-endian. A 6-byte command gives head bytes 00 06. Only the
            // unit ID and PDU are counted, and no CRC is added.
            Array.ConstrainedCopy(BitConverter.GetBytes((UInt16)command.Length).Reverse().ToArray(), 0, head, 4, 2);

            return head.Concat(command).ToArray();
        }

        /// <summary>
        /// コマンドデコード処理
        /// </summary>
        ///
        /// <param name="command">エンコード済みレスポンスデータ</param>
        ///
        /// <returns>デコード済みレスポンスデータ</returns>
        public override byte[] Decode(byte[] command)
        {
            if (UseJalvalorTCP)
            {
                return base.Decode(command);
            }

            var lengthBytes = new byte[2];
            Array.ConstrainedCopy(command, 4, lengthBytes, 0, 2);
            // The 16-bit length in bytes 4 and 5 is big-endian; the payload starts at byte 6.
            UInt16 dataLength = BitConverter.ToUInt16(lengthBytes.Reverse().ToArray(), 0);

            var rowData = new byte[dataLength];

            // Throws if the frame is shorter than 6 plus the length, or shorter than 6 bytes.
            Array.ConstrainedCopy(command, 6, rowData, 0, dataLength);

            return rowData;
        }

        /// <summary>
        /// コマンドの検証処理
        /// </summary>
        ///
        /// <param name="command">エンコード済みレスポンスデータ</param>
        ///
        /// <exception cref="CommErrorException">デバイスコマンドエラー</exception>
        public override void ValidateCommand(byte[] command)
        {
            if (UseJalvalorTCP)
            {
                base.ValidateCommand(command);
                return;
            }

            // The length check runs first, so an incomplete frame gives a read error and not an
            // index exception.
            if(!CanComplate(command))
            {
                throw new CommErrorException(CommErrorType.ReadCommandError.GetMessage(), CommErrorType.ReadCommandError, command);
            }

            // ヘッダーが不完全な場合のエラーレスポンス
            // 0x80 or function code(add custom function code)
            // 0x07 ->  存在しないcustom function code
            if (command.Length == 3 && (command[1] & 0x80) == 0x80)
            {
                if(command[2] == 0x07)
                {
                    throw new CommErrorException(CommErrorType.NAK.GetMessage(), CommErrorType.NAK, command,
                      command[0], command[1], command[2]);
                }
            }

            // NAK チェック
            if ((command[7] & 0x80) == 0x80)
            {
                throw new CommErrorException(CommErrorType.NAK.GetMessage(), CommErrorType.NAK, command,
                   command[6], command[7], command[8]);
            }
        }

        /// <summary>
        /// レスポンス受信完了チェック
        /// </summary>
        ///
        /// <param name="buffer">受信バッファ</param>
        ///
        /// <returns>
        /// true -> 受信完了
        /// false -> 未受信
        /// </returns>
        public override bool CanComplate(byte[] buffer)
        {
            if (UseJalvalorTCP)
            {
                return base.CanComplate(buffer);
            }

            // ヘッダーが不完全な場合のエラーレスポンス
            // 0x80 or function code(add custom function code)
            // 0x07 ->  存在しないcustom function code
            if (buffer.Length == 3 && (buffer[1] & 0x80) == 0x80)
            {
                if (buffer[2] == 0x07)
                {
                    return true;
                }
            }

            if (buffer.Length < 6)
            {
                return false;
            }

            var lengthBytes = new byte[2];
            Array.ConstrainedCopy(buffer, 4, lengthBytes, 0, 2);
            UInt16 dataLength = BitConverter.ToUInt16(lengthBytes.Reverse().ToArray(), 0);

            // Exact equality, not at least, so a buffer holding extra bytes is never seen as
            // complete.
            return (buffer.Length == 6  + dataLength);
        }
    }
}
