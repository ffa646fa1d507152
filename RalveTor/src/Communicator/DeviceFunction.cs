/*
 * Maps each device function name to a one-byte code, with None as zero.
 */
namespace RalveTor.Communicator
{
    /// <summary>
    /// Backed by byte, so each code converts directly to a single byte value.
    /// </summary>
    public enum DeviceFunction : byte
    {
        None = 0,
        DigitalBitRead = 0x1,
        DigitalInputRead = 0x2,
        AnalogConfigRead = 0x3,
        AnalogInputRead = 0x4,
        DigitalConfigWrite = 0x5,
        AnalogConfigWrite = 0x6,
        /// <summary>
        /// No member has the value 0x7, so casting 0x7 gives an unnamed value.
        /// </summary>
        LoopbackTest = 0x8,
        MultiDigitalWrite = 0x0F,
        MultiAnalogWrite = 0x10,
        LargeAnalogConfigRead = 0x13,
        LargeAnalogInputRead = 0x14,
        LargeMultiAnalogWrite = 0x20,
        ParamConfigRead = 0x50,
        ParamConfigWrite = 0x51,
        MultiParamWrite = 0x52,
        RealDataRead = 0x53,
        /// <summary>
        /// 0x80 is the top bit of a byte, and every other code here is below it.
        /// </summary>
        Error = 0x80
    }
}
