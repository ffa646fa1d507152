using Common.Device;
using RalveTor;

namespace Common.Parameter
{
	/// <summary>
	/// 入力値をクリアするコントロールのインターフェイスです。
	/// </summary>
	public interface IParameterClearControl
	{
		/// <summary>
		/// 入力値をクリアします。
		/// </summary>
		void ClearParameterRecord();
	}
}
