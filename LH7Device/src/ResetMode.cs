/*
 * Ushort-backed enum for reset mode: None coded 0 and Execute coded 1.
 */
namespace LH7Device
{
    public enum ResetMode : ushort
    {
        None = 0,
        Execute = 1
    }
}
