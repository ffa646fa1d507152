/*
 * Talks to a device over USB through native CUSBD.DLL calls, keeping a device handle, a send pipe
 * and a receive pipe in fields between calls. Open must run before Write or Read. It scans USB
 * indexes for a device whose vendor-request ID equals Address, then opens pipe 0 for sending and
 * pipe 1 for receiving; handles that are already open are reset instead. CommProcess runs Write
 * then Read, and on CommErrorException retries up to RetryCount extra times. Outgoing bytes are
 * framed by Protocol.Encode, and incoming bytes go through Protocol.ValidateCommand and then
 * Protocol.Decode. Close and Dispose both release every handle through UsbClose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using RalveTor.Communicator.Protocol;

namespace RalveTor.Communicator
{
    /// <summary>
    /// USB通信サポートクラス
    /// </summary>
    ///
    /// <remarks>
    /// サポートUSB：
    /// RD800   :WISM Ver.11.x( コードリーダ部ファームVer2.xx以降 )
    ///          WISM Ver.12.x( コードリーダ部ファームVer1.xx以降 )
    ///          WISM Ver.15.x以降
    /// USBモデム:WISM Ver.13.x
    /// </remarks>
    public class USB : ICommunication, IDisposable
    {

        #region event

        #region Opend event

        /// <summary>
        /// 通信が開いたイベント
        /// </summary>
        public event EventHandler Opend;

        /// <summary>
        /// 通信が開いたイベントの発行
        /// </summary>
        public void OnOpend()
        {
            Opend.Raise(this, EventArgs.Empty);
        }

        #endregion

        #region Closed event

        /// <summary>
        /// 通信が閉じたイベント
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// 通信が閉じたイベントの発行
        /// </summary>
        public void OnClosed()
        {
            Closed.Raise(this, EventArgs.Empty);
        }

        #endregion

        #endregion

        /// <summary>
        /// コマンド受信のタイムアウト時間を取得/設定する
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// リトライ回数を取得/設定する
        /// </summary>
        public int RetryCount { get; set; }

        /// <summary>
        /// 機器アドレスを取得/設定する
        /// </summary>
        public int Address { get; set; }

        /// <summary>
        /// プロトコルを取得/設定する
        /// </summary>
        public IProtocol Protocol { get; set; }

        #region win32 API

        /// <summary>
        /// -1 marks every unopened handle; INVALID_HANDLE wraps it so the fields can be compared
        /// with Equals.
        /// </summary>
        private const int INVALID_HANDLE_VALUE = -1;

        // Vendor Request
        private const byte URB_FUNCTION_VENDOR_DEVICE = 0x17;
        private const byte URB_FUNCTION_VENDOR_INTERFACE = 0x18;
        private const byte URB_FUNCTION_VENDOR_ENDPOINT = 0x19;
        private const byte URB_FUNCTION_VENDOR_OTHER = 0x20;

        /// <summary>
        /// OpenPort treats a returned handle equal to INVALID_HANDLE as no device at that index.
        /// </summary>
        [DllImport("CUSBD.DLL", CharSet = CharSet.Ansi)]
        private static extern IntPtr Cusbd_Open(uint usb_index);

        [DllImport("CUSBD.DLL", CharSet = CharSet.Ansi)]
        private static extern void Cusbd_Close(IntPtr hUsb);

        /// <summary>
        /// UsbCheck treats only a return of 0 as an open port.
        /// </summary>
        [DllImport("CUSBD.DLL", CharSet = CharSet.Ansi)]
        private static extern int Cusbd_Check(IntPtr hUsb);

        [DllImport("CUSBD.DLL", CharSet = CharSet.Ansi)]
        private static extern bool Cusbd_ResetDevice(IntPtr hUsb);

        [DllImport("CUSBD.DLL", CharSet = CharSet.Ansi)]
        private static extern IntPtr Cusbd_OpenPipe(IntPtr hUsb, byte pipe_num);

        [DllImport("CUSBD.DLL", CharSet = CharSet.Ansi)]
        private static extern bool Cusbd_AbortPipe(IntPtr hPipe);

        [DllImport("CUSBD.DLL", CharSet = CharSet.Ansi)]
        private static extern bool Cusbd_ResetPipe(IntPtr hPipe);

        /// <summary>
        /// Reads up to dwReadSize bytes and stores the count received in lpdwReadn; the Timeout
        /// property is passed as the last argument unchanged.
        /// </summary>
        [DllImport("CUSBD.DLL", CharSet = CharSet.Ansi)]
        private static extern bool Cusbd_ReadFile(IntPtr hPipe, byte[] lpBuffer, uint dwReadSize, ref uint lpdwReadn, Int32 dwTimeOut);

        /// <summary>
        /// Write calls this twice: once with the whole frame, then once with a size of 0.
        /// </summary>
        [DllImport("CUSBD.DLL", CharSet = CharSet.Ansi)]
        private static extern bool Cusbd_WriteFile(IntPtr hPipe, byte[] lpBuffer, uint dwWriteSize, ref uint lpdwWritten, Int32 dwTimeOut);

        /// <summary>
        /// Used only in OpenPort, with dirIn 1, the device recipient, request 1, value 1, index 1
        /// and length 4, to fill a 4-byte buffer.
        /// </summary>
        [DllImport("CUSBD.DLL", CharSet = CharSet.Ansi)]
        private static extern bool Cusbd_VendorRequest(IntPtr handle, int dirIn, byte recipient, byte request, UInt16 value, UInt16 index, UInt16 length, byte[] data);

        #endregion

        #region internal

        private readonly IntPtr INVALID_HANDLE = new IntPtr(INVALID_HANDLE_VALUE);

        /// <summary>
        /// INVALID_HANDLE in these fields means not opened; Open sets them and UsbClose puts the
        /// sentinel back.
        /// </summary>
        private IntPtr hUsbPort = new IntPtr(INVALID_HANDLE_VALUE);
        private IntPtr hSendPipe = new IntPtr(INVALID_HANDLE_VALUE);
        private IntPtr hReceivePipe = new IntPtr(INVALID_HANDLE_VALUE);

        /// <summary>
        /// This one 256-byte buffer is reused by every Read, so a single Read returns at most 256
        /// bytes.
        /// </summary>
        private byte[] _receiveBuffer = new byte[256];
        /// <summary>
        /// Pins _receiveBuffer from Open until UsbClose frees the handle.
        /// </summary>
        private GCHandle _hReceive;

        #endregion

        /// <summary>
        /// コマンドパケット最大バイト数を取得/設定する
        /// </summary>
        public int MaxDataCount { get; set; } = 64;

        /// <summary>
        /// 初期化
        /// </summary>
        public USB()
        {
            hUsbPort = INVALID_HANDLE;
            hSendPipe = INVALID_HANDLE;
            hReceivePipe = INVALID_HANDLE;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="protocol">プロトコル</param>
        /// <param name="address">機器アドレス</param>
        /// <param name="timeout">コマンド受信のタイムアウト時間</param>
        /// <param name="retryCount">リトライ回数</param>
        public USB(IProtocol protocol, int address, int timeout, int retryCount)
            : this()
        {
            Address = address;
            Timeout = timeout;
            RetryCount = retryCount;
            Protocol = protocol;
        }

        #region ICommunication メンバ

        /// <summary>
        /// ポートのオープン状態を取得する
        /// </summary>
        public bool IsOpen
        {
            get
            {
                // Queries the driver on every access instead of trusting the fields; a check that
                // fails or throws reads as closed.
                return UsbCheck(hUsbPort);
            }
        }

        /// <summary>
        /// 通信ポートをオープンする
        /// </summary>
        ///
        /// <exception cref="Exception">オープン失敗</exception>
        public void Open()
        {
            // The first Open searches for the device. A later Open on an existing handle resets
            // the device instead, and a failed reset closes everything before throwing.
            if (hUsbPort.Equals(INVALID_HANDLE))
            {
                hUsbPort = OpenPort(Address);
            }
            else if (!UsbReset(hUsbPort))
            {
                UsbClose();
                throw new Exception(Properties.Resources.Communication_FailedUSBConnect);
            }

            // Stops before any pipe is opened when OpenPort returned INVALID_HANDLE.
            if (hUsbPort.Equals(INVALID_HANDLE))
            {
                throw new Exception(Properties.Resources.Communication_FailedUSBConnect);
            }

            if (hSendPipe.Equals(INVALID_HANDLE))
            {
                // Pipe number 0 is used for sending; the receive pipe below uses number 1.
                hSendPipe = OpenPipe(hUsbPort, 0);
            }
            else if (!ResetPipe(hSendPipe))
            {
                UsbClose();
                throw new Exception(Properties.Resources.Communication_FailedSendPortConnect);
            }

            if (hReceivePipe.Equals(INVALID_HANDLE))
            {
                hReceivePipe = OpenPipe(hUsbPort, 1);
            }
            else if (!ResetPipe(hReceivePipe))
            {
                UsbClose();
                throw new Exception(Properties.Resources.Communication_FailedRecivePortConnect);
            }

            // Each Open allocates a new pin; only UsbClose frees it.
            _hReceive = GCHandle.Alloc(_receiveBuffer, GCHandleType.Pinned);
            // Opend is raised only after every handle has been set.
            OnOpend();
        }

        /// <summary>
        /// 通信ポートをクローズする
        /// </summary>
        public void Close()
        {
            UsbClose();
            OnClosed();
        }

        /// <summary>
        /// コマンドを送信する
        /// </summary>
        ///
        /// <param name="command">コマンドパケット</param>
        ///
        /// <exception cref="Exception">送信エラー</exception>
        public void Write(byte[] command)
        {
            // Protocol must be set before Write, since the frame comes from Protocol.Encode.
            byte[] send = Protocol.Encode(command);
            // The frame stays pinned while the native call uses it and is released in finally,
            // even when the write fails.
            GCHandle hSend = GCHandle.Alloc(send, GCHandleType.Pinned);

            try
            {
                uint wlen = 0;
                // Both a false return from the driver and a short write count throw the same
                // message.
                if (!Cusbd_WriteFile(hSendPipe, send, (uint)send.Length, ref wlen, Timeout))
                {
                    throw new Exception(Properties.Resources.Communication_FailedSendCommand);
                }

                if (send.Length != wlen)
                {
                    throw new Exception(Properties.Resources.Communication_FailedSendCommand);
                }

                // After a 100 ms pause, a zero-length write is sent on the same pipe.
                Thread.Sleep(100);

                if (!Cusbd_WriteFile(hSendPipe, send, 0, ref wlen, Timeout))
                {
                    throw new Exception(Properties.Resources.Communication_FailedSendCommand);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                hSend.Free();
            }
        }

        /// <summary>
        /// 受信コマンドを取得する
        /// </summary>
        ///
        /// <returns>受信コマンドパケット</returns>
        ///
        /// <exception cref="Exception">受信エラー</exception>
        public byte[] Read()
        {
            return Read(CancellationToken.None);
        }

        /// <summary>
        /// 受信コマンドを取得する
        /// </summary>
        /// <param name="token">キャンセルトークン</param>
        ///
        /// <returns>受信コマンドパケット</returns>
        ///
        /// <exception cref="Exception">受信エラー</exception>
        public byte[] Read(CancellationToken token)
        {
            List<byte> receiveBuffer = new List<byte>();

            uint rlen = 0;
            // Only one native read is made. If it fails or returns 0 bytes, the buffer stays empty
            // and ValidateCommand decides the outcome; RTU, for example, throws ReadCommandError
            // below three bytes.
            if (Cusbd_ReadFile(hReceivePipe, _receiveBuffer, (uint)_receiveBuffer.Length, ref rlen, Timeout) && 0 < rlen)
            {
                receiveBuffer.AddRange(_receiveBuffer.Take((int)rlen));
            }

            // Validation runs on the framed bytes before Decode strips the framing, so a NAK or
            // checksum error throws and no data is returned.
            Protocol.ValidateCommand(receiveBuffer.ToArray());
            return Protocol.Decode(receiveBuffer.ToArray());
        }

        /// <summary>
        /// コマンド送受信
        /// </summary>
        ///
        /// <param name="command">コマンドパケット</param>
        ///
        /// <returns>レスポンスパケット</returns>
        public byte[] CommProcess(byte[] command)
        {
            return CommProcess(command, CancellationToken.None);
        }

        /// <summary>
        /// コマンド送受信
        /// </summary>
        ///
        /// <param name="command">コマンドパケット</param>
        /// <param name="token">キャンセルトークン</param>
        ///
        /// <returns>レスポンスパケット</returns>
        public byte[] CommProcess(byte[] command, CancellationToken token)
        {
            List<byte> responseBuffer = new List<byte>();

            // i runs from 0 to RetryCount, so a RetryCount of 2 allows up to three attempts, and a
            // negative RetryCount makes no attempt and returns an empty array.
            for (int i = 0; i <= RetryCount; i++)
            {
                // Cancellation is checked only before each attempt, never during a native read.
                if (token.CanBeCanceled)
                {
                    token.ThrowIfCancellationRequested();
                }

                try
                {
                    Write(command);
                    responseBuffer.AddRange(Read());
                }
                catch (CommErrorException ex)
                {
                    // Only CommErrorException is retried; the plain Exception thrown by Write or a
                    // failed Open leaves at once.
                    if (i < RetryCount)
                    {
                        continue;
                    }

                    throw ex;
                }

                // The loop stops after the first attempt that completes without an exception.
                break;
            }

            return responseBuffer.ToArray();
        }

        #endregion

        #region IDispose メンバ

        /// <summary>
        /// リソースの開放
        /// </summary>
        public void Dispose()
        {
            // Releases the same handles as Close but does not raise Closed.
            UsbClose();
        }

        #endregion


        #region USB アクセスのための関数

        /// <summary>
        /// USBポートオープン関数
        /// </summary>
        /// <returns>USBハンドル</returns>
        private IntPtr OpenPort(int usbId)
        {
            IntPtr port = INVALID_HANDLE;

            // ベンダーコマンド用初期化
            var data = new byte[4];

            // Indexes are tried in order from 1 to 127, and the search stops at the first device
            // whose ID matches usbId.
            try
            {
                // USBポート番号：1～127にてOPEN
                for (uint usb_index = 1; usb_index <= 127; usb_index++)
                {
                    // USBポートオープン
                    port = Cusbd_Open(usb_index);
                    if (port.Equals(INVALID_HANDLE))
                    {
                        continue;
                    }

                    // コードリーダ部ID読み出し
                    if (!Cusbd_VendorRequest(port, 1, URB_FUNCTION_VENDOR_DEVICE, 0x1, 0x01, 0x1, 4, data))
                    {
                        continue;
                    }

                    // The ID is taken from bytes 2 and 3 of the vendor reply in host byte order;
                    // on a little-endian host, data 00 00 05 00 gives 5.
                    var id = BitConverter.ToInt16(data.Skip(2).Take(2).ToArray(), 0);
                    // usbId is the Address property; on a match, this port stays open and is
                    // returned.
                    if (usbId == id)
                    {
                        // 指定したアドレスで配線しているUSBポートが見つかったので処理を抜ける
                        break;
                    }

                    // 違うIDのUSBポートだったのでPortをクローズして次のPortを検索する
                    Cusbd_Close(port);
                    hUsbPort = INVALID_HANDLE;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the native calls, such as a missing DLL, are written to the
                // console, and the current port value is returned.
                Console.WriteLine(ex.Message);
            }

            return port;
        }

        /// <summary>
        /// USBポートのチェック用関数
        /// </summary>
        /// <param name="hUsb">USBハンドル</param>
        /// <returns>0:正常 / -50:ハンドルエラー / -51 :USBポートエラー</returns>
        private bool UsbCheck(IntPtr hUsb)
        {
            // Starting at int.MaxValue makes a Cusbd_Check that throws count as not open.
            int result = int.MaxValue;

            try
            {
                result = Cusbd_Check(hUsb);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            if (result != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// USBデバイスのリセット用の関数
        /// </summary>
        /// <param name="hUsb">USBハンドル</param>
        /// <returns>関数成功：TRUE / 失敗：FALSE</returns>
        private bool UsbReset(IntPtr hUsb)
        {
            bool result = true;
            try
            {
                result = Cusbd_ResetDevice(hUsb);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// PIPEポートのオープン用関数
        /// </summary>
        private IntPtr OpenPipe(IntPtr hUsb, byte kind)
        {
            //handle
            IntPtr result = INVALID_HANDLE;

            try
            {
                // If the native call throws, INVALID_HANDLE is returned; otherwise the driver's
                // value is returned unchanged.
                result = Cusbd_OpenPipe(hUsb, kind);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// PIPEポートのアボート用関数
        /// </summary>
        /// <param name="hPipe">Pipeハンドル</param>
        /// <returns>関数成功：TRUE / 失敗：FALSE</returns>
        private bool AbortPipe(IntPtr hPipe)
        {
            // Starting at false makes an exception count as a failed abort.
            bool result = false;

            try
            {
                result = Cusbd_AbortPipe(hPipe);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// PipeポートのReset用関数
        /// </summary>
        /// <param name="hPipe">Pipeハンドル</param>
        /// <returns>関数成功：TRUE / 失敗：FALSE</returns>
        private bool ResetPipe(IntPtr hPipe)
        {
            bool result = false;

            try
            {
                // Open uses this to reuse a pipe that is already open; a false result makes Open
                // close everything and throw.
                result = Cusbd_ResetPipe(hPipe);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return result;
        }

        /// <summary>
        /// USBのクローズ処理
        /// </summary>
        private void UsbClose()
        {
            //Pipe
            if (!hSendPipe.Equals(INVALID_HANDLE))
            {
                // Pipes are aborted and forgotten before the device is closed, and the abort
                // results are ignored.
                AbortPipe(hSendPipe);
                hSendPipe = INVALID_HANDLE;
            }

            if (!hReceivePipe.Equals(INVALID_HANDLE))
            {
                AbortPipe(hReceivePipe);
                hReceivePipe = INVALID_HANDLE;
            }

            //USB
            if (!hUsbPort.Equals(INVALID_HANDLE))
            {
                Cusbd_Close(hUsbPort);
                hUsbPort = INVALID_HANDLE;
            }

            // IsAllocated prevents a second Free, since UsbClose can run from Close, Dispose and
            // failed Opens.
            if (_hReceive.IsAllocated)
            {
                _hReceive.Free();
            }
        }

        #endregion

    }
}
