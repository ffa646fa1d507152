using System;

namespace RalveTor.Communicator.Protocol
{
    /// <summary>
    /// USB用プロトコル
    /// タイムアウトはUSB側で行う
    /// </summary>
    public class USBProtocol : ModbusRTUProtocol
    {
        /// <summary>
        /// 初期化
        /// </summary>
        public USBProtocol()
            : base()
        {
        }

        /// <summary>
        /// レスポンス待ち時間を取得する
        /// </summary>
        /// <exception cref="NotSupportedException">サポートしないメンバを参照しました</exception>
        public new int WaitTime
        {
            get
            {
                // Hiding with new only throws when called through a USBProtocol reference; through
                // the base type or IProtocol the base value 1000 is returned.
                throw new NotSupportedException();
            }
        }
    }
}
