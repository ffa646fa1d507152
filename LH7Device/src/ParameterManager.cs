/*
 * Groups device parameters into read and write frames, sends them over an ICommunication port and
 * stores the decoded replies back into the shared Parameters list. The write paths sort parameters
 * by reference code and split them into runs of consecutive codes no longer than the port's
 * MaxDataCount, building one frame per run in GetWriteCommand and CreateWriteCommand. The read
 * paths build frames in GetReadCommand, check replies in ReceiveValidate and decode them in
 * Transelate. Every request/reply exchange goes through CommProc, which locks the port object,
 * opens it only when it is closed, closes it again afterwards and passes Token to CommProcess.
 * Transelate updates matching entries in Parameters or appends new ones, so reads grow that list,
 * while ValidateDevice empties it when it finishes. Address, count and data fields are written in
 * the reverse of BitConverter's byte order, and each parameter's Data holds its bytes in the
 * reverse of their order on the wire.
 */
using Common;
using Common.Device;
using RalveTor.Communicator;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace LH7Device
{
    /// <summary>
    /// Holds no port of its own; each call takes the ICommunication to use, and the instance state
    /// is the default slave address, the cancellation token and the parameter list that reads fill
    /// in.
    /// </summary>
    public class ParameterManager
    {
        /// <summary>
        /// Default slave address for the overloads that take none; it is cast to a single byte when
        /// a frame is built, so only its low eight bits reach the device.
        /// </summary>
        public int Slave { get; set; }

        /// <summary>
        /// Used only as the caption of the mismatch prompts in ValidateDevice.
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Shared by every read and write: Transelate overwrites Data of entries whose reference
        /// code matches a reply and appends entries for codes it does not find,
        /// GetReferenceParameter looks up read codes here, and ValidateDevice clears the list.
        /// </summary>
        public List<IParameter> Parameters { get; private set; } = new List<IParameter>();

        /// <summary>
        /// Passed to every CommProcess call made through CommProc; WriteOnlyDevice writes to the
        /// port directly and does not use it.
        /// </summary>
        public CancellationToken Token { get; private set; } = CancellationToken.None;

        /// <summary>
        /// 既定のトークンを使用するParameterManagerクラスのコンストラクタ
        /// </summary>
        public ParameterManager() { }

        /// <summary>
        /// 指定したトークンを使用するParameterManagerクラスのコンストラクタ
        /// </summary>
        /// <param name="token">CancellationToken</param>
        public ParameterManager(CancellationToken token)
        {
            this.Token = token;
        }

        /// <summary>
        /// Parametersに設定されたパラメータを指定したポートでSlaveのスレーブアドレスを使用して通信し書き込みます
        /// </summary>
        /// <param name="comm">送受信に使用するポート</param>
        /// <exception cref="RalveTor.ICommunication.Exception.CommErrorException">通信エラー例外</exception>
        public void WriteDevice(ICommunication comm)
        {
            WriteDevice(comm, this.Slave, this.Parameters);
        }

        /// <summary>
        /// Parametersに設定されたパラメータを指定したポートでスレーブアドレスを指定して書き込みます
        /// </summary>
        /// <param name="comm">送受信に使用するポート</param>
        /// <param name="slave">デバイスのスレーブアドレス</param>
        /// <exception cref="RalveTor.ICommunication.Exception.CommErrorException">通信エラー例外</exception>
        public void WriteDevice(ICommunication comm, int slave)
        {
            WriteDevice(comm, slave, this.Parameters);
        }

        /// <summary>
        /// 指定したパラメータを指定したポートでSlaveのスレーブアドレスを使用して書き込みます。
        /// </summary>
        /// <param name="comm">送受信に使用するポート</param>
        /// <param name="parameter">送信パラメータ</param>
        /// <exception cref="RalveTor.ICommunication.Exception.CommErrorException">通信エラー例外</exception>
        public void WriteDevice(ICommunication comm, IParameter parameter)
        {
            WriteDevice(comm, Slave, parameter);
        }

        /// <summary>
        /// 指定したパラメータを指定したポートでスレーブアドレスを指定して書き込みます。 
        /// </summary>
        /// <param name="comm">送受信に使用するポート</param>
        /// <param name="slave">送信先デバイス(スレーブ)の通信アドレス</param>
        /// <param name="parameter">送信パラメータ</param>
        /// <exception cref="RalveTor.ICommunication.Exception.CommErrorException">通信エラー例外</exception>
        public void WriteDevice(ICommunication comm, int slave, IParameter parameter)
        {
            // Wraps the single parameter in an array so it takes the same filtering and grouping
            // path as a batch.
            WriteDevice(comm, slave, new[] { parameter });
        }

        /// <summary>
        /// 指定したパラメータ群を指定したポートでSlaveのスレーブアドレスを使用して書き込みます。 
        /// </summary>
        /// <param name="comm">送受信に使用するポート</param>
        /// <param name="parameters">送信するパラメータ値群</param>
        /// <exception cref="RalveTor.ICommunication.Exception.CommErrorException">通信エラー例外</exception>
        public void WriteDevice(ICommunication comm, IEnumerable<IParameter> parameters)
        {
            WriteDevice(comm, Slave, parameters);
        }

        /// <summary>
        /// 指定したパラメータ群を指定したポートでスレーブアドレスを指定して書き込みます。 
        /// </summary>
        /// <param name="comm">送受信に使用するポート</param>
        /// <param name="slave">送信先デバイス(スレーブ)の通信アドレス</param>
        /// <param name="parameters">送信するパラメータ群</param>
        /// <exception cref="RalveTor.ICommunication.Exception.CommErrorException">通信エラー例外</exception>
        public void WriteDevice(ICommunication comm, int slave, IEnumerable<IParameter> parameters)
        {
            // Parameters without a usable write code are dropped here rather than rejected, so a
            // mixed batch writes only its writable part; WriteOnlyDevice and the progress overload
            // instead refuse the whole batch.
            var writable = parameters.Where(r => r.WriteCode != null && r.WriteCode != 0x00 && ((DeviceFunction)r.WriteCode).IsWriteFunction());
            // An empty or fully read-only batch returns before any frame is built or the port is
            // touched.
            if (!writable.Any()) { return; }

            // Each entry is one frame keyed by the first reference code of its run, and each frame
            // is a separate exchange.
            foreach (var command in GetWriteCommand(slave, writable, comm.MaxDataCount))
            {
                var refCode = command.Key;
                var send = command.Value;
                var receive = CommProc(comm, send);
                // Transelate updates Parameters only when the reply's function code is one of the
                // four analog read codes; its returned list is discarded here.
                Transelate(refCode, receive);
            }
        }

        /// <summary>
        /// 指定したパラメータを指定したポートでSlaveのスレーブアドレスを使用して通信返答なしで書き込みます
        /// </summary>
        /// <param name="comm">送受信に使用するポート</param>
        /// <param name="parameter">送信するパラメータ値</param>
        /// <exception cref="RalveTor.ICommunication.Exception.CommErrorException">通信エラー例外</exception>
        public void WriteOnlyDevice(ICommunication comm, IParameter parameter)
        {
            WriteOnlyDevice(comm, Slave, new[] { parameter });
        }

        /// <summary>
        /// 指定したパラメータ群を指定したポートでSlaveのスレーブアドレスを使用して通信返答なしで書き込みます
        /// </summary>
        /// <param name="comm">送受信に使用するポート</param>
        /// <param name="parameters">送信するパラメータ値群</param>
        /// <exception cref="RalveTor.ICommunication.Exception.CommErrorException">通信エラー例外</exception>
        public void WriteOnlyDevice(ICommunication comm, IEnumerable<IParameter> parameters)
        {
            WriteOnlyDevice(comm, Slave, parameters);
        }

        /// <summary>
        /// 指定したパラメータを指定したポートでスレーブアドレスを指定して通信返答なしで書き込みます
        /// </summary>
        /// <param name="comm">送受信に使用するポート</param>
        /// <param name="slave">送信先デバイス(スレーブ)の通信アドレス</param>
        /// <param name="parameter">送信するパラメータ値</param>
        /// <exception cref="RalveTor.ICommunication.Exception.CommErrorException">通信エラー例外</exception>
        public void WriteOnlyDevice(ICommunication comm, int slave, IParameter parameter)
        {
            WriteOnlyDevice(comm, slave, new[] { parameter });
        }

        /// <summary>
        /// 指定したパラメータ群を指定したポートでスレーブアドレスを指定して通信返答なしで書き込みます
        /// </summary>
        /// <param name="comm">送受信に使用するポート</param>
        /// <param name="slave">送信先デバイス(スレーブ)の通信アドレス</param>
        /// <param name="parameters">送信するパラメータ値群</param>
        /// <exception cref="RalveTor.ICommunication.Exception.CommErrorException">通信エラー例外</exception>
        public void WriteOnlyDevice(ICommunication comm, int slave, IEnumerable<IParameter> parameters)
        {
            // Unlike WriteDevice, a single parameter without a usable write code cancels the whole
            // call silently, and nothing is sent.
            if (!parameters.All(r => r.WriteCode != null && r.WriteCode != 0x00 && ((DeviceFunction)r.WriteCode).IsWriteFunction())) { return; }

            // Frames are built before the lock is taken, so an exception from grouping leaves the
            // port untouched.
            var writeCommands = GetWriteCommand(slave, parameters, comm.MaxDataCount);

            lock (comm)
            {
                // The open state is read under the lock, so another caller's close cannot make it
                // stale, and the finally block closes the port only if this call opened it.
                var isOpend = comm.IsOpen;
                try
                {
                    if (!isOpend)
                    {
                        comm.Open();
                    }

                    foreach (var command in writeCommands)
                    {
                        // Write sends the frame without waiting for or reading a reply, so device
                        // errors are not seen here.
                        comm.Write(command.Value);

                        // Pauses 20 ms after each frame, including the last, while the lock is
                        // still held, so other callers locking the port wait out the pause too.
                        Thread.Sleep(20);
                    }
                }
                finally
                {
                    // Checking IsOpen as well avoids calling Close on a port that failed to open
                    // or was closed during the writes.
                    if (!isOpend && comm.IsOpen)
                    {
                        comm.Close();
                    }

                }
            }
        }

        /// <summary>
        /// 指定したパラメータ群を指定したポートでスレーブアドレスを指定して書き込みます。 
        /// </summary>
        /// <param name="comm">送受信に使用するポート</param>
        /// <param name="slave">送信先デバイス(スレーブ)の通信アドレス</param>
        /// <param name="parameters">送信するパラメータ群</param>
        /// <exception cref="RalveTor.ICommunication.Exception.CommErrorException">通信エラー例外</exception>
        public IEnumerable<IParameter> WriteDevice(ICommunication comm, int slave, IEnumerable<IParameter> parameters, Func<bool> getCencel, Action<int, string> progressAction)
        {
            // Returned as is when the batch is refused, so a refused call and an empty batch both
            // yield no parameters.
            IEnumerable<IParameter> result = Enumerable.Empty<IParameter>();

            // The whole batch is refused if any parameter lacks a usable write code.
            if (!parameters.All(r => r.WriteCode != null && r.WriteCode != 0x00 && ((DeviceFunction)r.WriteCode).IsWriteFunction())) { return result; }

            var writeCommands = GetWriteCommand(slave, parameters, comm.MaxDataCount);
            // Number of frames, the denominator for progress; when it is zero the loop body never
            // runs, so the division never sees zero.
            var maxCount = writeCommands.Count;
            var count = 0;
            foreach (var command in writeCommands)
            {
                // Cancellation is checked only between frames; a frame already sent is not undone,
                // and the parameters decoded so far are lost with the exception.
                if (getCencel?.Invoke() == true) { throw new OperationCanceledException(); }

                var refCode = command.Key;
                var send = command.Value;
                var receive = CommProc(comm, send);
                // Concat chains the decoded lists lazily, but each Transelate call has already run
                // and returned a list, so enumerating the result later does not resend anything.
                result = result.Concat(Transelate(refCode, receive));

                if (progressAction != null)
                {
                    // count advances only when a callback is given, since it serves nothing else.
                    count++;
                    // Reports an integer percentage of frames done plus the run's starting code;
                    // with three frames the values are 33, 66 and 100.
                    progressAction.Invoke(count * 100 / maxCount, string.Format("{0}...", refCode));
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one write frame per run of consecutive reference codes, keyed by the run's first
        /// code. A run ends at a gap in the codes or when it holds maxCount parameters, and its
        /// function code and start address come from its first parameter only, so later parameters'
        /// write codes are not consulted. With codes 100, 101, 102 and 105 and maxCount 2 the keys
        /// are 100 (two parameters), 102 (one) and 105 (one). Two parameters with the same code
        /// land in separate runs under the same key, and Dictionary.Add then throws
        /// ArgumentException.
        /// </summary>
        public IDictionary<int, byte[]> GetWriteCommand(int slave, IEnumerable<IParameter> parameters, int maxCount)
        {
            var orderedParameters = parameters.OrderBy(r => r.ReferenceCode);
            var results = new Dictionary<int, byte[]>();
            IParameter lastParam = null;
            var count = (short)0;
            var writeBuffer = new List<byte>();
            foreach (var param in orderedParameters)
            {
                // The current run is flushed before param is added when param does not continue it
                // (start code plus count differs) or when it already holds maxCount entries.
                if ((lastParam != null && lastParam.ReferenceCode + count != param.ReferenceCode) || maxCount <= count)
                {
                    var command = CreateWriteCommand(slave, (DeviceFunction)lastParam.WriteCode, lastParam.ReferenceCode, writeBuffer, count);
                    try
                    {
                        if (command.Any())
                        {
                            results.Add(lastParam.ReferenceCode, command.ToArray());
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    // Resetting lastParam makes param below start the next run.
                    lastParam = null;
                    count = 0;
                    writeBuffer.Clear();
                }

                if (lastParam == null)
                {
                    lastParam = param;
                }

                // Each parameter's Data is reversed into wire order and appended, so the buffer
                // holds the run's values in ascending code order.
                writeBuffer.AddRange(param.Data.Reverse());
                // count is a short and counts parameters, not bytes.
                count++;
            }

            // The last run is never closed inside the loop, so it is flushed here; with no
            // parameters lastParam stays null and the dictionary is empty.
            if (lastParam != null)
            {
                var funcCommand = CreateWriteCommand(slave, (DeviceFunction)lastParam.WriteCode, lastParam.ReferenceCode, writeBuffer, count);
                if (funcCommand.Any())
                {
                    results.Add(lastParam.ReferenceCode, funcCommand.ToArray());
                }
            }

            return results;
        }

        /// <summary>
        /// Lays out one write frame: slave byte, function byte, relative start address, then for
        /// the two multi-register functions a register count and a byte count, then the data. The
        /// function is replaced by GetWriteFunction(count) before it is written, and the address is
        /// made relative to that replaced function, so both depend on count.
        /// </summary>
        private IEnumerable<byte> CreateWriteCommand(int slave, DeviceFunction func, int refCode, IEnumerable<byte> datas, short count)
        {
            var result = new List<byte>();
            // Only the low byte of slave is kept.
            result.Add((byte)slave);

            func = func.GetWriteFunction(count);

            result.Add((byte)func);

            var relativeCode = func.GetRelativeCode(refCode);

            // Reversing BitConverter's output puts the address high byte first on little-endian
            // hosts; its width follows the type GetRelativeCode returns.
            result.AddRange(BitConverter.GetBytes(relativeCode).Reverse());
            if (func == DeviceFunction.MultiAnalogWrite)
            {
                result.AddRange(BitConverter.GetBytes((ushort)count).Reverse());

                // The byte count is cast to one byte, so only the low byte of count * 2 is sent;
                // with 3 registers the header continues 00 03 then 06.
                var blockCount = (byte)(count * 2);
                result.Add(blockCount);
            }
            else if (func == DeviceFunction.LargeMultiAnalogWrite)
            {
                result.AddRange(BitConverter.GetBytes((ushort)count).Reverse());

                // Here the byte count takes two bytes, so larger runs keep their full length; 200
                // registers give 00 C8 then 01 90.
                var blockCount = (short)(count * 2);
                result.AddRange(BitConverter.GetBytes(blockCount).Reverse());
            }

            // Other functions carry only slave, function, address and the data.
            result.AddRange(datas);

            return result;
        }

        /// <summary>
        /// パラメータ管理に登録されているパラメータを指定したスレーブアドレスを使用して指定したポートでデバイスから読み取ります
        /// </summary>
        /// <param name="comm">送受信に使用するポート</param>
        public IEnumerable<IParameter> ReadDevice(ICommunication comm, int slave)
        {
            // Passes no cancel check and no progress callback.
            return ReadDevice(comm, slave, null, null);
        }

        /// <summary>
        /// パラメータ管理に登録されているパラメータを指定したポートでスレーブアドレスを指定してデバイスから読み取ります
        /// </summary>
        /// <param name="comm">送受信に使用するポート</param>
        /// <param name="slave">送信先のデバイスの通信アドレス</param>
        public IEnumerable<IParameter> ReadDevice(ICommunication comm, int slave, Func<bool> getCancel, Action<int, string> progressAction)
        {
            IParameter lastParameter = null;
            // count starts at 1 because a run opened by a parameter already holds that parameter.
            var count = 1;

            var currentCount = 0;
            var readParameters = new List<Tuple<IParameter, int>>();
            // Only parameters with a read code are read, and a run uses its first parameter's read
            // code for all its registers. With codes 10, 11, 12 and 20 and MaxDataCount 2 the runs
            // are (10, 2), (12, 1) and (20, 1).
            foreach (var param in Parameters.Where((r) => r.ReadCode != null).OrderBy(r => r.ReferenceCode))
            {
                if (getCancel?.Invoke() == true) { throw new OperationCanceledException(); }

                // A new run starts at the first parameter, at a gap, or when the current run
                // already has MaxDataCount registers.
                if (lastParameter == null ||
                    lastParameter.ReferenceCode + count != param.ReferenceCode ||
                    comm.MaxDataCount <= count)
                {
                    if (lastParameter != null)
                    {
                        readParameters.Add(Tuple.Create(lastParameter, count));
                    }
                    lastParameter = param;
                    count = 1;
                }
                else
                {
                    count++;
                }
            }

            if (lastParameter != null)
            {
                readParameters.Add(Tuple.Create(lastParameter, count));
                lastParameter = null;
            }

            // Runs are collected before any frame is sent, so the appends Transelate makes to
            // Parameters cannot disturb the enumeration above.
            foreach (var readParam in readParameters)
            {
                if (getCancel?.Invoke() == true) { throw new OperationCanceledException(); }

                var readCommand = GetReadCommand(readParam.Item1, slave, readParam.Item2);
                if (readCommand != null && readCommand.Any())
                {
                    byte[] receive = null;
                    // Up to two attempts; a reply is accepted only when its first byte equals
                    // slave, and after two mismatches the run is left unchanged without any error
                    // being raised.
                    for (int i = 0; i < 2; i++)
                    {
                        receive = CommProc(comm, readCommand);

                        // Only the address byte is checked here; replies on this path are not
                        // passed through ReceiveValidate.
                        if (receive[0] == slave)
                        {
                            Transelate(readParam.Item1.ReferenceCode, receive);
                            break;
                        }

                        // Waits 50 ms before the second attempt, and also after a failed second
                        // attempt.
                        System.Threading.Thread.Sleep(50);
                    }

                    if (progressAction != null)
                    {
                        // Progress here is the running total of registers requested, not a
                        // percentage, and it advances even when both attempts failed.
                        currentCount += readParam.Item2;
                        progressAction.Invoke(currentCount, string.Format("{0}...", readParam.Item1.ReferenceCode));
                    }
                }
            }

            // Returns the live Parameters list itself, including any entries Transelate appended,
            // rather than a copy of the values read.
            return Parameters;
        }

        /// <summary>
        /// 指定したポートで指定したスレーブアドレスを使用して参照コードから指定した数のレジスタからデータを読み取ります
        /// </summary>
        /// <param name="refCode">開始位置</param>
        /// <param name="readFunc">デバイスから値を読み取る機能コード</param>
        /// <param name="slave">送信先デバイスの通信アドレス</param>
        /// <param name="count">読み取るレジスタの数</param>
        public IEnumerable<IParameter> ReadDevice(ICommunication comm, int refCode, DeviceFunction readFunc, int slave, int count)
        {
            // Reads count registers from refCode in chunks of at most MaxDataCount; with count 250
            // and MaxDataCount 100 the chunks start at refCode, refCode + 100 and refCode + 200
            // and ask for 100, 100 and 50.
            var currentCode = refCode;
            // This initial value only feeds the trace messages if the first chunk fails before the
            // loop updates it.
            var requestCount = Math.Min(comm.MaxDataCount, count);

            var resultParameters = new List<IParameter>();
            byte[] readCommand = null;
            byte[] receive = null;
            try
            {
                for (int remainCount = count; 0 < remainCount; remainCount -= comm.MaxDataCount, currentCode += comm.MaxDataCount)
                {
                    // A registered parameter at this code supplies its own read code in place of
                    // readFunc; otherwise a temporary entry built from readFunc is used and not
                    // stored.
                    var refParam = GetReferenceParameter(currentCode, readFunc);
                    requestCount = Math.Min(comm.MaxDataCount, remainCount);

                    readCommand = GetReadCommand(refParam, slave, requestCount);
                    // An empty frame, which GetReadCommand gives for a parameter without a read
                    // code, abandons the whole read and drops chunks already decoded.
                    if (readCommand == null || !readCommand.Any())
                    {
                        return Enumerable.Empty<IParameter>();
                    }

                    // リトライ処理
                    for (int retry = 0; retry < 2; retry++)
                    {
                        receive = CommProc(comm, readCommand);
                        // A length mismatch throws CommErrorException here, which ends the read
                        // through the catch blocks instead of taking a retry.
                        ReceiveValidate(requestCount, receive);

                        // A reply from another address is retried once; if both attempts mismatch,
                        // the chunk is skipped and the loop goes on with the next one.
                        if (receive != null && receive[0] == slave)
                        {
                            // Transelate returns the chunk's parameters and also stores them in
                            // Parameters.
                            resultParameters.AddRange(Transelate(currentCode, receive));
                            break;
                        }

                        System.Diagnostics.Trace.WriteLine(string.Format("★☆ DeviceNo Error -ReadDevice- Reference[{0}] Count[{1}]", currentCode, requestCount));
                        System.Diagnostics.Trace.WriteLine(string.Format("★☆   Send  :[{0}]", readCommand?.ToBinaryString()));
                        System.Diagnostics.Trace.WriteLine(string.Format("★☆ Receive :[{0}]", receive?.ToBinaryString()));

                        System.Threading.Thread.Sleep(50);
                    }
                }

                return resultParameters;
            }
            catch (CommErrorException ex)
            {
                // Logs the chunk's start code and size with the frames, then rethrows the same
                // exception object.
                System.Diagnostics.Trace.WriteLine(string.Format("★☆ Error ★☆ ReadDevice Reference[{0}] Count[{1}]", currentCode, requestCount));
                System.Diagnostics.Trace.WriteLine(string.Format("★☆   Send  :[{0}]", readCommand?.ToBinaryString()));
                System.Diagnostics.Trace.WriteLine(string.Format("★☆ Receive :[{0}]", ex.ReceiveCommand?.ToBinaryString()));
                throw ex;
            }
            catch (Exception ex)
            {
                // Same log for any other exception, printing the last reply received.
                System.Diagnostics.Trace.WriteLine(string.Format("★☆ Error ★☆ ReadDevice Reference[{0}] Count[{1}]", currentCode, requestCount));
                System.Diagnostics.Trace.WriteLine(string.Format("★☆   Send  :[{0}]", readCommand?.ToBinaryString()));
                System.Diagnostics.Trace.WriteLine(string.Format("★☆ Receive :[{0}]", receive?.ToBinaryString()));
                throw ex;
            }
        }

        /// <summary>
        /// 指定したポートで指定したスレーブアドレスを使用して参照コードから指定した数のレジスタからデータを読み取ります
        /// </summary>
        /// <param name="refCode">開始位置</param>
        /// <param name="readFunc">デバイスから値を読み取る機能コード</param>
        /// <param name="slave">送信先デバイスの通信アドレス</param>
        /// <param name="count">読み取るレジスタの数</param>
        /// <param name="collection">登録されているパラメータ群</param>
        public IEnumerable<IParameter> ReadDevice(ICommunication comm, int refCode, DeviceFunction readFunc, int slave, int count, ParameterCollection collection)
        {
            // Passes the collection's Dictionary, whose keys mark the reference codes that are
            // registered.
            return ReadDevice(comm, refCode, readFunc, slave, count, collection.Dictionary);
        }

        /// <summary>
        /// 指定したポートで指定したスレーブアドレスを使用して参照コードから指定した数のレジスタからデータを読み取ります
        /// </summary>
        /// <param name="refCode">開始位置</param>
        /// <param name="readFunc">デバイスから値を読み取る機能コード</param>
        /// <param name="slave">送信先デバイスの通信アドレス</param>
        /// <param name="count">読み取るレジスタの数</param>
        /// <param name="collection">登録されているパラメータ群</param>
        public IEnumerable<IParameter> ReadDevice(ICommunication comm, int refCode, DeviceFunction readFunc, int slave, int count, IReadOnlyDictionary<int, ParameterRecord> collection)
        {
            // Behaves like the overload without a collection, except that each chunk starts at the
            // next code present in collection and that one kind of NAK is tagged with the failing
            // code.
            var currentCode = refCode;
            var requestCount = Math.Min(comm.MaxDataCount, count);

            var resultParameters = new List<IParameter>();
            byte[] readCommand = null;
            byte[] receive = null;
            try
            {
                // 読みとり範囲に変数が設定されていない場合を考慮し、未登録の参照位置は読み飛ばす
                for (int remainCount = count; 0 < remainCount; remainCount -= comm.MaxDataCount, currentCode += comm.MaxDataCount)
                {
                    // Only the codes at the start of each chunk are skipped; once a registered
                    // code is found the chunk reads requestCount registers from it, gaps included.
                    // With keys 5, 6 and 7, refCode 0, count 10 and MaxDataCount 100, codes 0 to 4
                    // are skipped and one chunk reads 5 to 9.
                    while (!collection.ContainsKey(currentCode) && 0 < remainCount) { currentCode++; remainCount--; }
                    // Stops when the remaining range holds no registered code at all.
                    if (remainCount <= 0) { break; }

                    var refParam = GetReferenceParameter(currentCode, readFunc);
                    requestCount = Math.Min(comm.MaxDataCount, remainCount);

                    readCommand = GetReadCommand(refParam, slave, requestCount);
                    if (readCommand == null || !readCommand.Any())
                    {
                        return Enumerable.Empty<IParameter>();
                    }

                    // リトライ処理
                    for (int retry = 0; retry < 2; retry++)
                    {
                        receive = CommProc(comm, readCommand);
                        ReceiveValidate(requestCount, receive);

                        if (receive != null && receive[0] == slave)
                        {
                            resultParameters.AddRange(Transelate(currentCode, receive));
                            break;
                        }

                        System.Diagnostics.Trace.WriteLine(string.Format("★☆ DeviceNo Error -ReadDevice- Reference[{0}] Count[{1}]", currentCode, requestCount));
                        System.Diagnostics.Trace.WriteLine(string.Format("★☆   Send  :[{0}]", readCommand?.ToBinaryString()));
                        System.Diagnostics.Trace.WriteLine(string.Format("★☆ Receive :[{0}]", receive?.ToBinaryString()));

                        System.Threading.Thread.Sleep(50);
                    }
                }

                return resultParameters;
            }
            catch (CommErrorException ex)
            {
                // A NAK with error code 0x02 is given currentCode as its ReferenceCode, so the
                // caller learns which chunk start the device rejected; other errors leave that
                // property as it was.
                if (ex.ErrorType == CommErrorType.NAK
                    && ex.ErrorCode == 0x02)
                {
                    ex.ReferenceCode = currentCode;
                }

                System.Diagnostics.Trace.WriteLine(string.Format("★☆ Error ★☆ ReadDevice Reference[{0}] Count[{1}]", currentCode, requestCount));
                System.Diagnostics.Trace.WriteLine(string.Format("★☆   Send  :[{0}]", readCommand?.ToBinaryString()));
                System.Diagnostics.Trace.WriteLine(string.Format("★☆ Receive :[{0}]", ex.ReceiveCommand?.ToBinaryString()));

                throw ex;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("★☆ Error ★☆ ReadDevice Reference[{0}] Count[{1}]", currentCode, requestCount));
                System.Diagnostics.Trace.WriteLine(string.Format("★☆   Send  :[{0}]", readCommand?.ToBinaryString()));
                System.Diagnostics.Trace.WriteLine(string.Format("★☆ Receive :[{0}]", receive?.ToBinaryString()));

                throw ex;
            }
        }

        /// <summary>
        /// Throws ReadCommandError unless the reply length matches both the count the reply reports
        /// and the count that was requested.
        /// </summary>
        private void ReceiveValidate(int requestCount, byte[] receive)
        {
            // A missing reply and one shorter than four bytes fail before any header byte is read.
            if (receive == null) { throw new CommErrorException(CommErrorType.ReadCommandError, null); }
            if (receive.Length < 4) { throw new CommErrorException(CommErrorType.ReadCommandError, receive); }
            var function = (DeviceFunction)receive[1];
            var receiveCount = 0;
            // Turns the reply's length field into a register count according to the function code
            // in byte 1.
            switch (function)
            {
                // データ長が1byte扱い
                case DeviceFunction.DigitalBitRead:
                case DeviceFunction.DigitalInputRead:
                    // For these reads the length byte is used as the count directly.
                    receiveCount = receive[2];
                    break;

                // データ長が2byte扱い
                case DeviceFunction.AnalogConfigRead:
                case DeviceFunction.AnalogInputRead:
                    // One-byte length divided by two bytes per register; 06 gives 3.
                    receiveCount = (receive[2] / 2);
                    break;
                case DeviceFunction.LargeAnalogConfigRead:
                case DeviceFunction.LargeAnalogInputRead:
                    // Two-byte length at bytes 2 and 3, high byte first, divided by two; 00 C8
                    // gives 100.
                    receiveCount = BitConverter.ToInt16(new[] { receive[3], receive[2] }, 0) / 2;
                    break;

                // データ長がフリー
                case DeviceFunction.ParamConfigRead:
                case DeviceFunction.RealDataRead:
                    // Four bytes per value for these functions.
                    receiveCount = receive[2] / 4;
                    break;

                default:
                    // Any other function leaves the count at 0, so the first length check compares
                    // against GetSize(0).
                    break;
            }

            if (function.GetSize(receiveCount) != receive.Length)
            {
                throw new CommErrorException(CommErrorType.ReadCommandError, receive);
            }

            // Passing the first check but failing this one means the device answered consistently,
            // but for a different number of registers than requested.
            if (function.GetSize(requestCount) != receive.Length)
            {
                throw new CommErrorException(CommErrorType.ReadCommandError, receive);
            }
        }

        /// <summary>
        /// Returns the first entry in Parameters with this code; when none exists, the entry built
        /// from readFunc goes back to the caller only and is not added to the list.
        /// </summary>
        private IParameter GetReferenceParameter(int referenceCode, DeviceFunction readFunc)
        {
            var referenceParam = Parameters.FirstOrDefault(r => r.ReferenceCode == referenceCode);
            if (referenceParam == null)
            {
                // Parametersに存在しなかったため、読み込み専門のパラメータを生成
                referenceParam = new ParameterEntry(referenceCode, (byte)readFunc, null);
            }

            return referenceParam;
        }

        /// <summary>
        /// 指定したパラメータ、デバイス通信アドレスから読み込み用のコマンド情報文字配列を生成します。
        /// </summary>
        /// <param name="param">参照コード</param>
        /// <param name="slave">デバイス(スレーブ)通信アドレス</param>
        /// <param name="count"></param>
        /// <returns>読み込み用のコマンド情報文字配列</returns>
        public byte[] GetReadCommand(IParameter param, int slave, int count)
        {
            if (param.ReadCode == null)
            {
                // 読み込みコードが無いパラメータは空の配列を返す。
                // 呼び出し元で条件分岐によって値の設定を行う為
                return new byte[] { };
            }

            var func = (DeviceFunction)param.ReadCode;
            // Above 64 registers the two analog read codes are combined with the MultiAnalogWrite
            // bits, so 64 keeps the plain code and 65 switches; the relative address below is
            // computed from the combined code.
            if (64 < count && (func == DeviceFunction.AnalogConfigRead || func == DeviceFunction.AnalogInputRead))
            {
                func = func | DeviceFunction.MultiAnalogWrite;
            }
            var relativeCode = func.GetRelativeCode(param.ReferenceCode);

            // The frame is slave byte, function byte, relative address and a two-byte register
            // count, both reversed from BitConverter's order; only the low 16 bits of count are
            // sent.
            return new byte[]
            {
                (byte)slave,
                (byte)func
            }
            .Concat(BitConverter.GetBytes(relativeCode).Reverse().ToArray())
            .Concat(BitConverter.GetBytes((short)count).Reverse().ToArray())
            .ToArray();
        }

        /// <summary>
        /// Decodes a reply into parameters starting at refCode, one per element of GetDataSize
        /// bytes, writing each element, reversed, into the matching Parameters entry or into a new
        /// one it appends. Only the four analog read codes are decoded; any other function code
        /// returns an empty list and leaves Parameters untouched.
        /// </summary>
        public IEnumerable<IParameter> Transelate(int refCode, byte[] receive)
        {
            if (receive == null || !receive.Any())
            {
                return Enumerable.Empty<IParameter>();
            }

            var result = new List<IParameter>();

            var function = (DeviceFunction)receive[1];
            // Per-element size in bytes for the reply's function.
            var size = function.GetDataSize();

            if (function == DeviceFunction.AnalogConfigRead || function == DeviceFunction.AnalogInputRead)
            {
                var retBody = new byte[size];
                // Data starts after slave, function and the one-byte length; with size 2 and a
                // nine-byte reply the elements sit at bytes 3, 5 and 7 and land on refCode,
                // refCode + 1 and refCode + 2.
                for (int start = 3; start < receive.Length; start += size)
                {
                    // ConstrainedCopy throws ArgumentException when fewer than size bytes remain,
                    // so the reply length must be 3 plus a multiple of size.
                    Array.ConstrainedCopy(receive, start, retBody, 0, size);

                    var prm = Parameters.FirstOrDefault(r => r.ReferenceCode == refCode);
                    if (prm != null)
                    {
                        // Reverse().ToArray() gives each parameter its own array, so reusing
                        // retBody for the next element does not change stored values.
                        prm.Data = retBody.Reverse().ToArray();
                        result.Add(prm);
                    }
                    else
                    {
                        // A code without an entry gets a new one built from the reply's function
                        // code, which later reads and writes then find in Parameters.
                        var newParam = new ParameterEntry(refCode, (byte)function, null);
                        newParam.Data = retBody.Reverse().ToArray();
                        Parameters.Add(newParam);
                        result.Add(newParam);
                    }

                    // The code advances once per element, so the elements map onto consecutive
                    // codes.
                    refCode++;
                }
            }
            else if (function == DeviceFunction.LargeAnalogConfigRead || function == DeviceFunction.LargeAnalogInputRead)
            {
                var retBody = new byte[size];
                // These replies carry a two-byte length, so data starts one byte later, at 4.
                for (int start = 4; start < receive.Length; start += size)
                {
                    Array.ConstrainedCopy(receive, start, retBody, 0, size);

                    var prm = Parameters.FirstOrDefault(r => r.ReferenceCode == refCode);
                    if (prm != null)
                    {
                        prm.Data = retBody.Reverse().ToArray();
                        result.Add(prm);
                    }
                    else
                    {
                        var newParam = new ParameterEntry(refCode, (byte)function, null);
                        newParam.Data = retBody.Reverse().ToArray();
                        Parameters.Add(newParam);
                        result.Add(newParam);
                    }

                    refCode++;
                }
            }

            return result;
        }

        /// <summary>
        /// Performs one request/reply exchange under a lock on comm, which serializes it with other
        /// callers that lock the same port, including WriteOnlyDevice.
        /// </summary>
        public byte[] CommProc(ICommunication comm, byte[] command)
        {
            // An empty or null frame is returned as is without opening the port, and Transelate
            // returns nothing for it.
            if (command == null || !command.Any()) { return command; }

            lock (comm)
            {
                var isOpend = comm.IsOpen;
                try
                {
                    if (!isOpend)
                    {
                        comm.Open();
                    }

                    // Token carries a caller-supplied cancellation into the exchange; the reply is
                    // returned from inside the lock, and the finally block below still runs.
                    return comm.CommProcess(command, Token);
                }
                finally
                {
                    // The port is closed only if this call opened it, so a port the caller keeps
                    // open stays open across exchanges.
                    if (!isOpend && comm.IsOpen)
                    {
                        comm.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only when the user cancels a mismatch prompt. A model mismatch that the
        /// user accepts returns true without the address check. The prompt is shown on the
        /// panel's UI thread, or on the calling thread when the panel needs no Invoke or is not a
        /// control.
        /// </summary>
        public bool ValidateDevice(ICommunication comm, int slave, string model, IParameterPanel panel)
        {
            var control = panel as Control;
            // A control whose handle is not yet created owns no prompt: asking for its handle
            // would create it on the calling thread, which may be the communication thread.
            var owner = (control != null && control.IsHandleCreated) ? control : null;

            try
            {
                // The model is checked first and the address is read only when the model matches;
                // either read throws TimeoutException when nothing decodes, which reaches the
                // caller after Parameters is cleared.
                if (!ValidateModel(comm, slave, model))
                {
                    Func<bool> confirm = () =>
                    {
                        var result = MessageBox.Show(owner, Properties.Resources.Confirm_MismatchModel, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        return result == DialogResult.OK;
                    };
                    // control.Invoke returns the delegate's result as object, hence the cast to
                    // bool.
                    return (control != null && control.InvokeRequired) ? (bool)control.Invoke(confirm) : confirm();
                }

                if (!ValidateAddress(comm, slave))
                {
                    Func<bool> confirm = () =>
                    {
                        var result = MessageBox.Show(owner, Properties.Resources.Confirm_MismatchAddress, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        return result == DialogResult.OK;
                    };
                    return (control != null && control.InvokeRequired) ? (bool)control.Invoke(confirm) : confirm();
                }

                return true;
            }
            finally
            {
                // Runs on every exit, including exceptions, and removes every entry, both those
                // appended by the validation reads and any registered before, so the list must be
                // filled again afterwards.
                Parameters.Clear();
            }
        }

        public bool ValidateModel(ICommunication comm, int slave, string model)
        {
            var receivedParametes = new List<IParameter>();
            // Reads seven registers from 49551 with the analog config read; GetReferenceParameter
            // may substitute a registered entry's read code at that code.
            receivedParametes.AddRange(CommProc(comm, slave, 49551, DeviceFunction.AnalogConfigRead, 7));

            if (!receivedParametes.Any())
            {
                // An empty result means no reply matched slave in either attempt, or the reply was
                // not an analog read.
                throw new TimeoutException(Properties.Resources.Exception_Timeout);
            }

            // Each register's Data is reversed back to wire order and read as ASCII characters,
            // high byte first; NULs at either end of the joined text are removed.
            var deviceDataStr = new string(receivedParametes
               .Where(r => r.ReferenceCode.IsRanged(49551, 49557))
               .OrderBy(r => r.ReferenceCode)
               .SelectMany(r => Encoding.ASCII.GetChars(r.Data.Reverse().ToArray()))
               .ToArray()).Trim('\0');

            // Only the first three characters of model are compared, so model must keep at least
            // three characters after trimming NULs or Substring throws
            // ArgumentOutOfRangeException; "XYZ123" is reduced to "XYZ".
            var productDataStr = model.Trim('\0').Substring(0, 3);

            // StartsWith(string) compares culture-sensitively under the current culture.
            return deviceDataStr.StartsWith(productDataStr);
        }

        public bool ValidateAddress(ICommunication comm, int slave)
        {
            var receivedParametes = new List<IParameter>();
            // Reads one register at 40002, whose value is compared with the slave address.
            receivedParametes.AddRange(CommProc(comm, slave, 40002, DeviceFunction.AnalogConfigRead, 1));

            if (!receivedParametes.Any())
            {
                throw new TimeoutException(Properties.Resources.Exception_Timeout);
            }

            // Data holds the register reversed from wire order, so ToUInt16 on a little-endian
            // host yields the wire value: 00 05 on the wire is stored as 05 00 and reads as 5.
            var modbusAddress = BitConverter.ToUInt16(receivedParametes.FirstOrDefault().Data, 0);
            return modbusAddress == slave;
        }

        /// <summary>
        /// Makes up to two attempts at one read, accepting a reply only when its first byte equals
        /// slave and waiting 50 ms after each mismatch. Unlike the chunked ReadDevice it skips
        /// ReceiveValidate, and it returns an empty list when both attempts fail, which the
        /// validation methods turn into TimeoutException.
        /// </summary>
        private IEnumerable<IParameter> CommProc(ICommunication comm, int slave, int referenceCode, DeviceFunction func, int count)
        {
            var retryCount = 2;
            var result = new List<IParameter>();
            var referenceParam = GetReferenceParameter(referenceCode, func);
            var readCommand = GetReadCommand(referenceParam, slave, count);
            for (int retry = 0; retry < retryCount; retry++)
            {
                byte[] receive = CommProc(comm, readCommand);

                if (receive[0] == slave)
                {
                    result.AddRange(Transelate(referenceCode, receive));
                    break;
                }

                System.Threading.Thread.Sleep(50);
            }

            return result;
        }
    }
}
