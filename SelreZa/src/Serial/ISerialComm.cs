using System;
using System.IO;
using SelreZa;

namespace ChartDynoProtocol
{
    /// <summary>
    /// A serial link to the dyno box: the real port (ReliableSerialPort) or the simulated board
    /// (SerialCommMockup). Received bytes arrive through DataReceived in chunks of any length.
    /// </summary>
    public interface ISerialComm
    {
        Stream BaseStream { get; }
        bool IsOpen { get; }
        string PortName { get; set; }
        int PortBaudRate { get; set; }
        event EventHandler<DataReceivedArgs> DataReceived;
        void Open();
        void Close();
        void Write(string v);
    }
}
