/*
 * Talks to a device over TCP. Open connects within Timeout milliseconds; Write encodes a command
 * through Protocol and sends it; Read gathers bytes until Protocol accepts the reply or the stream
 * goes quiet, then validates and decodes it; CommProcess pairs the two with retries. Write and
 * Read use the client that Open creates, so Open must succeed first, and Close or Dispose releases
 * it and raises Closed.
 */
using System.Diagnostics;
using System.Net.Sockets;
using System.Collections.Generic;
using RalveTor.Communicator.Protocol;
using System;
using System.Threading;

namespace RalveTor.Communicator
{
	/// <summary>
	/// Ethernet通信用ストラクチャ
	/// </summary>
	public class Ethernet : ICommunication, IDisposable
	{
		/// <summary>TCPクライアント</summary>
		private TcpClient _tcpClient;

		/// <summary>接続済みイベント</summary>
		public event EventHandler Opend;
		/// <summary>
		/// 接続済みイベント
		/// </summary>
		public void OnOpend()
		{ Opend.Raise(this, System.EventArgs.Empty); }

		/// <summary>ホスト名</summary>
		public string HostName { get; set; }
		/// <summary>ポート番号</summary>
		public int PortNo { get; set; }
		/// <summary>送受信なしの時間</summary>
		public int Timeout { get; set; }
		/// <summary>再送回数</summary>
		public int RetryCount { get; set; }
		/// <summary>最大データ数</summary>
		public int MaxDataCount { get; set; } = 1500;

		/// <summary>プロトコル</summary>
		public IProtocol Protocol { get; set; }

		
		/// <summary>切断済みイベント</summary>
		public event EventHandler Closed;
		/// <summary>
		/// 切断済みイベント
		/// </summary>
		public void OnClosed()
		{ Closed.Raise(this, System.EventArgs.Empty); }

		/// <summary>標準コンストラクタ</summary>
		/// <param name="protocol">プロトコル</param>
		/// <param name="hostName">ホスト名</param>
		/// <param name="portNo">ポート番号</param>
		/// <param name="timeout">送受信なしの時間</param>
		/// <param name="retryCount">再送回数</param>
		public Ethernet(IProtocol protocol, string hostName, int portNo, int timeout, int retryCount)
		{
			_tcpClient = null;
			HostName = hostName;
			PortNo = portNo;
			Timeout = timeout;
			RetryCount = retryCount;
			Protocol = protocol;
		}

		/// <summary>
		/// 通信設定のチェック
		/// </summary>
		/// <param name="obj">比較オブジェクト</param>
		/// <returns>
		/// trueならパラメータが2つのイーサネット通信設定が一致していることを示す。
		/// falseの場合は不一致であることを示す。
		/// </returns>
		public override bool Equals(object obj)
		{
			var comm = obj as Ethernet;
			if (comm != null)
			{ return Equals(comm); }
			return base.Equals(obj);
		}

		/// <summary>
		/// ハッシュ値取得
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Only HostName feeds the hash. Equals also requires the same HostName, so equal
			// instances hash alike.
			return HostName == null ? 0 : HostName.GetHashCode();
		}

		/// <summary>
		/// 通信設定のチェック
		/// </summary>
		/// <param name="comm">比較オブジェクト</param>
		/// <returns>
		/// trueならパラメータが2つのイーサネット通信設定が一致していることを示す。
		/// falseの場合は不一致であることを示す。
		/// </returns>
		public bool Equals(Ethernet comm)
		{
			if (comm != null)
				return HostName == comm.HostName && 
						  PortNo == comm.PortNo && 
						  Timeout == comm.Timeout && 
						  RetryCount == comm.RetryCount && 
						  Equals(Protocol, comm.Protocol);
			return base.Equals(comm);
		}

		/// <summary>
		/// 接続状態をチェックする
		/// </summary>
		/// <returns>
		/// trueならEthernetポートは接続されてオープンされていることを示す。
		/// falseの場合はEthernetポートはクローズ含めて接続されていないことを示す。
		/// </returns>
		public bool IsOpen { get { return _tcpClient != null && _tcpClient.Connected; } }

		/// <summary>イーサネットポートを開く</summary>
		public void Open()
		{
			_tcpClient = new TcpClient();

			// 非同期で接続を開始
			var task = _tcpClient.ConnectAsync(HostName, PortNo);
			// Wait returns false if the connection has not completed within Timeout milliseconds.
			// The client is then closed and cleared so that IsOpen stays false, and Opend is not
			// raised.
			if (!task.Wait(Timeout))
			{
				_tcpClient.Close();
				_tcpClient = null;
				throw new CommErrorException(CommErrorType.Timeout, null);
			}
			// 接続完了通知
			OnOpend();
		}
		/// <summary>イーサネットのクローズ</summary>
		public void Close()
		{
			if (_tcpClient != null)
			{
				_tcpClient.Close();
				_tcpClient = null;
			}
			// 切断完了通知
			OnClosed();
		}
		/// <summary>
		/// 同期なし書込み
		/// </summary>
		/// <param name="command">通信コマンド</param>
		public void Write(byte[] command)
		{
			var commandBuffer = Protocol.Encode(command);

			var stream = _tcpClient.GetStream();
			stream.WriteTimeout = Timeout;

			// Bytes already waiting, such as a late reply to an earlier command, are read and
			// dropped so that the next Read sees only the answer to this one.
			if (stream.DataAvailable)
			{
				var data = new byte[_tcpClient.Available];
				stream.Read(data, 0, data.Length);
			}
			stream.Write(commandBuffer, 0, commandBuffer.Length);
		}

		/// <summary>
		/// 同期なし読込み
		/// </summary>
		/// <remarks>
		/// ・データ取得後少し待機後に残オプジェクトあれば読む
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
		/// ・データ取得後少し待機後に残オプジェクトあれば読む
		/// </remarks>
		public byte[] Read(CancellationToken token)
		{
			var stopWatch = new Stopwatch();
			var waitTimer = new Stopwatch();
			var waitTime = Protocol.WaitTime;

			var data = new List<byte>();
			stopWatch.Start();
			do
			{
				// キャンセル
				if(token.CanBeCanceled)
				{ token.ThrowIfCancellationRequested(); }

				// Timeoutチェック
				if (stopWatch.ElapsedMilliseconds > Timeout)
				{ throw new CommErrorException(CommErrorType.Timeout, data.ToArray()); }

				// レスポンス取得
				if (_tcpClient.Available > 0)
				{
					// Once data arrives, the overall timer is reset and left stopped, so the
					// Timeout check cannot fire again. From then on the gap timer alone limits the
					// loop.
					if (stopWatch.IsRunning) { stopWatch.Reset(); }
					var stream = _tcpClient.GetStream();

					var received = new byte[_tcpClient.Available];
					stream.Read(received, 0, received.Length);

					data.AddRange(received);
					// The gap timer restarts on each chunk. Before the first chunk it has not
					// started and reads 0, so polling continues until data comes or Timeout
					// expires. Afterwards the loop ends when Protocol.CanComplate accepts the
					// buffer or when no bytes arrive for WaitTime milliseconds.
					waitTimer.Restart();
				}
			} while (waitTimer.ElapsedMilliseconds <= waitTime && !Protocol.CanComplate(data.ToArray()));
			stopWatch.Stop();
			waitTimer.Stop();
			// Validation and decoding both work on the full raw buffer, and validation runs first.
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
			// At most RetryCount + 1 attempts are made, so a RetryCount of 3 sends the command up
			// to four times. Only CommErrorException is caught; cancellation and socket errors end
			// the call at once.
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
					// Any non-NAK error kind is retried, and a NAK only when its error code equals
					// ResponseStatus.SYSTEM. Other NAKs are rethrown on their first occurrence.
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
						// The NAK's reference code is rebuilt from the sent frame: byte 1 is the
						// function, and bytes 2 and 3 hold the relative code, high byte first on a
						// little-endian host. For a function based at 40001, bytes 00 0A give 10
						// and a reference code of 40011.
						var func = (DeviceFunction)command[1];
						var code = BitConverter.ToUInt16(new[] { command[3], command[2] }, 0);
						ex.ReferenceCode = func.GetAbsoluteCode(code);
					}
					throw;
				}
				// ループから抜けてメソッドを抜ける
				break;
			}
			return result.ToArray();
		}

		void System.IDisposable.Dispose()
		{ Close(); }
	}
}
