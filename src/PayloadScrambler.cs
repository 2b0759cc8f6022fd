internal static class PayloadScrambler
{
    public static byte[] Scramble(byte[] key, byte[] bytes)
    {
        byte s = key[1];
        int n = bytes.Length;
        byte c = (byte)(n + 11 ^ s + 7);
        uint i = (key[0] | (uint)key[2] << 8) + ((uint)c << 3);
        ushort m = 0;

        for (int j = 0; j < n; ++j)
        {
            if ((j & 1) == 0)
            {
                i = i * 214013 + 2531011;
                m = (ushort)(i >> 16);
            }

            byte r = (byte)m;
            m >>= 8;

            byte b = bytes[j];
            bytes[j] = (byte)(b ^ s ^ c + 3 ^ r);
            c = b;
        }
        return bytes;
    }
}
