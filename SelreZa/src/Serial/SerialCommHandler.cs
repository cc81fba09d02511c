using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using ChartDynoProtocol;

namespace SelreZa
{
    /// <summary>
    /// Wraps an ISerialComm: opens it, writes commands to its stream and cuts the received bytes
    /// into whole lines, which are queued and handed on through NewDataReceived. The receiver
    /// locks the queue, reads it and clears it.
    /// </summary>
    public class SerialCommHandler
    {
        public enum ConnectionType
        {
            SERIALCOM
        }

        public ConnectionType connectionType;

        public event EventHandler<string> NewConnection;
        public event EventHandler<Queue<List<byte>>> NewDataReceived;

        private readonly ISerialComm comm;
        private readonly Queue<List<byte>> lines = new Queue<List<byte>>();
        private List<byte> partLine = new List<byte>();

        /// <summary>
        /// Every caller passes HimiMode false, and lines are framed the same way in either mode.
        /// </summary>
        public SerialCommHandler(ISerialComm comm, bool HimiMode)
        {
            this.comm = comm;
        }

        public bool IsOpen
        {
            get { return comm.IsOpen; }
        }

        /// <summary>
        /// Opens the port if it is closed and announces the connection, also when the open
        /// failed, so the receiver checks IsOpen. The announcement comes from another thread, after
        /// the caller is done: MainWindow's SerialHandler setter resets its authentication to
        /// standby after Reconnect, and its NewConnection handler then arms it through the
        /// Dispatcher.
        /// </summary>
        public void Reconnect()
        {
            comm.DataReceived -= Comm_DataReceived;
            comm.DataReceived += Comm_DataReceived;
            if (!comm.IsOpen)
            {
                comm.Open();
            }
            Task.Run(() => NewConnection?.Invoke(this, comm.PortName));
        }

        /// <summary>
        /// Stops receiving and closes the port. Every caller passes false, and the flag changes
        /// nothing.
        /// </summary>
        public void Close(bool flag)
        {
            comm.DataReceived -= Comm_DataReceived;
            comm.Close();
        }

        /// <summary>
        /// Drops the queued lines and a line not yet complete.
        /// </summary>
        public void ClearBuffer()
        {
            lock (lines)
            {
                lines.Clear();
                partLine = new List<byte>();
            }
        }

        /// <summary>
        /// Writes through the port's stream, the only way that reaches the simulated board too.
        /// </summary>
        public void WriteCommand(string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            comm.BaseStream.Write(data, 0, data.Length);
        }

        public void ChangeBaudRate(int baudRate)
        {
            comm.PortBaudRate = baudRate;
        }

        private void Comm_DataReceived(object sender, DataReceivedArgs e)
        {
            lock (lines)
            {
                // A line ends at LF and keeps its CR/LF; the rest waits for the next chunk.
                foreach (byte b in e.Data)
                {
                    partLine.Add(b);
                    if (b == '\n')
                    {
                        lines.Enqueue(partLine);
                        partLine = new List<byte>();
                    }
                }
            }
            NewDataReceived?.Invoke(this, lines);
        }
    }
}
