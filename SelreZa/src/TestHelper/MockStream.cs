using System;
using System.IO;
using System.Text;
using ChartDynoProtocol;

namespace SelreZa.TestHelper
{
    /// <summary>
    /// Simulated board stream. Each write is scanned for request codes. Every reply is raised
    /// through the callback and also appended to this stream's own buffer, and the written bytes
    /// are appended after the replies.
    /// </summary>
    internal class MockStream : MemoryStream
    {
        private readonly EventHandler<DataReceivedArgs> _dataReceived;
        private string status;
        private int speed = 0;
        private int rpm = 0;

        public MockStream(EventHandler<DataReceivedArgs> dataReceived)
        {
            _dataReceived = dataReceived;
        }
        /// <summary>
        /// Process command
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        public override void Write(byte[] buffer, int offset, int count)
        {
            // Extract data from buffer
            string data = Encoding.UTF8.GetString(buffer, offset, count);
            var ms = "";

            // Contains is used rather than an exact match, so one write carrying several codes
            // gets one reply per code, in the order version, status, data, challenge.
            if (data.Contains("4002"))
            {
                ms = "1002" + ";" + "SUPER DYNO 50L;VERSION 1.17 2025;AA;55;123456789012\r\n";
                var reply1 = Encoding.UTF8.GetBytes(ms);

                // Simulate receiving the data
                _dataReceived?.Invoke(this, new DataReceivedArgs { Data =  reply1});
                // Write to the actual stream
                base.Write(reply1, 0, reply1.Length);
            }

            if (data.Contains("4008"))
            {
                // Split the data by semicolon
                string[] parts = data.Split(';');
                // A 4008 request without a second field gets no reply and leaves the stored status
                // unchanged.
                if (parts.Length >= 2)
                {
                    string val = parts[1].Trim();
                    // The status is kept so later 4001 data frames can echo it in their sixth
                    // field.
                    status = val;

                   ms = "1009" + ";" + status + "\r\n";
                    var reply1 = Encoding.UTF8.GetBytes(ms);

                    // Simulate receiving the data
                    _dataReceived?.Invoke(this, new DataReceivedArgs { Data =  reply1});
                    // Write to the actual stream
                    base.Write(reply1, 0, reply1.Length);
                }

            }
            if (data.Contains("4003"))
            {
                 ms = "1003" + ";" + "\r\n";
                var reply1 = Encoding.UTF8.GetBytes(ms);

                // Simulate receiving the data
                _dataReceived?.Invoke(this, new DataReceivedArgs { Data =  reply1});
                // Write to the actual stream
                base.Write(reply1, 0, reply1.Length);

                // This runs once, so each 4003 request yields exactly one data frame.
                for (int i = 0; i < 1; i++)
                {

                    // Speed drops by 500 per frame and is reset to 10000 once it falls below 2000.
                    // From the start value of 0 the frames read 9500, 9000, … 1500, then 9500
                    // again.
                    if (speed < 2000)
                    {
                        speed = 10000;
                    }
                    // Rpm counts up by one per frame and goes back to 1000 once it passes 5000.
                    if (rpm > 5000)
                    {
                        rpm = 1000;
                    }

                    // "speed -= 500" yields the already reduced value, while "rpm++" yields the
                    // value before the increment.
                    ms = $"4001;{speed -= 500};{rpm++};0;0;{status};100;0;0;0;0;0;0;0;0;0;100" + "\r\n";
                    var reply = Encoding.UTF8.GetBytes(ms);

                    // Simulate receiving the data
                    _dataReceived?.Invoke(this, new DataReceivedArgs { Data =  reply});
                    // Write to the actual stream
                    base.Write(reply, 0, reply.Length);
                }
            }
            // Challenge/response logic
            if (data.Contains("8001"))
            {
                // Split the data by semicolon
                string[] parts = data.Split(';');

                // The challenge payload is the second field after splitting on semicolons.
                if (parts.Length >= 2)
                {
                    string cmd = parts[0];
                    string pl = parts[1];
                    string replyToChallenge = ChartDyno.Auth.CreateReplyString(pl);
                    var reply1 = Encoding.UTF8.GetBytes(replyToChallenge);
                    // Simulate receiving the data
                    _dataReceived?.Invoke(this, new DataReceivedArgs { Data =  reply1});
                    // Write to the actual stream
                    base.Write(reply1, 0, reply1.Length);

                    string challenge = ChartDyno.Auth.GetChallengeString2("1");
                    var reply = Encoding.UTF8.GetBytes(challenge);
                    // Simulate receiving the data
                    _dataReceived?.Invoke(this, new DataReceivedArgs { Data =  reply});
                    // Write to the actual stream
                    base.Write(reply, 0, reply.Length);

                }
                else
                {
                    Console.WriteLine("Invalid input format. Expected 'CMD;payload'");
                }
            }

            // Write internal buffer
            base.Write(buffer, offset, count);
        }
    }
}
