/*
 * Exercises SerialCommHandler against simulated ports and checks the text lines it delivers. Each
 * test builds a handler through Connect, which routes the connection and data events into the
 * shared lines and connections lists before calling Reconnect. SerialCommMockup answers commands
 * written through the handler, while ChunkPort lets a test push raw chunks by hand. Fields splits
 * a delivered line into the values the assertions compare. xUnit creates a fresh instance for each
 * test, so both lists start empty every time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ChartDyno;
using ChartDynoProtocol;
using SelreZa.TestHelper;
using Xunit;

namespace SelreZa.Tests
{
    public class SerialTests
    {
        /// <summary>
        /// Every delivered line is stored here as ASCII text, with its line break kept, in arrival
        /// order.
        /// </summary>
        private readonly List<string> lines = new List<string>();
        private readonly List<string> connections = new List<string>();

        // Joins a handler to the port as MainWindow does; each batch is read and cleared under its lock.
        private SerialCommHandler Connect(ISerialComm port)
        {
            SerialCommHandler handler = new SerialCommHandler(port, HimiMode: false);
            handler.NewConnection += (s, e) => connections.Add(e);
            handler.NewDataReceived += (s, e) =>
            {
                lock (e)
                {
                    lines.AddRange(e.Select(l => Encoding.ASCII.GetString(l.ToArray())));
                    e.Clear();
                }
            };
            // The connection test waits for NewConnection after this call instead of checking at
            // once, so it does not count on the event having fired when Reconnect returns.
            handler.Reconnect();
            return handler;
        }

        // A line's fields as MainWindow splits them: line break trimmed, empty fields dropped.
        private static string[] Fields(string line)
        {
            // For example, "1003;\r\n" gives ["1003"], because the trailing semicolon leaves an
            // empty field that is dropped.
            return line.Trim('\r', '\n').Split(';').Where(x => !string.IsNullOrEmpty(x)).ToArray();
        }

        [Fact]
        public void NewConnectionIsAnnouncedAndCloseEndsIt()
        {
            SerialCommHandler handler = Connect(new SerialCommMockup { PortName = "COM3" });
            // SpinUntil polls for up to 2000 ms and returns false on timeout, so the test fails
            // rather than hangs.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => connections.Count == 1, 2000));
            Assert.Equal(new[] { "COM3" }, connections);
            Assert.True(handler.IsOpen);
            handler.Close(false);
            Assert.False(handler.IsOpen);
        }

        [Fact]
        public void ParameterRequestBringsTheRecordAsOneLine()
        {
            // This test and the ones after it assert right after WriteCommand, so they rely on the
            // mockup replying before the call returns.
            Connect(new SerialCommMockup()).WriteCommand("4002\r\n");
            string[] x = Fields(Assert.Single(lines));
            Assert.Equal(new[] { "1002", "SUPER DYNO 50L", "VERSION 1.17 2025", "AA", "55", "123456789012" }, x);
        }

        [Fact]
        public void PollBringsStatusAndLiveFrameAsSeparateLines()
        {
            Connect(new SerialCommMockup()).WriteCommand("4003\r\n");
            Assert.Equal(2, lines.Count);
            Assert.Equal(new[] { "1003" }, Fields(lines[0]));
            string[] x = Fields(lines[1]);
            Assert.Equal(new[] { "4001", "9500", "0" }, x.Take(3));
        }

        [Fact]
        public void StatusIsEchoedWholeInLaterFrames()
        {
            SerialCommHandler handler = Connect(new SerialCommMockup());
            handler.WriteCommand("4008;5\r\n");
            handler.WriteCommand("4003\r\n");
            handler.WriteCommand("4003\r\n");
            // One reply to 4008, then two lines per poll, so the live frames sit at indices 2 and
            // 4.
            Assert.Equal(5, lines.Count);
            Assert.Equal("1009;5\r\n", lines[0]);
            foreach (string frame in new[] { lines[2], lines[4] })
            {
                string[] x = Fields(frame);
                Assert.Equal(17, x.Length);
                // The 5 sent with 4008 shows up in both frames, so the value persists across
                // polls.
                Assert.Equal("5", x[5]);
                Assert.Equal("100", x[6]);
                Assert.Equal("100", x[16]);
            }
        }

        [Fact]
        public void LinesAreFramedAcrossChunks()
        {
            ChunkPort port = new ChunkPort();
            Connect(port);
            port.Send("4001;95");
            // The first chunk has no line break, so nothing is delivered yet. The second chunk
            // completes that line and also carries a whole second line.
            Assert.Empty(lines);
            port.Send("00;1\r\n1003;\r\n");
            Assert.Equal(new[] { "4001;9500;1\r\n", "1003;\r\n" }, lines);
        }

        [Fact]
        public void AuthenticationRefusesTheSimulatedBoxReply()
        {
            SerialCommMockup port = new SerialCommMockup();
            string challenge = Auth.GetChallengeString2("1");
            Connect(port).WriteCommand(challenge);
            Assert.Equal(2, lines.Count);
            Assert.All(lines, l => Assert.StartsWith("8001;", l));
            // As MainWindow checks it: its challenge and the first 8001 line, both without the line break.
            Assert.False(Auth.CheckReplyString(challenge.Trim(), lines[0].Trim('\r', '\n')));
            // The simulated board keeps what it sent, then what it was sent.
            Assert.Equal(lines[0] + lines[1] + challenge, Encoding.ASCII.GetString(((MemoryStream)port.BaseStream).ToArray()));
        }

        // A port that hands on whatever chunks it is given, as the real port does.
        private class ChunkPort : ISerialComm
        {
            public Stream BaseStream { get; } = new MemoryStream();
            public bool IsOpen { get; private set; }
            public string PortName { get; set; }
            public int PortBaudRate { get; set; }
            public event EventHandler<DataReceivedArgs> DataReceived;
            public void Open() => IsOpen = true;
            public void Close() => IsOpen = false;
            /// <summary>
            /// Writes are discarded, so incoming data only ever comes from Send.
            /// </summary>
            public void Write(string v)
            {
            }
            public void Send(string s) => DataReceived?.Invoke(this, new DataReceivedArgs { Data = Encoding.ASCII.GetBytes(s) });
        }
    }
}
