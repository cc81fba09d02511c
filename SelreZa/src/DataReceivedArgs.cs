/*
 * Event arguments that carry a received block of bytes as Data.
 */
using System;
namespace SelreZa
{
    public class DataReceivedArgs : EventArgs
    {
        public byte[] Data { get; set; }
    }
}
