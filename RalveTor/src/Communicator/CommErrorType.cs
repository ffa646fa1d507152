/*
 * Lists the kinds of communication failure, NAK, checksum, timeout and read command error,
 * numbered 0 to 3.
 */
namespace RalveTor.Communicator
{
    public enum CommErrorType
    {
        NAK = 0,

        CheckSum = 1,

        Timeout = 2,

        ReadCommandError = 3
    }
}
