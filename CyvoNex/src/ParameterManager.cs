/*
 * Builds, sends and parses register read and write frames for a device over an ICommunication
 * link, and keeps the shared Parameters list as the cache of register values. Write paths sort
 * parameters by reference code and pack consecutive codes into blocks no longer than the link's
 * MaxDataCount in GetWriteCommand. WriteOnlyDevice writes those frames to the link directly, while
 * the other write paths send them through CommProc. Read paths group codes the same way, build
 * frames with GetReadCommand and check replies with ReceiveValidate, and Transelate copies
 * returned registers into Parameters, creating entries for codes it has not seen. CommProc locks
 * the link and opens and closes the port around one exchange unless the caller already opened it,
 * and ValidateDevice reads the model text and unit address to confirm which device answers.
 */
#region Using Directives

using Common;
using Common.Device;
using RalveTor.Communicator;
using CyvoNex.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

#endregion Using Directives

namespace CyvoNex
{
    /// <summary>
    /// Instance state is the default slave, the caption for prompts, the parameter cache and the
    /// token handed to every exchange.
    /// </summary>
    public class ParameterManager
    {
        #region public Property

        /// <summary>
        /// Unit address used by every overload that takes no slave argument; it becomes the first
        /// byte of each frame those overloads build.
        /// </summary>
        public int Slave { get; set; }
        /// <summary>
        /// Caption of the mismatch prompts shown by ValidateDevice.
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// Cache of register values looked up by ReferenceCode: Transelate overwrites Data of
        /// matching entries and appends new ones, and the slave-only ReadDevice both takes its
        /// codes from here and returns this same list.
        /// </summary>
        public List<IParameter> Parameters { get; private set; } = new List<IParameter>();
        /// <summary>
        /// Passed to every CommProcess call in CommProc; it stays None when the parameterless
        /// constructor is used.
        /// </summary>
        public CancellationToken Token { get; private set; } = CancellationToken.None;

        #endregion public Property

        #region public Method

        public ParameterManager()
        { }

        /// <summary>
        /// Only this constructor sets Token, so only instances built here hand a caller-supplied
        /// token to the link.
        /// </summary>
        public ParameterManager(CancellationToken token)
        {
            this.Token = token;
        }

        /// <summary>
        /// The overloads below fill in Slave or Parameters and wrap a single parameter in an array,
        /// all ending in the list form that takes a slave.
        /// </summary>
        public void WriteDevice(RalveTor.Communicator.ICommunication comm)
        {
            WriteDevice(comm, this.Slave, Parameters);
        }

        public void WriteDevice(RalveTor.Communicator.ICommunication comm, int slave)
        {
            WriteDevice(comm, slave, Parameters);
        }

        public void WriteDevice(RalveTor.Communicator.ICommunication comm, IParameter parameter)
        {
            WriteDevice(comm, Slave, parameter);
        }

        public void WriteDevice(RalveTor.Communicator.ICommunication comm, int slave, IParameter parameter)
        {
            WriteDevice(comm, slave, new IParameter[] { parameter });
        }

        public void WriteDevice(RalveTor.Communicator.ICommunication comm, IEnumerable<IParameter> parameters)
        {
            WriteDevice(comm, Slave, parameters);
        }

        public void WriteDevice(RalveTor.Communicator.ICommunication comm, int slave, IEnumerable<IParameter> parameters)
        {
            // Entries without a nonzero write function are dropped silently, so a mixed list
            // writes only its writable entries; WriteOnlyDevice and the progress overload instead
            // refuse the whole list.
            IEnumerable<IParameter> writeParameters = parameters.Where(r => r.WriteCode != null && r.WriteCode != 0 && ((DeviceFunction)r.WriteCode.Value).IsWriteFunction());

            if (!writeParameters.Any())
            {
                return;
            }

            // Each dictionary entry is one frame, keyed by the reference code of its first
            // register.
            var command = GetWriteCommand(slave, writeParameters, comm.MaxDataCount);

            foreach (var item in command)
            {
                var referenceCode = item.Key;
                var send = item.Value;

                // Frames are exchanged one at a time, and the port is opened and closed for each
                // frame unless the caller already holds it open.
                var datas = CommProc(comm, send);

                // The parsed result is discarded; this call only refreshes Parameters for reply
                // functions Transelate recognises.
                Transelate(referenceCode, datas);
            }
        }

        public void WriteOnlyDevice(RalveTor.Communicator.ICommunication comm, IParameter parameter)
        {
            WriteOnlyDevice(comm, Slave, new[] { parameter });
        }

        public void WriteOnlyDevice(RalveTor.Communicator.ICommunication comm, IEnumerable<IParameter> parameters)
        {
            WriteOnlyDevice(comm, Slave, parameters);
        }

        public void WriteOnlyDevice(RalveTor.Communicator.ICommunication comm, int slave, IParameter parameter)
        {
            WriteOnlyDevice(comm, slave, new[] { parameter });
        }

        public void WriteOnlyDevice(RalveTor.Communicator.ICommunication comm, int slave, IEnumerable<IParameter> parameters)
        {
            // All or nothing: one entry lacking a nonzero write function makes the call return
            // without sending anything and without any signal to the caller.
            if (!parameters.All(r => r.WriteCode != null && r.WriteCode != 0 && ((DeviceFunction)r.WriteCode.Value).IsWriteFunction()))
            {
                return;
            }

            var command = GetWriteCommand(slave, parameters, comm.MaxDataCount);

            lock (comm)
            {
                // The port is opened only if it was closed, and only then closed again. A caller
                // that opened the port keeps it open. The state is read under the lock, so another
                // caller's close cannot make it stale.
                bool oldOpen = comm.IsOpen;

                try
                {
                    if (!oldOpen)
                    {
                        comm.Open();
                    }

                    foreach (var item in command)
                    {
                        var referenceCode = item.Key;
                        var send = item.Value;

                        // No reply is read, so Parameters is never updated on this path.
                        comm.Write(send);

                        // The fixed 20 ms pause is the only spacing between consecutive frames,
                        // since no reply is awaited.
                        System.Threading.Thread.Sleep(20);
                    }

                    return;
                }
                finally
                {
                    if (!oldOpen && comm.IsOpen)
                    {
                        comm.Close();
                    }
                }
            }
        }

        /// <summary>
        /// getCencel is polled before each frame and throws OperationCanceledException, leaving
        /// frames already sent written on the device. Progress is a percentage of frames: with
        /// three frames the callback gets 33, 66 and 100, each with the block's starting reference
        /// code.
        /// </summary>
        public IEnumerable<IParameter> WriteDevice(RalveTor.Communicator.ICommunication comm, int slave, IEnumerable<IParameter> parameters, Func<bool> getCencel, Action<int, string> progressAction)
        {
            IEnumerable<IParameter> erroParameters = Enumerable.Empty<IParameter>();

            if (!parameters.All(r => r.WriteCode != null && r.WriteCode != 0 && ((DeviceFunction)r.WriteCode.Value).IsWriteFunction()))
            {
                return erroParameters;
            }

            var command = GetWriteCommand(slave, parameters, comm.MaxDataCount);

            int maxCount = command.Count;
            int nowCount = 0;

            foreach (var item in command)
            {
                if (getCencel != null && getCencel())
                {
                    throw new OperationCanceledException();
                }

                var referenceCode = item.Key;
                var send = item.Value;

                var receive = CommProc(comm, send);

                // Concat only chains sequences lazily, but each Transelate call has already run
                // and returned a list, so Parameters is updated as each reply arrives.
                erroParameters = erroParameters.Concat(Transelate(referenceCode, receive));

                if (progressAction != null)
                {
                    nowCount++;
                    progressAction(nowCount * 100 / maxCount, string.Format("{0}...", referenceCode));
                }
            }

            return erroParameters;
        }

        /// <summary>
        /// After sorting by ReferenceCode, a block grows while the next code equals the block start
        /// plus the count so far and the count is still below maxCount; otherwise the block is
        /// flushed. Example with maxCount 2 and codes 100, 101, 102, 105: frames keyed 100 (two
        /// registers), 102 (one) and 105 (one). With no parameters the result is an empty
        /// dictionary.
        /// </summary>
        public IDictionary<int, byte[]> GetWriteCommand(int slave, IEnumerable<IParameter> parameters, int maxCount)
        {
            var orderedParameters = parameters.OrderBy(r => r.ReferenceCode);

            var result = new Dictionary<int, byte[]>();
            IParameter referenceParam = null;
            short writeCount = 0;
            List<byte> writeData = new List<byte>();

            foreach (var param in orderedParameters)
            {
                if ((referenceParam != null && referenceParam.ReferenceCode + writeCount != param.ReferenceCode) ||
                    maxCount <= writeCount)
                {
                    // The whole block is written with its first parameter's write function; later
                    // members' WriteCode values are not consulted.
                    var command = CreateWriteCommand(slave, (DeviceFunction)referenceParam.WriteCode.Value, referenceParam.ReferenceCode, writeData, writeCount);
                    try
                    {
                        if (command.Any())
                        {
                            // A repeated reference code starts a new block with the same key, so
                            // Add throws ArgumentException for duplicates.
                            result.Add(referenceParam.ReferenceCode, command.ToArray());
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    referenceParam = null;
                    writeCount = 0;
                    writeData.Clear();
                }

                if (referenceParam == null)
                {
                    referenceParam = param;
                }

                // Transelate stores Data reversed from wire order, so reversing again here
                // restores device byte order for values read that way.
                writeData.AddRange(param.Data.Reverse());
                writeCount += 1;
            }

            // Flushes the last open block.
            if (referenceParam != null)
            {
                var command = CreateWriteCommand(slave, (DeviceFunction)referenceParam.WriteCode.Value, referenceParam.ReferenceCode, writeData, writeCount);

                if (command.Any())
                {
                    result.Add(referenceParam.ReferenceCode, command.ToArray());
                }
            }

            return result;
        }

        #endregion public Method

        #region private Method

        /// <summary>
        /// The frame is the unit byte, the function byte and the relative address, then a register
        /// count and a length field for the two multi-register writes, then the data.
        /// GetWriteFunction first adjusts the function for count, so the checks below test the
        /// adjusted value.
        /// </summary>
        private IEnumerable<byte> CreateWriteCommand(int slave, DeviceFunction func, int refCode, IEnumerable<byte> datas, short count)
        {
            var result = new List<byte>();
            result.Add((byte)slave);

            func = func.GetWriteFunction(count);
            result.Add((byte)func);

            var relCode = func.GetRelativeCode(refCode);

            // BitConverter yields host order, least significant byte first on little-endian hosts,
            // and reversing it sends the most significant byte first.
            result.AddRange(BitConverter.GetBytes(relCode).Reverse());

            if (func == DeviceFunction.MultiAnalogWrite)
            {
                // For count 3 this appends 00 03 and then the one-byte length 06, which is count
                // times two.
                result.AddRange(BitConverter.GetBytes(count).Reverse());

                var dataCount = (byte)(count * 2);

                result.Add(dataCount);
            }
            else if (func == DeviceFunction.LargeMultiAnalogWrite)
            {
                // The large form carries a two-byte length instead: count 200 appends 00 C8 and
                // then 01 90.
                result.AddRange(BitConverter.GetBytes(count).Reverse());

                short recordLenth = (short)(count * 2);
                result.AddRange(BitConverter.GetBytes(recordLenth).Reverse());
            }

            // Any other function gets the data directly after the address.
            result.AddRange(datas);

            return result;
        }

        public IEnumerable<IParameter> ReadDevice(RalveTor.Communicator.ICommunication comm, int slave)
        {
            return ReadDevice(comm, slave, null, null);
        }

        /// <summary>
        /// Groups cached parameters that have a read function into blocks of consecutive reference
        /// codes, each at most comm.MaxDataCount long, then reads block by block. Example with
        /// MaxDataCount 2 and codes 10, 11, 12, 20: blocks (10, 2), (12, 1) and (20, 1).
        /// </summary>
        public IEnumerable<IParameter> ReadDevice(RalveTor.Communicator.ICommunication comm, int slave, Func<bool> getCancel, Action<int, string> progressAction)
        {
            IParameter referenceParam = null;
            int referenceCount = 1;
            int nowCount = 0;

            var readReference = new List<Tuple<IParameter, int>>();

            //基準参照点に対して、読込コマンド作成
            foreach (var param in this.Parameters.Where(r => r.ReadCode.HasValue).OrderBy(r => r.ReferenceCode))
            {
                if (getCancel != null && getCancel())
                {
                    throw new OperationCanceledException();
                }

                if (referenceParam == null ||
                    referenceParam.ReferenceCode + referenceCount != param.ReferenceCode ||
                    comm.MaxDataCount <= referenceCount)
                {
                    if (referenceParam != null)
                    {
                        readReference.Add(Tuple.Create(referenceParam, referenceCount));
                    }
                    referenceParam = param;
                    referenceCount = 1;
                }
                else
                {
                    referenceCount++;
                }
            }

            if (referenceParam != null)
            {
                readReference.Add(Tuple.Create(referenceParam, referenceCount));
                referenceParam = null;
            }

            foreach (var block in readReference)
            {
                if (getCancel != null && getCancel())
                {
                    throw new OperationCanceledException();
                }

                // The block's first parameter supplies the read function for the whole block.
                var readCommand = GetReadCommand(block.Item1, slave, block.Item2);

                if (readCommand != null && readCommand.Any())
                {
                    byte[] receive = null;

                    // Up to two attempts: a reply whose first byte is not the slave is discarded
                    // and the frame is resent after 50 ms. If both attempts fail the block is
                    // skipped silently and its cached values stay as they were.
                    for (int retry = 0; retry < 2; retry++)
                    {
                        receive = CommProc(comm, readCommand);
                        if (receive[0] == slave)
                        {
                            Transelate(block.Item1.ReferenceCode, receive);
                            break;
                        }

                        Thread.Sleep(50);
                    }

                    // Unlike the write variant, progress is the running count of registers read,
                    // not a percentage, and blocks with an empty read command report nothing.
                    if (progressAction != null)
                    {
                        nowCount += block.Item2;
                        progressAction(nowCount, string.Format("{0}...", block.Item1.ReferenceCode));
                    }
                }
            }

            // Returns the live Parameters list, refreshed in place by Transelate.
            return Parameters;
        }

        /// <summary>
        /// Reads count consecutive registers from refCode in chunks of comm.MaxDataCount: count 300
        /// with MaxDataCount 125 gives chunks of 125, 125 and 50 starting at refCode, refCode+125
        /// and refCode+250. Each chunk's function comes from a cached entry at that code if one
        /// exists, otherwise from readFunc.
        /// </summary>
        public IEnumerable<IParameter> ReadDevice(RalveTor.Communicator.ICommunication comm, int refCode, DeviceFunction readFunc, int slave, int count)
        {
            int currentRefCode = refCode;
            int currentCount = Math.Min(comm.MaxDataCount, count);
            var readResult = new List<IParameter>();
            byte[] readCommand = null;
            byte[] receive = null;

            try
            {
                for (var remainCount = count; 0 < remainCount; remainCount -= comm.MaxDataCount, currentRefCode += comm.MaxDataCount)
                {
                    var referenceParam = GetReferenceParameter(currentRefCode, readFunc);
                    currentCount = Math.Min(comm.MaxDataCount, remainCount);
                    readCommand = GetReadCommand(referenceParam, slave, currentCount);
                    // An empty command means the chosen entry has no read function; the whole call
                    // then returns empty and drops the chunks already read.
                    if (readCommand == null || !readCommand.Any())
                    {
                        return Enumerable.Empty<IParameter>();
                    }

                    for (int retry = 0; retry < 2; retry++)
                    {
                        receive = CommProc(comm, readCommand);
                        // ReceiveValidate throws on a malformed or wrong-length reply before the
                        // slave check, so such a reply ends the call through the catch blocks and
                        // is not retried.
                        ReceiveValidate(currentCount, receive);
                        if (receive != null && receive[0] == slave)
                        {
                            readResult.AddRange(Transelate(currentRefCode, receive));
                            break;
                        }

                        Trace.WriteLine($"★☆ DeviceNo Error -ReadDevice- Reference[{currentRefCode}] Count[{currentCount}]");
                        Trace.WriteLine($"★☆   Send  :[{readCommand?.ToBinaryString()}]");
                        Trace.WriteLine($"★☆ Receive :[{receive?.ToBinaryString()}]");
                        Thread.Sleep(50);
                    }
                }

                return readResult;
            }
            catch (CommErrorException ex)
            {
                // Logs the frame sent and the raw reply carried by the exception before passing
                // the exception on.
                Trace.WriteLine($"★☆ Error ★☆ ReadDevice Reference[{currentRefCode}] Count[{currentCount}]");
                Trace.WriteLine($"★☆   Send  :[{readCommand?.ToBinaryString()}]");
                Trace.WriteLine($"★☆ Receive :[{ex.ReceiveCommand?.ToBinaryString()}]");
                throw ex;
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"★☆ Error ★☆ ReadDevice Reference[{currentRefCode}] Count[{currentCount}]");
                Trace.WriteLine($"★☆   Send  :[{readCommand?.ToBinaryString()}]");
                Trace.WriteLine($"★☆ Receive :[{receive?.ToBinaryString()}]");
                throw ex;
            }
        }

        /// <summary>
        /// Delegates with the collection's dictionary, whose keys decide which codes may start a
        /// chunk.
        /// </summary>
        public IEnumerable<IParameter> ReadDevice(RalveTor.Communicator.ICommunication comm, int refCode, DeviceFunction readFunc, int slave, int count, ParameterCollection collection)
        {
            return ReadDevice(comm, refCode, readFunc, slave, count, collection.Dictionary);
        }

        /// <summary>
        /// Works like the plain range read, but codes missing from collection are skipped before
        /// each chunk starts. Example: refCode 100, count 10, MaxDataCount 125 and keys 103 to 109
        /// skip three codes, read one chunk of 7 from 103, and then subtracting 125 ends the loop.
        /// Only a chunk's start is checked, so gaps inside a chunk are still read.
        /// </summary>
        public IEnumerable<IParameter> ReadDevice(RalveTor.Communicator.ICommunication comm, int refCode, DeviceFunction readFunc, int slave, int count, IReadOnlyDictionary<int, ParameterRecord> collection)
        {
            int currentRefCode = refCode;
            int currentCount = Math.Min(comm.MaxDataCount, count);
            var readResult = new List<IParameter>();
            byte[] readCommand = null;
            byte[] receive = null;

            try
            {
                for (var remainCount = count; 0 < remainCount;)
                {
                    while (!collection.ContainsKey(currentRefCode) && 0 < remainCount)
                    {
                        currentRefCode++;
                        remainCount--;
                    }

                    if (remainCount <= 0)
                    {
                        break;
                    }

                    var referenceParam = GetReferenceParameter(currentRefCode, readFunc);
                    currentCount = Math.Min(comm.MaxDataCount, remainCount);
                    readCommand = GetReadCommand(referenceParam, slave, currentCount);
                    if (readCommand == null || !readCommand.Any())
                    {
                        return Enumerable.Empty<IParameter>();
                    }

                    for (int retry = 0; retry < 2; retry++)
                    {
                        receive = CommProc(comm, readCommand);
                        ReceiveValidate(currentCount, receive);
                        if (receive != null && receive[0] == slave)
                        {
                            readResult.AddRange(Transelate(currentRefCode, receive));
                            break;
                        }

                        Trace.WriteLine($"★☆ DeviceNo Error -ReadDevice- Reference[{currentRefCode}] Count[{currentCount}]");
                        Trace.WriteLine($"★☆   Send  :[{readCommand?.ToBinaryString()}]");
                        Trace.WriteLine($"★☆ Receive :[{receive?.ToBinaryString()}]");
                        Thread.Sleep(50);
                    }

                    // A full chunk consumes exactly MaxDataCount codes; a short final chunk drives
                    // remainCount to zero or below and ends the loop.
                    remainCount -= comm.MaxDataCount;
                    currentRefCode += comm.MaxDataCount;
                }

                return readResult;
            }
            catch (CommErrorException ex)
            {
                // For a NAK with error code 2 the exception is stamped with the failing chunk's
                // start code before it is logged and passed on.
                if (ex.ErrorType == CommErrorType.NAK)
                {
                    if (ex.ErrorCode == 2)
                    {
                        ex.ReferenceCode = currentRefCode;
                    }
                }

                Trace.WriteLine($"★☆ Error ★☆ ReadDevice Reference[{currentRefCode}] Count[{currentCount}]");
                Trace.WriteLine($"★☆   Send  :[{readCommand?.ToBinaryString()}]");
                Trace.WriteLine($"★☆ Receive :[{ex.ReceiveCommand?.ToBinaryString()}]");

                throw ex;
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"★☆ Error ★☆ ReadDevice Reference[{currentRefCode}] Count[{currentCount}]");
                Trace.WriteLine($"★☆   Send  :[{readCommand?.ToBinaryString()}]");
                Trace.WriteLine($"★☆ Receive :[{receive?.ToBinaryString()}]");
                throw ex;
            }
        }

        /// <summary>
        /// Throws CommErrorException unless the reply has at least four bytes and its length equals
        /// GetSize for both the count it declares and the requested count. The declared count comes
        /// from byte 2: used as is for bit and digital input reads, halved for the analog reads and
        /// quartered for parameter and real data reads. The large analog reads halve a two-byte
        /// length taken from bytes 2 and 3, most significant first. Example: AnalogInputRead with
        /// byte 2 equal to 6 declares 3 registers.
        /// </summary>
        private void ReceiveValidate(int requestCount, byte[] receive)
        {
            if (receive == null)
            {
                throw new CommErrorException(CommErrorType.ReadCommandError, receive);
            }

            if (receive.Length < 4)
            {
                throw new CommErrorException(CommErrorType.ReadCommandError, receive);
            }

            var func = (DeviceFunction)receive[1];

            int dataCount = 0;
            switch (func)
            {
                case DeviceFunction.DigitalBitRead:
                case DeviceFunction.DigitalInputRead:
                    dataCount = receive[2];
                    break;

                case DeviceFunction.AnalogConfigRead:
                case DeviceFunction.AnalogInputRead:
                    dataCount = receive[2] / 2;
                    break;

                case DeviceFunction.LargeAnalogConfigRead:
                case DeviceFunction.LargeAnalogInputRead:
                    dataCount = BitConverter.ToInt16(new byte[] { receive[3], receive[2] }, 0) / 2;
                    break;

                case DeviceFunction.ParamConfigRead:
                case DeviceFunction.RealDataRead:
                    dataCount = receive[2] / 4;
                    break;
            }

            // A function outside these cases keeps dataCount 0, so its length is compared with
            // GetSize(0).
            if (func.GetSize(dataCount) != receive.Length)
            {
                throw new CommErrorException(CommErrorType.ReadCommandError, receive);
            }

            if (func.GetSize(requestCount) != receive.Length)
            {
                throw new CommErrorException(CommErrorType.ReadCommandError, receive);
            }
        }

        /// <summary>
        /// Falls back to a new entry built from the code and readFunc. It is not added to
        /// Parameters, but Transelate later adds entries for the codes actually returned.
        /// </summary>
        private IParameter GetReferenceParameter(int referenceCode, DeviceFunction readFunc)
        {
            var referenceParam = Parameters.FirstOrDefault(r => r.ReferenceCode == referenceCode);

            if (referenceParam == null)
            {
                referenceParam = new ParameterEntry(referenceCode, (byte)readFunc, null);
            }

            return referenceParam;
        }

        /// <summary>
        /// Returns an empty array when the parameter has no read function, and CommProc hands an
        /// empty command back without touching the port. Otherwise the frame is the unit byte, the
        /// function byte, the relative address and a two-byte register count, both sent most
        /// significant byte first; count 3 ends the frame with 00 03.
        /// </summary>
        public byte[] GetReadCommand(IParameter param, int slave, int count)
        {
            if (!param.ReadCode.HasValue)
            {
                return new byte[0];
            }

            var func = (DeviceFunction)param.ReadCode.Value;

            // Above 64 registers, holding and input reads switch to the function formed by OR-ing
            // in the MultiAnalogWrite bits. Transelate parses the reply to that function
            // from offset 4.
            if (64 < count)
            {
                // Nexus対応
                if (func == DeviceFunction.AnalogConfigRead ||
                    func == DeviceFunction.AnalogInputRead)
                {
                    func |= DeviceFunction.MultiAnalogWrite;
                }
            }

            // The address is derived from the function actually sent, including the OR-ed form
            // above.
            var relCode = func.GetRelativeCode(param.ReferenceCode);

            return Enumerable.Empty<byte>()
                .Concat((byte)slave)
                .Concat((byte)func)
                .Concat(BitConverter.GetBytes(relCode).Reverse().ToArray())
                .Concat(BitConverter.GetBytes((Int16)count).Reverse().ToArray())
                .ToArray();
        }

        /// <summary>
        /// Parses a read reply starting at refCode and assigns consecutive codes to consecutive
        /// values. Standard analog reads carry data from offset 3, after a one-byte length, and the
        /// large reads carry it from offset 4, after a two-byte length. Each value of GetDataSize
        /// bytes is reversed, then stored in the matching entry of Parameters or in a new appended
        /// entry. Any other function byte yields an empty list and leaves Parameters unchanged.
        /// </summary>
        public IEnumerable<IParameter> Transelate(int refCode, byte[] receive)
        {
            if (receive == null ||
                !receive.Any())
            {
                return Enumerable.Empty<IParameter>();
            }

            var results = new List<IParameter>();

            var func = (DeviceFunction)receive[1];

            int size = func.GetDataSize();

            if (func == DeviceFunction.AnalogConfigRead ||
                func == DeviceFunction.AnalogInputRead)
            {
                var datas = new byte[size];
                // Array.ConstrainedCopy throws if fewer than size bytes remain, so the bytes after
                // the header must be a whole number of values.
                for (int dataPosition = 3; dataPosition < receive.Length; dataPosition += size)
                {
                    // The buffer is reused for every value; Reverse().ToArray() gives each
                    // parameter its own array.
                    Array.ConstrainedCopy(receive, dataPosition, datas, 0, size);

                    var param = Parameters.FirstOrDefault(r => r.ReferenceCode == refCode);
                    if (param != null)
                    {
                        param.Data = datas.Reverse().ToArray();
                        results.Add(param);
                    }
                    else
                    {
                        param = new ParameterEntry(refCode, (byte)func, null)
                        {
                            Data = datas.Reverse().ToArray(),
                        };
                        Parameters.Add(param);
                        results.Add(param);
                    }

                    refCode++;
                }
            }
            else if (func == DeviceFunction.LargeAnalogConfigRead ||
            func == DeviceFunction.LargeAnalogInputRead)
            {
                var datas = new byte[size];
                // The two-byte length pushes the first value one byte further than in the standard
                // reads.
                for (int dataPosition = 4; dataPosition < receive.Length; dataPosition += size)
                {
                    Array.ConstrainedCopy(receive, dataPosition, datas, 0, size);

                    var param = Parameters.FirstOrDefault(r => r.ReferenceCode == refCode);
                    if (param != null)
                    {
                        param.Data = datas.Reverse().ToArray();
                        results.Add(param);
                    }
                    else
                    {
                        param = new ParameterEntry(refCode, (byte)func, null)
                        {
                            Data = datas.Reverse().ToArray(),
                        };
                        Parameters.Add(param);
                        results.Add(param);
                    }

                    refCode++;
                }
            }

            return results;
        }

        /// <summary>
        /// Sends one frame and returns the reply. The lock on comm keeps callers sharing the link
        /// from interleaving exchanges, and the port is opened only if it was closed and closed
        /// again only in that case, even when CommProcess throws.
        /// </summary>
        public byte[] CommProc(RalveTor.Communicator.ICommunication comm, byte[] command)
        {
            if (command == null || !command.Any())
            {
                // A null or empty command is returned as it is, with no exchange.
                return command;
            }

            lock (comm)
            {
                var oldState = comm.IsOpen;

                try
                {
                    if (!oldState)
                    {
                        comm.Open();
                    }

                    return comm.CommProcess(command, Token);
                }
                finally
                {
                    if (!oldState && comm.IsOpen)
                    {
                        comm.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Checks the model first, then the unit address. The operator's OK or Cancel on a mismatch
        /// decides the result; the prompt is shown on the panel's UI thread, or on the calling
        /// thread when the panel needs no Invoke or is not a control. Parameters is cleared
        /// afterwards in every case, because these reads add entries to it.
        /// </summary>
        public bool ValidateDevice(RalveTor.Communicator.ICommunication comm, int slave, string model, IParameterPanel panel)
        {
            var control = panel as Control;
            // A control whose handle is not yet created owns no prompt: asking for its handle
            // would create it on the calling thread, which may be the communication thread.
            var owner = (control != null && control.IsHandleCreated) ? control : null;

            try
            {
                if (!ValidateModel(comm, slave, model))
                {
                    var confirm = new Func<bool>(() =>
                    {
                        return MessageBox.Show(owner, Resources.Confirm_MismatchModel, ProductName,  MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK;
                    });
                    // Returning here means that on a model mismatch the address is never checked,
                    // whatever the operator answers.
                    return (control != null && control.InvokeRequired) ? (bool)control.Invoke(confirm) : confirm();
                }

                if (!ValidateAddress(comm, slave))
                {
                    var confirm = new Func<bool>(() =>
                    {
                        return MessageBox.Show(owner, Resources.Confirm_MismatchAddress, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK;
                    });
                    return (control != null && control.InvokeRequired) ? (bool)control.Invoke(confirm) : confirm();
                }

                return true;
            }
            finally
            {
                Parameters.Clear();
            }
        }

        /// <summary>
        /// Reads seven registers from 49551 with AnalogConfigRead and turns them into text: each
        /// register's bytes are reversed back to device order and decoded as ASCII, and NUL padding
        /// is trimmed from both ends. A model shorter than three characters makes Substring throw
        /// ArgumentOutOfRangeException. A product that lacks model's first three characters throws
        /// InvalidOperationException, and one that shares them but differs elsewhere returns false.
        /// </summary>
        public bool ValidateModel(RalveTor.Communicator.ICommunication comm, int slave, string model)
        {
            List<IParameter> param = new List<IParameter>();
            param.AddRange(CommProc(comm, slave, 49551, DeviceFunction.AnalogConfigRead, 7));

            if (!param.Any())
            {
                // An empty result after both attempts is reported as a timeout.
                throw new TimeoutException(Resources.Exception_Timeout);
            }

            var product = new string(param.Where(r => r.ReferenceCode.IsRanged(49551, 49557))
                .OrderBy(r => r.ReferenceCode)
                .SelectMany(r => Encoding.ASCII.GetChars(r.Data.Reverse().ToArray()))
                .ToArray())
                .Trim('\0');

            // 製品系列の認識
            var modelPrefix = model.Substring(0, 3);

            if (!product.StartsWith(modelPrefix))
            {
                throw new InvalidOperationException(Resources.Exception_MismatchDevice);
            }

            // 型式名の認識
            var modelWithoutPad = model.Trim('\0');

            // The comparison is ordinal and exact; only NUL characters are trimmed, so a
            // difference in case or spaces gives false.
            if (!product.Equals(modelWithoutPad))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the single register at 40063 and compares it with slave. Transelate stored its
        /// bytes reversed, so on a little-endian host wire bytes 00 05 become Data 05 00 and
        /// BitConverter.ToUInt16 gives 5.
        /// </summary>
        public bool ValidateAddress(RalveTor.Communicator.ICommunication comm, int slave)
        {
            List<IParameter> param = new List<IParameter>();
            param.AddRange(CommProc(comm, slave, 40063, DeviceFunction.AnalogConfigRead, 1));

            if (!param.Any())
            {
                throw new TimeoutException(Resources.Exception_Timeout);
            }

            // The list is not empty here, and its first entry is the one Transelate parsed for
            // 40063.
            var unitID = BitConverter.ToUInt16(param.FirstOrDefault().Data, 0);

            return (unitID == slave);
        }

        /// <summary>
        /// Reads count registers with up to two attempts, keeping only a reply whose first byte is
        /// the slave. It returns what Transelate parsed from that reply, or an empty list if both
        /// attempts failed. Unlike the range reads it does not call ReceiveValidate, so the reply
        /// length is not checked against count.
        /// </summary>
        private IEnumerable<IParameter> CommProc(RalveTor.Communicator.ICommunication comm, int slave, int referenceCode, DeviceFunction func, int count)
        {
            var param = GetReferenceParameter(referenceCode, func);
            var command = GetReadCommand(param, slave, count);

            List<IParameter> result = new List<IParameter>();
            for (int retry = 0; retry < 2; retry++)
            {
                var receive = CommProc(comm, command);

                if (receive[0] == slave)
                {
                    result.AddRange(Transelate(referenceCode, receive));
                    break;
                }

                Thread.Sleep(50);
            }

            return result;
        }

        #endregion private Method
    }
}
