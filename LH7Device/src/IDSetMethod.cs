/*
 * Ushort-backed enum of two ID set methods: RSW coded 0 and DeviceID coded 1.
 */
namespace LH7Device
{
    public enum IDSetMethod : ushort
    {
        RSW = 0,
        DeviceID = 1
    }
}
