/*
 * Extends SerialPort so that incoming bytes are delivered through its own DataReceived event, fed
 * by a continuous asynchronous read loop on BaseStream instead of the base class's event. Open
 * opens the port and starts the loop. Each completed read copies exactly the received bytes into a
 * new array and raises the event, then issues the next read while the port is open. Close first
 * strips the handlers registered under the base class's DataReceived event key, then closes and
 * disposes the port.
 */
using ChartDynoProtocol;
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Reflection;

namespace SelreZa.Serial;

public class ReliableSerialPort : SerialPort, ISerialComm
{
    public delegate void DataReceivedEventHandler(object sender, DataReceivedArgs e);

    Stream ISerialComm.BaseStream => BaseStream;

    bool ISerialComm.IsOpen => IsOpen;

    string ISerialComm.PortName { get => PortName; set => PortName = value; }

    int ISerialComm.PortBaudRate { get => BaudRate; set => BaudRate = value; }

    public ReliableSerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
    {
        PortName = portName;
        BaudRate = baudRate;
        DataBits = dataBits;
        Parity = parity;
        StopBits = stopBits;
        Handshake = Handshake.None;
        DtrEnable = true;
        NewLine = Environment.NewLine;
        ReceivedBytesThreshold = 1024;
        WriteTimeout = 100;
    }

    private void RemoveDataReceiveEvent(SerialPort port)
    {
        // http://stackoverflow.com/a/10708657
        FieldInfo eventGetter = typeof(SerialPort).GetField("DataReceived", BindingFlags.Static | BindingFlags.NonPublic);
        // The base class keeps its event key in a non-public static field; if that field is not
        // found, no handlers are removed.
        if (eventGetter != null)
        {
            PropertyInfo eventsProp = port.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance);
            object eventKey = eventGetter.GetValue(port);
            EventHandlerList eventHandlerList = (EventHandlerList)eventsProp.GetValue(port, null);
            eventHandlerList.RemoveHandler(eventKey, eventHandlerList[eventKey]);
        }
    }

    /// <summary>
    /// Because this hides Close rather than overriding it, the handler removal and disposal only
    /// run when the call is made through a ReliableSerialPort reference.
    /// </summary>
    public new void Close()
    {
        RemoveDataReceiveEvent(this);
        base.Close();
        base.Dispose();
    }

    /// <summary>
    /// Any exception from opening or starting the loop is caught and dropped, so callers must check
    /// IsOpen to learn whether the port opened.
    /// </summary>
    public new void Open()
    {
        try
        {
            base.Open();
            ContinuousRead();
        }
        catch { }
    }

    void ContinuousRead()
    {
        // https://stackoverflow.com/a/12813968
        byte[] buffer = new byte[4096]; // approx. 4 kB
        // One buffer serves every read, because the next read only begins inside the callback
        // after EndRead completes.
        Action kickoffRead = null;
        kickoffRead = delegate
        {
            BaseStream.BeginRead(buffer, 0, buffer.Length, delegate (IAsyncResult ar)
            {
                try
                {
                    if (IsOpen)
                    {
                        int actualLength = BaseStream.EndRead(ar);
                        // The data is copied out because the next read reuses the buffer; a
                        // 37-byte read yields a 37-byte array.
                        byte[] received = new byte[actualLength];
                        Buffer.BlockCopy(buffer, 0, received, 0, actualLength);
                        OnDataReceived(received);
                    }
                }
                catch (System.Exception)
                {
                }
                // The loop keeps going after a failed read as long as the port is open, and ends
                // once it is closed.
                if (IsOpen) {
                    kickoffRead();
                }

            }, null);
        };
        if (IsOpen)
        {
            kickoffRead();
        }
    }

    public event EventHandler<DataReceivedArgs> DataReceived;

    public virtual void OnDataReceived(byte[] data)
    {
        // The local copy keeps the check and the call on the same delegate even if a handler
        // unsubscribes in between.
        EventHandler<DataReceivedArgs> handler = DataReceived;
        if (handler != null)
        {
            handler(this, new DataReceivedArgs { Data = data });
        }
    }

    void ISerialComm.Write(string v) => Write(v);
}
