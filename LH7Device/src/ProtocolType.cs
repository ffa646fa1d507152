/*
 * Short-backed enum of two protocol choices, RTU 0 and ASCII 1, with LocalizeEnumConverter
 * attached.
 */
using LH7Device.Properties;

namespace LH7Device
{
    [System.ComponentModel.TypeConverter(typeof(LocalizeEnumConverter))]
    public enum ProtocolType : short
    {
        RTU = 0,
        ASCII = 1,
    }
}
