/*
 * Ushort-backed enum for port mode: Non coded 0 and Use coded 1.
 */
namespace LH7Device
{
    public enum PortMode : ushort
    {
        Non = 0,
        Use = 1
    }
}
