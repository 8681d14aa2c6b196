namespace RM.Product.Model.Client
{
    /// <summary>
    /// Turns the licence code's symbols into bits and bits into bytes, most significant bit first:
    /// 48 symbols of 5 bits give 240 bits, which give 30 bytes.
    /// </summary>
    internal static class BitPacker
    {
        private const int BitsPerSymbol = 5;

        /// <summary>
        /// The low 5 bits of each value, so {1, 2} gives 00001 00010.
        /// </summary>
        public static bool[] UnpackBits(int[] values)
        {
            var bits = new bool[values.Length * BitsPerSymbol];
            for (int ix = 0; ix < bits.Length; ix++)
            {
                int shift = BitsPerSymbol - 1 - ix % BitsPerSymbol;
                bits[ix] = ((values[ix / BitsPerSymbol] >> shift) & 1) == 1;
            }
            return bits;
        }

        /// <summary>
        /// Each run of 8 bits becomes one byte; bits left over that do not fill a byte are dropped.
        /// </summary>
        public static byte[] PackBits(bool[] bits)
        {
            var bytes = new byte[bits.Length / 8];
            for (int ix = 0; ix < bytes.Length * 8; ix++)
            {
                if (bits[ix])
                    bytes[ix / 8] |= (byte)(0x80 >> (ix % 8));
            }
            return bytes;
        }
    }
}
