/*
 * Short-backed enum of six character-format options coded 0 to 5, with LocalizeEnumConverter
 * attached as its type converter.
 */
using LH7Device.Properties;

namespace LH7Device
{
    [System.ComponentModel.TypeConverter(typeof(LocalizeEnumConverter))]
    public enum CharaType : short
    {
        _8N1 = 0,
        _8N2 = 1,
        _8E1 = 2,
        _8E2 = 3,
        _8O1 = 4,
        _8O2 = 5,
    }
}
