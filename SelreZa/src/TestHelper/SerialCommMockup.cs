/*
 * Implements ISerialComm without a port. BaseStream is a MockStream built with OnDataReceived, so
 * replies that the stream produces on writes come back as this object's DataReceived. Open and
 * Close only toggle IsOpen. Write(string) ignores its argument, so data reaches the stream only
 * through BaseStream.
 */
using SelreZa.Serial;
using System;
using System.IO;
using System.IO.Ports;
using ChartDynoProtocol;
using SelreZa.TestHelper;

namespace SelreZa.TestHelper
{
    internal class SerialCommMockup : ISerialComm
    {
        public SerialCommMockup()
        {
            mem = new MockStream(OnDataReceived);
        }

        public string PortName { get => name; set => name = value; }
        public int PortBaudRate { get => baud; set => baud = value; }
        public bool IsOpen { get => isopen; }
        public Stream BaseStream { get => mem; }
        private bool isopen = false;
        private int baud = 0;
        private string name;
        private MockStream mem;

        public event System.EventHandler<DataReceivedArgs> DataReceived;

        public void Close()
        {
            isopen = false;
        }

        public void Open()
        {
            isopen = true;
        }

        public void Write(string v)
        {
        }

        /// <summary>
        /// The sender is replaced with this object.
        /// </summary>
        private void OnDataReceived(object sender, DataReceivedArgs e)
        {
            // Pass the data up to the SerialComm level
            DataReceived?.Invoke(this, e);
        }
    }
}
