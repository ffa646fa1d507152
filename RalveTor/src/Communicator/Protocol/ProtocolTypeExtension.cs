/*
 * Maps a ProtocolType to a new protocol instance; only RTU and ASCII are handled, and any other
 * value throws.
 */
namespace RalveTor.Communicator.Protocol
{
    public static class ProtocolTypeExtension
    {
        /// <summary>
        /// プロトコルタイプからインスタンスを取得します
        /// </summary>
        /// <returns>プロトコル</returns>
        public static IProtocol GetProtocol(this ProtocolType type)
        {
            switch (type)
            {
                case ProtocolType.RTU:
                    return new ModbusRTUProtocol();

                case ProtocolType.ASCII:
                    return new ModbusASCIIProtocol();

                default:
                    // Any other value, including an undefined number cast to ProtocolType, raises
                    // InvalidEnumArgumentException naming the parameter "type".
                    throw new System.ComponentModel.InvalidEnumArgumentException("type", (int)type, type.GetType());
            }
        }
    }
}
