/*
 * Declares encoding, decoding and validation of command bytes, plus a wait time, a checksum length
 * and a CanComplate check on a buffer.
 */
namespace RalveTor.Communicator.Protocol
{
    public interface IProtocol
    {
        int WaitTime { get; }

        int CheckSumLength { get; }

        byte[] Encode(byte[] command);

        byte[] Decode(byte[] command);

        void ValidateCommand(byte[] command);

        bool CanComplate(byte[] buffer);
    }
}
