/*
 * Ushort-backed enum of two master ID set methods: ASC 0 and CSA 1.
 */
namespace LH7Device
{
    public enum MasterIDSetMethod : ushort
    {
        ASC = 0,
        CSA = 1
    }
}
