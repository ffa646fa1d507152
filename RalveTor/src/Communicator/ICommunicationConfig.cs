/*
 * Holds the timeout and retry settings, and Create returns an ICommunication.
 */
namespace RalveTor.Communicator
{
    public interface ICommunicationConfig
    {
        int Timeout { get; set; }

        int RetryCount { get; set; }

        ICommunication Create();
    }
}
