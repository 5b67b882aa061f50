/*
 * Exchanges ASCII commands and replies with instruments over one serial port, with each operation
 * serialized by a single lock. Both TransactData overloads send through Send, which opens the port
 * if needed and discards stale input, then read byte by byte through ReadByte, which turns a read
 * timeout into -1. The two-argument form returns the first non-blank CR-terminated line before one
 * overall deadline. The four-argument form gathers raw bytes until the line goes quiet for
 * silenceMs or MaxReply characters are read. SendData writes without discarding input or reading.
 */
using System;
using System.IO.Ports;
using System.Text;

namespace GalnoNex.Infrastructure.Interface.DataProviders
{
    /// <summary>
    /// IDataProvider over a serial port ("COM" + port, 8N1). Replies are CR-terminated lines.
    /// Every exchange holds a lock, so several devices and threads may share one provider.
    /// The port opens on first use if Open was not called.
    /// </summary>
    public class SerialDataProvider : IDataProvider, IDisposable
    {
        /// <summary>
        /// Ends the silence-based read even when a device never goes quiet.
        /// </summary>
        private const int MaxReply = 65536;
        private readonly SerialPort _port;
        private readonly object _sync = new object();

        public SerialDataProvider(int comPort, int baudRate = 19200)
        {
            COMPort = comPort;
            _port = new SerialPort("COM" + comPort, baudRate, Parity.None, 8, StopBits.One);
            _port.Encoding = Encoding.ASCII;
            // A blocked write throws after 2 seconds instead of holding the lock.
            _port.WriteTimeout = 2000;
        }

        public int COMPort { get; private set; }
        public string Name { get { return _port.PortName; } }
        public bool IsOpen { get { return _port.IsOpen; } }

        public void Open()
        {
            lock (_sync) if (!_port.IsOpen) _port.Open();
        }

        public void Close()
        {
            lock (_sync) if (_port.IsOpen) _port.Close();
        }

        public void Dispose()
        {
            Close();
            _port.Dispose();
        }

        public string TransactData(string command, int timeout)
        {
            lock (_sync)
            {
                Send(command, true);
                // One deadline covers the whole reply: with timeout 500 and 300 ms already spent,
                // the next read waits at most 200.
                DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeout);
                StringBuilder line = new StringBuilder();
                while (true)
                {
                    int b = ReadByte((int)(deadline - DateTime.UtcNow).TotalMilliseconds);
                    // Once the deadline has passed, ReadByte returns -1 at once and this throws.
                    if (b < 0)
                        throw new TimeoutException("No reply from " + Name + " to " + command.Trim());
                    // CR ends a line and a blank one is dropped. With bytes "\r\n23.5\r", the
                    // first CR resets, and "\n23.5" is returned as "23.5".
                    if (b != '\r')
                        line.Append((char)b);
                    else if (line.ToString().Trim().Length > 0)
                        return line.ToString().Trim('\n', '\0');
                    else
                        line.Length = 0;
                }
            }
        }

        public string TransactData(string command, int timeout, bool throwOnTimeout, int silenceMs)
        {
            lock (_sync)
            {
                Send(command, true);
                StringBuilder reply = new StringBuilder();
                // Only the first byte gets the full timeout; each later one gets silenceMs, so
                // quiet marks the end.
                int b = ReadByte(timeout);
                if (b < 0)
                {
                    if (throwOnTimeout)
                        throw new TimeoutException("No reply from " + Name + " to " + command.Trim());
                    return "";
                }
                // Bytes are kept as received, CR and LF included, unlike the line-based overload.
                while (b >= 0 && reply.Length < MaxReply)
                {
                    reply.Append((char)b);
                    b = ReadByte(silenceMs);
                }
                return reply.ToString();
            }
        }

        public void SendData(string command)
        {
            lock (_sync) Send(command, false);
        }

        /// <summary>
        /// Transactions discard pending input so a late reply to an earlier command is not read as
        /// this one's.
        /// </summary>
        private void Send(string command, bool discardStale)
        {
            if (!_port.IsOpen)
                _port.Open();
            if (discardStale)
                _port.DiscardInBuffer();
            _port.Write(command);
        }

        /// <summary>One byte, or -1 when none arrives within ms.</summary>
        private int ReadByte(int ms)
        {
            // A spent deadline gives -1 without a port call.
            if (ms <= 0)
                return -1;
            // Set on each call because callers pass different waits.
            _port.ReadTimeout = ms;
            try { return _port.ReadByte(); }
            catch (TimeoutException) { return -1; }
        }
    }
}
