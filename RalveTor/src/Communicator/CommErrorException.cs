/*
 * Carries the details of a failed exchange with the device: the error kind, the raw received bytes
 * and, when known, the function and error codes. The shorter constructors chain into the full one,
 * and the shortest takes its message from GetMessage. ReferenceCode alone keeps a public setter so
 * that a caller can fill it in after the throw, as CommProcess in Ethernet and Serial does before
 * rethrowing a NAK.
 */
using System;

namespace RalveTor.Communicator
{
	/// <summary>
	/// 通信エラー例外
	/// </summary>
	public class CommErrorException : Exception
	{
		/// <summary>エラー種別</summary>
		public CommErrorType ErrorType { get; private set; }

		/// <summary>アドレス</summary>
		public byte? Address { get; private set; }

		/// <summary>機械コード</summary>
		public int? ReferenceCode { get; set; }

		/// <summary>ファンクションコード</summary>
		public byte? FunctionCode { get; private set; }

		/// <summary>エラーコード</summary>
		public byte? ErrorCode { get; private set; }

		/// <summary>通信情報</summary>
		public byte[] ReceiveCommand { get; private set; }

		/// <summary>例外メッセージを取得する</summary>
		public override string Message
		{
			get
			{
				// For NAK the base text is treated as a format string: {0} receives ReferenceCode
				// and {1} the error code as two uppercase hex digits, so 0x02 becomes "02". A null
				// value formats as empty text.
				if (ErrorType == CommErrorType.NAK)
				{ return string.Format(base.Message, ReferenceCode, ErrorCode?.ToString("X2")); }
				return base.Message;
			}
		}

		/// <summary>標準コンストラクタ</summary>
		/// <param name="errorType">エラー種別</param>
		/// <param name="receive">受信データ</param>
		public CommErrorException(CommErrorType errorType, byte[] receive)
			: this(errorType.GetMessage(), errorType, receive)
		{
		}

		/// <summary>標準コンストラクタ</summary>
		/// <param name="message">メッセージ情報</param>
		/// <param name="errorType">エラー種別</param>
		/// <param name="receive">受信データ</param>
		public CommErrorException(string message, CommErrorType errorType, byte[] receive)
			: this(message, errorType, receive, null, null, null)
		{
		}

		/// <summary>標準コンストラクタ</summary>
		/// <param name="message">メッセージ情報</param>
		/// <param name="errorType">エラー種別</param>
		/// <param name="receive">受信データ</param>
		/// <param name="address">局番</param>
		/// <param name="functionCode">ファンクション</param>
		/// <param name="errorCode">エラーコード</param>
		public CommErrorException(string message, CommErrorType errorType, byte[] receive, byte? address, byte? functionCode, byte? errorCode)
			: base(message)
		{
			// 作成したエラー情報とメッセージをメンバに代入
			ErrorType = errorType;
			Address = address;
			FunctionCode = functionCode;
			ErrorCode = errorCode;
			ReceiveCommand = receive;
		}
	}
}
