/*
 * Selects between the RTU and ASCII protocol kinds, numbered from zero.
 */
namespace RalveTor.Communicator.Protocol
{
    public enum ProtocolType
    {
        RTU = 0,

        ASCII = 1
    }
}
