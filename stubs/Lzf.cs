/*
 * Stands in for the LZF compression library that ReaL.Packet calls (Lzf.lzf.Compress and
 * Decompress). Written from the LZF format: a control byte below 32 starts a run of (ctrl + 1)
 * literal bytes; any other control byte is a back reference whose top 3 bits hold the length - 2
 * (7 means one more length byte follows and is added) and whose low 5 bits, with the next byte,
 * hold the distance - 1 (up to 8192). A reference may overlap the bytes it produces.
 */
namespace Lzf
{
    public static class lzf
    {
        const int HLOG = 14;
        const int MAX_LIT = 1 << 5;
        const int MAX_OFF = 1 << 13;
        const int MAX_REF = (1 << 8) + (1 << 3);

        /// <summary>
        /// Compresses inputLength bytes of input into output. Returns the compressed size, or 0
        /// when it does not fit in outputLength bytes.
        /// </summary>
        public static int Compress(byte[] input, int inputLength, byte[] output, int outputLength)
        {
            int[] hashTable = new int[1 << HLOG];
            int ip = 0;
            int op = 0;
            int lit = 0;
            int litStart = op++;

            while (ip < inputLength)
            {
                int len = 0;
                int off = 0;
                if (ip + 2 < inputLength)
                {
                    uint v = (uint)((input[ip] << 16) | (input[ip + 1] << 8) | input[ip + 2]);
                    int h = (int)((v * 2654435761u) >> (32 - HLOG));
                    int r = hashTable[h] - 1;
                    hashTable[h] = ip + 1;
                    off = ip - r - 1;
                    if (r >= 0 && off < MAX_OFF
                        && input[r] == input[ip] && input[r + 1] == input[ip + 1] && input[r + 2] == input[ip + 2])
                    {
                        int maxLen = System.Math.Min(inputLength - ip, MAX_REF);
                        len = 3;
                        while (len < maxLen && input[r + len] == input[ip + len])
                            len++;
                    }
                }

                if (len == 0)
                {
                    if (op + 1 > outputLength)
                        return 0;
                    output[op++] = input[ip++];
                    if (++lit == MAX_LIT)
                    {
                        output[litStart] = (byte)(MAX_LIT - 1);
                        lit = 0;
                        litStart = op++;
                    }
                    continue;
                }

                if (lit > 0)
                    output[litStart] = (byte)(lit - 1);
                else
                    op--;
                if (op + 4 > outputLength)
                    return 0;
                int code = len - 2;
                if (code < 7)
                {
                    output[op++] = (byte)((code << 5) | (off >> 8));
                }
                else
                {
                    output[op++] = (byte)((7 << 5) | (off >> 8));
                    output[op++] = (byte)(code - 7);
                }
                output[op++] = (byte)off;
                ip += len;
                lit = 0;
                litStart = op++;
            }

            if (lit > 0)
                output[litStart] = (byte)(lit - 1);
            else
                op--;
            if (op > outputLength)
                return 0;
            return op;
        }

        /// <summary>
        /// Decompresses inputLength bytes of input into output. Returns the decompressed size, or 0
        /// when the data is damaged or does not fit in outputLength bytes.
        /// </summary>
        public static int Decompress(byte[] input, int inputLength, byte[] output, int outputLength)
        {
            int ip = 0;
            int op = 0;
            while (ip < inputLength)
            {
                int ctrl = input[ip++];
                if (ctrl < 32)
                {
                    int count = ctrl + 1;
                    if (ip + count > inputLength || op + count > outputLength)
                        return 0;
                    System.Array.Copy(input, ip, output, op, count);
                    ip += count;
                    op += count;
                    continue;
                }

                int len = ctrl >> 5;
                if (len == 7)
                {
                    if (ip >= inputLength)
                        return 0;
                    len += input[ip++];
                }
                len += 2;
                if (ip >= inputLength)
                    return 0;
                int r = op - ((ctrl & 0x1f) << 8) - input[ip++] - 1;
                if (r < 0 || op + len > outputLength)
                    return 0;
                for (int i = 0; i < len; i++)
                    output[op++] = output[r++];
            }
            return op;
        }
    }
}
