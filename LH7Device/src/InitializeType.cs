/*
 * Ushort-backed enum of initialize scopes: None 0, UserArea 1 and AllArea 2.
 */
namespace LH7Device
{
    public enum InitializeType : ushort
    {
        None = 0,
        UserArea = 1,
        AllArea = 2
    }
}
