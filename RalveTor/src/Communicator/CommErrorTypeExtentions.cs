/*
 * Maps each CommErrorType value to its message text from the resources. CommErrorException's
 * shortest constructor takes its message from here, and for NAK that text is later used as a
 * format string.
 */
using RalveTor.Communicator.Properties;

namespace RalveTor.Communicator
{
	/// <summary>
	/// 通信エラーメッセージ取得
	/// </summary>
	public static class CommErrorTypeExtentions
	{
		/// <summary>
		/// エラーメッセージ取得
		/// </summary>
		/// <param name="commErrorType">通信エラー</param>
		/// <returns>メッセージ</returns>
		public static string GetMessage(this CommErrorType commErrorType)
		{
			switch (commErrorType)
			{
				case CommErrorType.NAK:
					return Resources.CommErrorType_NAKErrorMessage;
				case CommErrorType.CheckSum:
					return Resources.CommErrorType_CheckSumErrorMessage;
				case CommErrorType.Timeout:
					return Resources.CommErrorType_TimeoutErrorMessage;
				case CommErrorType.ReadCommandError:
					return Resources.CommErrorType_ReadCommandErrorMessage;
				// Kinds other than NAK, CheckSum, Timeout and ReadCommandError throw
				// InvalidEnumArgumentException.
				default:
					throw new System.ComponentModel.InvalidEnumArgumentException("commErrorType", (int)commErrorType,commErrorType.GetType());
			}
		}
	}
}
