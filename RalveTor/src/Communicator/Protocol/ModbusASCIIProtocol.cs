/*
 * Frames Modbus messages in ASCII form. Encode passes the bytes through CheckSum.AppendLRC, writes
 * each byte as two uppercase hex digits, and wraps the text in ':' and CR LF. On receipt,
 * CanComplate waits for the CR LF. ValidateCommand then turns the hex text back into bytes and
 * checks the length, the exception bit of the function byte and the LRC. Decode repeats the hex
 * conversion and hands the bytes to CheckSum.RemoveLRC. ValidateCommand and Decode both use the
 * private ConvertASCIIToRTU.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RalveTor.Communicator.Protocol
{
    /// <summary>
    /// Modbus ASCII プロトコル処理クラス
    /// </summary>
    public class ModbusASCIIProtocol : IProtocol
    {
        /// <summary>
        /// CheckSum バイト数を取得する
        /// </summary>
        public virtual int CheckSumLength { get; private set; } = 1;

        /// <summary>
        /// 終了コード
        /// </summary>
        private const string FinishCode = "\r\n";

        private int _waitTime;

        /// <summary>
        /// 初期化
        /// </summary>
        public ModbusASCIIProtocol()
        {
            // The wait time is fixed here, and this class offers no way to change it afterwards.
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
            // Equals(object) stays reference equality, so collections and object.Equals never use
            // the typed overload below.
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
        public bool Equals(ModbusASCIIProtocol protocol)
        {
            // A null argument throws NullReferenceException here instead of returning false.
            return WaitTime == protocol.WaitTime
                && CheckSumLength == protocol.CheckSumLength
                && GetType().Name == protocol.GetType().Name;
        }

        /// <summary>
        /// レスポンス待ち時間を取得する
        /// </summary>
        public int WaitTime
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
        public byte[] Encode(byte[] command)
        {
            string buffer = string.Empty;

            // Each byte becomes two uppercase hex characters; for example, the bytes 0x0A and 0xFF
            // become "0AFF".
            buffer = string.Concat(CheckSum.AppendLRC(command).Select(r => r.ToString("X2")));
            buffer = ":" + buffer + FinishCode;
            return Encoding.ASCII.GetBytes(buffer);
        }

        /// <summary>
        /// コマンドデコード処理
        /// </summary>
        ///
        /// <param name="command">エンコード済みレスポンスデータ</param>
        ///
        /// <returns>デコード済みレスポンスデータ</returns>
        public byte[] Decode(byte[] command)
        {
            // Decode does no checking of its own; USB.Read calls ValidateCommand on the same bytes
            // first.
            return CheckSum.RemoveLRC(ConvertASCIIToRTU(command));
        }

        /// <summary>
        /// コマンドの検証処理
        /// </summary>
        ///
        /// <param name="command">エンコード済みレスポンスデータ</param>
        ///
        /// <exception cref="CommErrorException">デバイスコマンドエラー</exception>
        public void ValidateCommand(byte[] command)
        {
            byte[] response = new byte[0];

            try
            {
                response = ConvertASCIIToRTU(command);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e);
                // Any conversion failure (bad hex, or input under two characters, which makes
                // Substring throw) is logged to Trace. The response is still the empty array at
                // that point, so the exception carries no data.
                throw new CommErrorException(CommErrorType.ReadCommandError.GetMessage(),
                    CommErrorType.ReadCommandError, response);
            }

            // Fewer than three decoded bytes cannot supply the three bytes read by the exception
            // check, so the frame is rejected before indexing.
            if (response.Length < 3)
            {
                throw new CommErrorException(CommErrorType.ReadCommandError.GetMessage(), CommErrorType.ReadCommandError, response);
            }

            // NAK チェック
            if ((response[1] & 0x80) == 0x80)
            {
                // The first three decoded bytes are attached to the exception.
                throw new CommErrorException(CommErrorType.NAK.GetMessage(), CommErrorType.NAK, response,
                    response[0], response[1], response[2]);
            }

            // Check Sum 検査
            byte checksumCRC = CheckSum.CreateLRC(response.Take(response.Length - 1).ToArray());

            // The last decoded byte must equal CheckSum.CreateLRC over all earlier bytes; for a
            // 6-byte response, bytes 0 to 4 are checksummed and byte 5 is compared.
            if (response[response.Length - 1] != checksumCRC)
            {
                throw new CommErrorException(CommErrorType.CheckSum.GetMessage(), CommErrorType.CheckSum, response);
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
            // Only the terminator is tested, so a buffer counts as complete as soon as it ends
            // with CR LF, whatever comes before it.
            return Encoding.ASCII.GetString(buffer).EndsWith(FinishCode);
        }

        /// <summary>
        /// バイト配列をキャラクタに変換する
        /// </summary>
        /// <param name="command">コマンド</param>
        /// <returns>キャラクタ配列</returns>
        private string ConvertToText(IEnumerable<byte> command)
        {
            // Each byte maps to the char with the same code (0 to 255), so the hex digits come
            // through unchanged.
            return new string(command.Select(item => (char)item).ToArray());
        }

        /// <summary>
        /// キャラクタ配列をバイト配列に変換する
        /// </summary>
        /// <param name="text">文字列</param>
        /// <returns>バイト配列</returns>
        private byte[] ConvertToBytes(string text)
        {
            return Array.ConvertAll(text.ToCharArray(), item => (byte)item);
        }

        /// <summary>
        /// レスポンスASCII→RTUデータ変換処理
        /// </summary>
        ///
        /// <param name="command">ASCIIデータ</param>
        ///
        /// <returns>RTUデータ</returns>
        private byte[] ConvertASCIIToRTU(byte[] command)
        {
            List<byte> result = new List<byte>();

            var responseText = ConvertToText(command);
            // Drops the first character (':') and only the last character, so the CR of the
            // terminator remains as a stray trailing character.
            var texts = responseText.Substring(1, responseText.Length - 2).ToCharArray();

            // The loop stops when no partner character remains, so a trailing odd character is
            // ignored. For example, ":0103AB\r\n" gives the inner text "0103AB\r", which yields
            // 0x01, 0x03 and 0xAB; the lone CR is skipped.
            for (int i = 0; i + 1 < texts.Length; i += 2)
            {
                string source = string.Format("{0}{1}", texts[i], texts[i + 1]);
                // Convert.ToByte with base 16 throws FormatException on non-hex characters;
                // ValidateCommand turns this into ReadCommandError, but Decode lets it propagate.
                result.Add(Convert.ToByte(source, 16));
            }

            return result.ToArray();
        }

    }
}
