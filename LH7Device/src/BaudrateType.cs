/*
 * Short-backed enum of three baud rate options coded 0 to 2, with LocalizeEnumConverter attached
 * as its type converter.
 */
using LH7Device.Properties;

namespace LH7Device
{
    [System.ComponentModel.TypeConverter(typeof(LocalizeEnumConverter))]
    public enum BaudrateType : short
    {
        _9600bps = 0,
        _19200bps = 1,
        _38400bps = 2,
    }
}
