/*
 * Declares a disposable byte-level link with open and close events, retry and timeout settings,
 * and read, write and exchange operations. Read and CommProcess each have a second overload that
 * takes a CancellationToken.
 */
namespace RalveTor.Communicator
{
    using System;
    using System.Threading;

    public interface ICommunication : IDisposable
    {
        /// <summary>
        /// Spelled Opend, so implementers and subscribers must use this exact name.
        /// </summary>
        event EventHandler Opend;

        event EventHandler Closed;

        int MaxDataCount { get; }

        bool IsOpen { get; }

        int RetryCount { get; }

        int Timeout { get; }

        void Open();

        void Close();

        byte[] Read();

        void Write(byte[] command);

        byte[] CommProcess(byte[] command);

        byte[] Read(CancellationToken token);

        byte[] CommProcess(byte[] command, CancellationToken token);
    }
}
