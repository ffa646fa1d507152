/*
 * Ushort-backed enum for protect mode: Prohibited coded 0 and Permitted coded 1.
 */
namespace LH7Device
{
    public enum ProtectMode : ushort
    {
        Prohibited = 0,
        Permitted = 1
    }
}
