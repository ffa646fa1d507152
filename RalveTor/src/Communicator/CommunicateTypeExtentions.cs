/*
 * Maps each CommunicateType value to its display name held in the resources, with one resource
 * entry per connection kind.
 */
using RalveTor.Communicator.Properties;

namespace RalveTor.Communicator
{
	/// <summary>
	/// 通信タイプの表示名取得
	/// </summary>
	public static class CommunicateTypeExtentions
	{
		/// <summary>
		/// 通信タイプの表示名を取得する
		/// </summary>
		/// <param name="communicateType">通信タイプ</param>
		/// <returns>表示名</returns>
		public static string GetDisplayName(this CommunicateType communicateType)
		{
			switch (communicateType)
			{
				case CommunicateType.Serial:
					return Resources.CommunicateType_Serial;
				case CommunicateType.USB:
					return Resources.CommunicateType_USB;
				case CommunicateType.Ethernet:
					return Resources.CommunicateType_Ethernet;
				case CommunicateType.Engineering:
					return Resources.CommunicateType_Engineering;
				// Any value other than Serial, USB, Ethernet or Engineering, such as an undefined
				// integer cast to the enum, throws InvalidEnumArgumentException instead of
				// yielding a name.
				default:
				throw new System.ComponentModel.InvalidEnumArgumentException("communicateType", (int)communicateType, communicateType.GetType());
			}
		}
	}
}
