/*
 * Computes CRC-32 checksums: a 256-entry lookup table is built once, on first use of the class,
 * and GetCrc32 folds each byte through it.
 */
namespace com.norriria.gameworks
{
    /// <summary>
    /// Standard CRC-32 (reflected polynomial 0xEDB88320, start and final xor 0xFFFFFFFF), as an
    /// int: "123456789" gives 0xCBF43926.
    /// </summary>
    public static class CRC32
    {
        private static readonly uint[] table = BuildTable();

        private static uint[] BuildTable()
        {
            uint[] t = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                {
                    // Eight shift-and-xor rounds give one byte's remainder, so the main loop needs
                    // one lookup per byte.
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                t[i] = c;
            }
            return t;
        }

        public static int GetCrc32(byte[] data)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
            {
                crc = table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            // Results of 0x80000000 and above wrap to negative ints; an empty array gives 0.
            return unchecked((int)(crc ^ 0xFFFFFFFFu));
        }
    }
}
