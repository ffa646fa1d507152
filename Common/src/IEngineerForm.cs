using System;
using System.Windows.Forms;

namespace Common
{
	/// <summary>
	/// エンジニアフォームのインターフェイスです。
	/// </summary>
	public interface IEngineerForm : IDisposable
	{
		/// <summary>
		/// キーで指定された値を送信します。
		/// </summary>
		/// <param name="owner">親フォーム。</param>
		/// <returns>設定に成功した場合は <c>true</c>。それ以外は <c>false</c>。</returns>
		bool Confirm(IWin32Window owner);

		/// <summary>
		/// 値を取得します。
		/// </summary>
		void Read();

		/// <summary>
		/// ウィンドウを開きます。
		/// </summary>
		/// <param name="owner">親フォーム。</param>
		/// <returns>ダイアログの結果。</returns>
		DialogResult ShowDialog(IWin32Window owner);
	}
}
