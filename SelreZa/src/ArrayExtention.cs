using System.Collections.Generic;

namespace ArrayExtention
{
    /// <summary>
    /// Reads a binary packet from the front of a byte list: each pop returns the next field and
    /// removes its bytes, so fields are read in packet order.
    /// </summary>
    public static class ByteListExtention
    {
        public static int popInt8(this List<byte> data)
        {
            int value = data[0];
            data.RemoveAt(0);
            return value;
        }

        /// <summary>
        /// Two bytes, high byte first.
        /// </summary>
        public static int popInt16(this List<byte> data)
        {
            int value = (data[0] << 8) | data[1];
            data.RemoveRange(0, 2);
            return value;
        }
    }
}
