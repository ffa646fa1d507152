/*
 * Drives a device over a serial port using the same pattern as the TCP class. Write encodes
 * through Protocol and sends; Read polls the port until Protocol accepts the reply or the line
 * goes quiet; CommProcess repeats the exchange on retryable errors. The port settings are fixed at
 * construction but applied to the port only in Open, so Open must be called before Write or Read.
 * The parameterless constructor leaves Protocol null, so Protocol must be assigned before any
 * exchange.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;
using RalveTor.Communicator.Protocol;

namespace RalveTor.Communicator
{
	/// <summary>
	/// シリアル通信用ストラクチャ
	/// </summary>
	public class Serial : ICommunication, IDisposable
	{
		/// <summary>オープン時のリトライ回数</summary>
		private const int OpenRetryCount = 40;

		/// <summary>シリアルポートオブジェクト</summary>
		private SerialPort _serialPort;

		/// <summary>接続済みイベント</summary>
		public event EventHandler Opend;
		/// <summary>
		/// 接続済みイベント呼び出し
		/// </summary>
		public void OnOpend()
		{ Opend.Raise(this, System.EventArgs.Empty); }

		/// <summary>ポート名</summary>
		public string PortName { get; private set; }
		/// <summary>通信速度</summary>
		public int BaudRate { get; private set; }
		/// <summary>パリティビット</summary>
		public Parity Parity { get; private set; }
		/// <summary>データビット</summary>
		public int DataBits { get; private set; }
		/// <summary>ストップビット</summary>
		public StopBits StopBits { get; private set; }
		/// <summary>送受信なしの時間</summary>
		public int Timeout { get; set; }
		/// <summary>再送回数</summary>
		public int RetryCount { get; set; }
		/// <summary>最大データ数</summary>
		public int MaxDataCount { get; set; } = 3000;

		/// <summary>プロトコル</summary>
		public IProtocol Protocol { get; set; }

		/// <summary>標準コンストラクタ</summary>
		public Serial() : this(null, string.Empty, 9600, Parity.None, 8, StopBits.One, 2000, 3) { }

		/// <summary>標準コンストラクタ</summary>
		/// <param name="protocol">プロトコル</param>
		/// <param name="portName">ポート名</param>
		/// <param name="baudRate">通信速度</param>
		/// <param name="parity">パリティビット</param>
		/// <param name="dataBits">データビット</param>
		/// <param name="stopBits">ストップビット</param>
		/// <param name="timeout">送受信なしの時間</param>
		/// <param name="retryCount">再送回数</param>
		public Serial(IProtocol protocol, string portName, int baudRate, Parity parity, int dataBits,
								 StopBits stopBits, int timeout, int retryCount)
		{
			// The SerialPort object is created once here and reused across Open and Close calls.
			// Only its settings are assigned in Open.
			_serialPort = new SerialPort();
			PortName = portName;
			BaudRate = baudRate;
			Parity = parity;
			DataBits = dataBits;
			StopBits = stopBits;
			Timeout = timeout;
			RetryCount = retryCount;
			Protocol = protocol;
		}

		/// <summary>切断済みイベント</summary>
		public event EventHandler Closed;
		/// <summary>
		/// 切断済みイベント呼び出し
		/// </summary>
		public void OnClosed()
		{ Closed.Raise(this, System.EventArgs.Empty); }

		/// <summary>
		/// 通信設定のチェック
		/// </summary>
		/// <param name="obj">比較オブジェクト</param>
		/// <returns>
		/// trueなら比較オブジェクトが通信設定が一致していることを示す。
		/// falseの場合は不一致であることを示す。
		/// </returns>
		public override bool Equals(object obj)
		{
			// Objects of any other type fall back to reference equality.
			var comm = obj as Serial;
			if (comm != null)
			{
				return Equals(comm);
			}
			else
			{
				return base.Equals(obj);
			}
		}

		/// <summary>
		/// ハッシュ値取得
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Hashing uses only PortName, which Equals also compares, so equal instances hash
			// alike.
			return PortName == null ? 0 : PortName.GetHashCode();
		}

		/// <summary>
		/// 通信設定のチェック
		/// </summary>
		/// <param name="comm">比較オブジェクト</param>
		/// <returns>
		/// trueならパラメータが2つのシリアル通信設定が一致していることを示す。
		/// falseの場合は不一致であることを示す。
		/// </returns>
		public bool Equals(Serial comm)
		{
			if (comm != null)
			{
				return PortName == comm.PortName &&
					BaudRate == comm.BaudRate &&
					Parity == comm.Parity &&
					DataBits == comm.DataBits &&
					StopBits == comm.StopBits &&
					Timeout == comm.Timeout &&
					RetryCount == comm.RetryCount &&
					Equals(Protocol, comm.Protocol);
			}
			else
			{
				return base.Equals(comm);
			}
		}

		/// <summary>
		/// 接続状態をチェックする
		/// </summary>
		/// <returns>
		/// trueならRS通信ポートは接続されてオープンされていることを示す。
		/// falseの場合はRS通信ポートはクローズ含めて接続されていないことを示す。
		/// </returns>
		public bool IsOpen { get { return _serialPort.IsOpen; } }

		/// <summary>RS通信ポートを開く</summary>
		public void Open()
		{
			// タイムアウト設定
			_serialPort.ReadTimeout = 8 * 1000;
			// The port's 8-second read and write limits bind only its own calls. Read below reads
			// just the bytes already counted in BytesToRead and applies Timeout itself.
			_serialPort.WriteTimeout = 8 * 1000;

			// 通信設定部
			_serialPort.PortName = PortName;
			_serialPort.BaudRate = BaudRate;
			_serialPort.Parity = Parity;
			_serialPort.DataBits = DataBits;
			_serialPort.StopBits = StopBits;

			// ポート開
			_serialPort.Open();

			// 接続完了通知
			OnOpend();
		}

		/// <summary>RS通信ポートを閉じる。</summary>
		public void Close()
		{
			_serialPort.Close();
			// 切断完了通知
			OnClosed();
		}

		/// <summary>
		/// 同期なし書込み
		/// </summary>
		/// <param name="command">通信コマンド</param>
		public void Write(byte[] command)
		{
			var encodedCommand = Protocol.Encode(command);
			// Clearing the input buffer before sending drops stale bytes, so the following Read
			// collects only this command's reply.
			_serialPort.DiscardInBuffer();			// 受信バッファクリア 
			_serialPort.Write(encodedCommand, 0, encodedCommand.Length);
		}

		/// <summary>
		/// 同期なし読込み
		/// </summary>
		/// <remarks>
		/// データを受信バッファから読み取る。
		/// 受信データがプロトコル上完了した時点、または最後の受信から
		/// Protocol.WaitTime[ms]の間次のデータが届かなかった時点で
		/// Read完了とみなす。
		/// </remarks>
		public byte[] Read()
		{
			return Read(CancellationToken.None);
		}

		/// <summary>
		/// 同期なし読込み
		/// </summary>
		/// <param name="token">キャンセルトークン</param>
		/// <remarks>
		/// データを受信バッファから読み取る。
		/// 受信データがプロトコル上完了した時点、または最後の受信から
		/// Protocol.WaitTime[ms]の間次のデータが届かなかった時点で
		/// Read完了とみなす。
		/// </remarks>
		public byte[] Read(CancellationToken token)
		{
			var stopWatch = new Stopwatch();
			var waitTimer = new Stopwatch();
			var waitTime = Protocol.WaitTime;
			var data = new List<byte>();

			stopWatch.Start();
			// Until the first bytes arrive, the gap timer has not started and reads 0, so the loop
			// waits up to Timeout milliseconds. The first chunk resets and stops the overall
			// timer, and after that only the gap limits the loop.
			do
			{
				// キャンセル
				if (token.CanBeCanceled) { token.ThrowIfCancellationRequested(); }
				
				// Timeoutチェック
				if (stopWatch.ElapsedMilliseconds > Timeout)
				{
					throw new CommErrorException(CommErrorType.Timeout, data.ToArray());
				}
				if (_serialPort.BytesToRead > 0)
				{
					if (stopWatch.IsRunning) { stopWatch.Reset(); }

					// Reading exactly BytesToRead bytes asks only for data already buffered, so
					// the call does not wait on the port's read timeout.
					var received = new byte[_serialPort.BytesToRead];
					_serialPort.Read(received, 0, received.Length);
					data.AddRange(received);

					// 正しい受信が完了するまでは、通信途中としてカウントする。
					if (!Protocol.CanComplate(data.ToArray()))
					{ waitTimer.Restart(); }
					else
					{ break; }
				}
			} while (waitTimer.ElapsedMilliseconds <= waitTime);

			stopWatch.Stop();
			waitTimer.Stop();
			// Validation and decoding receive the whole raw buffer. This includes bytes from a
			// reply that a quiet gap ended before Protocol judged it complete.
			Protocol.ValidateCommand(data.ToArray());
			return Protocol.Decode(data.ToArray());
		}
		/// <summary>
		/// RZとの往復通信
		/// </summary>
		/// <param name="command">送信コマンド</param>
		/// <returns>受信コマンド</returns>
		public byte[] CommProcess(byte[] command)
		{
			return CommProcess(command, CancellationToken.None);
		}

		/// <summary>
		/// RZとの往復通信
		/// </summary>
		/// <param name="command">送信コマンド</param>
		/// <param name="token">キャンセルトークン</param>
		/// <returns>受信コマンド</returns>
		public byte[] CommProcess(byte[] command, CancellationToken token)
		{
			var result = new List<byte>();
			// Up to RetryCount + 1 attempts are made, and the default constructor's 3 allows four
			// sends. Failures other than CommErrorException, including cancellation, are not
			// retried.
			for (int retry = 0; retry <= RetryCount; retry++)
			{
				// キャンセル
				if (token.CanBeCanceled)
				{ token.ThrowIfCancellationRequested(); }

				try
				{
					// 書込と読込
					Write(command);
					result.AddRange(Read(token));
				}
				catch (CommErrorException ex)
				{
					// Every non-NAK error kind is retried, but a NAK only when its code is
					// ResponseStatus.SYSTEM. Once the attempts run out, the last error is
					// rethrown.
					var retryTarget =
						ex.ErrorType != CommErrorType.NAK ||
						(ex.ErrorCode.HasValue && ex.ErrorCode.Value == (byte)ResponseStatus.SYSTEM);
					if (retryTarget)
					{
						if (retry < RetryCount)
						{ continue; }
					}
					if (ex.ErrorType == CommErrorType.NAK)
					{
						// Rebuilds the absolute reference for the NAK message from the sent frame.
						// Byte 1 is taken as the function, and bytes 2 and 3 as a big-endian
						// relative code on a little-endian host. For example, 01 F4 gives 500,
						// which GetAbsoluteCode adds to the function's base, making 501 for a base
						// of 1.
						var func = (DeviceFunction)command[1];
						var code = BitConverter.ToUInt16(new[] { command[3], command[2]}, 0);
						ex.ReferenceCode = func.GetAbsoluteCode(code);
					}
					throw;
				}
				// ループから抜けてメソッドを抜ける
				break;
			}
			return result.ToArray();
		}

		/// <summary>
		/// 後始末
		/// </summary>
		public void Dispose()
		{
			// Close runs before the port is disposed, so Closed is also raised during disposal.
			if (_serialPort != null)
			{
				Close();
				_serialPort.Dispose();
			}
		}
	}
}
