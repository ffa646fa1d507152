/*
 * Handles Modbus RTU framing, where a binary message is sent as is with CheckSum.AppendCRC
 * applied. CanComplate casts the function byte to DeviceFunction and, for the listed read
 * functions, derives a count from the byte-count field. It then asks DeviceFunction.GetSize for
 * the message length and adds CheckSumLength to decide whether reception can stop. ValidateCommand
 * checks length, exception bit and CRC, and Decode applies CheckSum.RemoveCRC. WaitTime, Encode,
 * Decode, ValidateCommand and CanComplate are virtual so derived classes can replace them.
 */
using System;
using System.Linq;

namespace RalveTor.Communicator.Protocol
{
    /// <summary>
    /// Modbus RTU プロトコル処理クラス
    /// </summary>
    public class ModbusRTUProtocol : IProtocol
    {
        /// <summary>
        /// CheckSum バイト数を取得する
        /// </summary>
        public virtual int CheckSumLength { get; private set; } = 2;

        private int _waitTime;

        /// <summary>
        /// 初期化
        /// </summary>
        public ModbusRTUProtocol()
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
        public bool Equals(ModbusRTUProtocol protocol)
        {
            // Same comparison as the ASCII protocol: wait time, checksum length and runtime type
            // name; a null argument throws.
            return WaitTime == protocol.WaitTime
                && CheckSumLength == protocol.CheckSumLength
                && GetType().Name == protocol.GetType().Name;
        }

        /// <summary>
        /// レスポンス待ち時間を取得する
        /// </summary>
        public virtual int WaitTime
        {
            get
            {
                return _waitTime;
            }
        }

        /// <summary>
        /// コマンドエンコード処理
        /// </summary>
        ///
        /// <param name="command">コマンドデータ</param>
        ///
        /// <returns>エンコード済みコマンドデータ</returns>
        public virtual byte[] Encode(byte[] command)
        {
            return CheckSum.AppendCRC(command);
        }

        /// <summary>
        /// コマンドデコード処理
        /// </summary>
        ///
        /// <param name="command">エンコード済みレスポンスデータ</param>
        ///
        /// <returns>デコード済みレスポンスデータ</returns>
        public virtual byte[] Decode(byte[] command)
        {
            return CheckSum.RemoveCRC(command);
        }


        /// <summary>
        /// コマンドの検証処理
        /// </summary>
        ///
        /// <param name="command">エンコード済みレスポンスデータ</param>
        ///
        /// <exception cref="CommErrorException">デバイスコマンドエラー</exception>
        public virtual void ValidateCommand(byte[] command)
        {
            // Three bytes are the minimum because bytes 0 to 2 are read when an exception response
            // is reported.
            if (command.Length < 3)
            {
                throw new CommErrorException(CommErrorType.ReadCommandError.GetMessage(), CommErrorType.ReadCommandError, command);
            }

            // NAK チェック
            if ((command[1] & 0x80) == 0x80)
            {
                // The first three bytes are attached to the exception.
                throw new CommErrorException(CommErrorType.NAK.GetMessage(), CommErrorType.NAK, command,
                    command[0], command[1], command[2]);
            }

            // Check Sum 検査
            byte[] checksumCRC = CheckSum.CreateCRC(command.Take(command.Length - 2).ToArray());

            // The last two bytes are compared, in order, with the two bytes CreateCRC returns for
            // everything before them; in an 8-byte reply, bytes 0 to 5 are checksummed and bytes 6
            // and 7 are compared.
            if (command[command.Length - 2] != checksumCRC[0] || command[command.Length - 1] != checksumCRC[1])
            {
                throw new CommErrorException(CommErrorType.CheckSum.GetMessage(), CommErrorType.CheckSum, command);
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
        public virtual bool CanComplate(byte[] buffer)
        {
            try
            {
                // buffer[3] can be read below, so nothing is inspected until four bytes have
                // arrived.
                if(buffer.Length < 4)
                {
                    return false;
                }

                DeviceFunction kindOfFunction = (DeviceFunction)buffer[1];

                // エラーレスポンスチェック
                if (kindOfFunction.HasError())
                {
                    // When HasError reports an error function, five bytes are treated as a
                    // complete reply, whatever their content.
                    return 5 <= buffer.Length;
                }

                // 本体からのデータバイト数を計算する
                int dataCount = 0;

                switch (kindOfFunction)
                {
                    case DeviceFunction.DigitalBitRead:
                    case DeviceFunction.DigitalInputRead:
                        dataCount = buffer[2];
                        break;

                    case DeviceFunction.AnalogConfigRead:
                    case DeviceFunction.AnalogInputRead:
                        // The byte count is halved; for example, a count byte of 10 gives a
                        // dataCount of 5.
                        dataCount = buffer[2] / 2;
                        break;

                    case DeviceFunction.LargeAnalogConfigRead:
                    case DeviceFunction.LargeAnalogInputRead:
                        // The count here is a 16-bit big-endian field at indices 2 and 3, swapped
                        // before BitConverter. On a little-endian host, 0x01 0x00 gives 256 and so
                        // a dataCount of 128; a high byte of 0x80 or more makes the value
                        // negative.
                        dataCount = BitConverter.ToInt16(new byte[] { buffer[3], buffer[2] }, 0) / 2;
                        break;

                    case DeviceFunction.ParamConfigRead:
                    case DeviceFunction.RealDataRead:
                        // The byte count is divided by four; for example, a count of 16 gives 4.
                        dataCount = buffer[2] / 4;
                        break;

                    // Other functions keep dataCount at 0 and rely on GetSize alone.
                    default:
                        break;
                }

                int functionMessageSize = kindOfFunction.GetSize(dataCount);
                // For example, if GetSize returns 7, the two CRC bytes bring the expected total to
                // 9.
                int expectationMessageSize = functionMessageSize + CheckSumLength;

                // The test uses <=, so a buffer holding extra trailing bytes still counts as
                // complete.
                return expectationMessageSize <= buffer.Length;

            }
            catch (Exception)
            {
                // Any exception, whether from a null buffer, an index or GetSize, becomes
                // ReadCommandError carrying the buffer.
                throw new CommErrorException(CommErrorType.ReadCommandError.GetMessage(), CommErrorType.ReadCommandError, buffer);
            }

        }

    }
}
