/// <summary>
/// Implements LZF-style compression. compress hashes three-byte sequences into a table of recent
/// positions and emits literal runs or back references to earlier matching bytes, and decompress
/// replays those tokens. A literal run is a control byte below 32 holding the count minus 1,
/// followed by that many bytes. A back reference packs the match length minus 2 into the top three
/// bits, where 7 means an extra length byte follows, plus a 13-bit distance minus 1. Both methods
/// return bytes written.
/// </summary>
public class lzf
{
    /// <summary>
    /// There are 16384 slots; hash_function masks with HASH_SIZE - 1, so this must stay a power of
    /// two.
    /// </summary>
    private const int HASH_SIZE = (1 << 14);
    /// <summary>
    /// Literal runs are flushed at 32 bytes, the most that a 5-bit count-minus-one can describe.
    /// </summary>
    private const int MAX_LITERAL = (1 << 5);
    /// <summary>
    /// References reach at most 8192 bytes back, the range of 13 offset bits.
    /// </summary>
    private const int MAX_OFF = (1 << 13);
    /// <summary>
    /// The longest match is 264 bytes: 2 implied, plus 7 in the control byte, plus 255 in the extra
    /// length byte.
    /// </summary>
    private const int MAX_REF = ((1 << 8) + (1 << 3));

    public lzf() { }

    /// <summary>
    /// first packs the bytes at inPos and inPos+1; next then shifts in the byte at inPos+2, so the
    /// low 24 bits are the three bytes starting at inPos.
    /// </summary>
    private static int first(byte[] in_data, int inPos)
    {
        return (in_data[inPos] << 8) + (in_data[inPos + 1] & 0xffff);
    }

    private static int next(int v, byte[] in_data, int inPos)
    {
        return (v << 8) + (in_data[inPos + 2] & 0xffff);
    }

    private static int hash_function(int h)
    {
        return ((h * 184117) >> 9) & (HASH_SIZE - 1);
    }

    public static int compress(byte[] in_data, int inLen, byte[] out_data, int outBufferSize)
    {
        // The table is fresh and all zero on each call. Because 0 means an empty slot, input
        // position 0 is never used as a match source (reference > 0 below).
        int[] htab = new int[HASH_SIZE];
        int inPos = 0;
        int outPos = 0;

        int literalLen = 0;

        int hval = first(in_data, inPos);
        while (true)
        {
            // Matches are searched only while at least five bytes remain; the bytes near the end
            // go out as literals.
            if (inPos < inLen - 4)
            {
                hval = next(hval, in_data, inPos);
                int hslot = hash_function(hval);
                int reference = htab[hslot];	/* index to hash table */
                htab[hslot] = inPos;			/* update hash table */

                // backOff is the distance minus 1, the form stored in the output. A hash collision
                // is rejected by comparing the three bytes directly.
                int backOff = inPos - reference - 1;
                if (backOff < MAX_OFF && reference > 0
                    && in_data[reference + 2] == in_data[inPos + 2]
                    && in_data[reference + 1] == in_data[inPos + 1]
                    && in_data[reference] == in_data[inPos])
                {
                    /* match found at *reference */

                    /* find maximum length of matching */
                    int maxLen = inLen - inPos - 2;
                    maxLen = maxLen > MAX_REF ? MAX_REF : maxLen;
                    int len = 3;
                    while (len < maxLen && in_data[reference + len] == in_data[inPos + len])
                    {
                        ++len;
                    }
                    len -= 2;

                    // Pending literals are written before the reference so the decoder sees them
                    // in input order. Negating literalLen makes the loop copy the bytes from inPos
                    // - literalLen to inPos - 1.
                    if (literalLen != 0)
                    {
                        out_data[outPos++] = (byte)(literalLen - 1);
                        literalLen = -literalLen;
                        do
                        {
                            out_data[outPos++] = in_data[inPos + literalLen];
                        }
                        while (++literalLen != 0);
                    }

                    // Example: a 5-byte match 10 bytes back gives len 3 and backOff 9, producing
                    // 0x60 then 0x09.
                    if (len < 7)
                    {
                        out_data[outPos++] = (byte)((backOff >> 8) + (len << 5));
                    }
                    else
                    {
                        out_data[outPos++] = (byte)((backOff >> 8) + (7 << 5));
                        out_data[outPos++] = (byte)(len - 7);
                    }

                    out_data[outPos++] = (byte)backOff;

                    // Advances to two bytes before the match end, hashes those two positions and
                    // steps over them, ending just past the match.
                    inPos += len;
                    hval = first(in_data, inPos);
                    hval = next(hval, in_data, inPos);
                    htab[hash_function(hval)] = inPos++;
                    hval = next(hval, in_data, inPos);
                    htab[hash_function(hval)] = inPos++;
                    continue;
                }
            }
            else if (inPos == inLen)
                break;

            /* one more literal byte we must copy */
            ++inPos;
            literalLen++;

            if (literalLen >= MAX_LITERAL)
            {
                out_data[outPos++] = (byte)(literalLen - 1);
                literalLen = -literalLen;
                do
                {
                    out_data[outPos++] = in_data[inPos + literalLen];
                }
                while (++literalLen != 0);
            }
        }

        if (literalLen != 0)
        {
            out_data[outPos++] = (byte)(literalLen - 1);
            literalLen = -literalLen;
            do
            {
                out_data[outPos++] = in_data[inPos + literalLen];
            }
            while (++literalLen != 0);
        }

        return outPos;
    }

    /// <summary>
    /// Decodes tokens while fewer than outLen bytes have been written, so the caller must know the
    /// uncompressed size. An ArgumentException is thrown when a token would read past the input or
    /// write past out_data.
    /// </summary>
    public static int decompress(byte[] in_data, int inLen, byte[] out_data, int outLen)
    {
        int inPos = 0;
        int outPos = 0;
        int inEnd = System.Math.Min(inLen, in_data.Length);
        int outEnd = out_data.Length;
        do
        {
            if (inPos >= inEnd)
                throw new System.ArgumentException("Invalid compressed data");
            int ctrl = (in_data[inPos++] & 0xff);
            if (ctrl < (1 << 5)) /* literal run */
            {
                if (inPos + ctrl >= inEnd || outPos + ctrl >= outEnd)
                    throw new System.ArgumentException("Invalid compressed data");
                ctrl += inPos;
                do
                {
                    out_data[outPos++] = in_data[inPos];
                }
                while (inPos++ < ctrl);
            }
            else /* back reference */
            {
                // Mirrors the encoder: for control 0x60 followed by 0x09, len becomes 3 and ctrl
                // ends at -10.
                int len = ctrl >> 5;
                ctrl = -((ctrl & 0x1f) << 8) - 1;
                if (len == 7)
                {
                    if (inPos >= inEnd)
                        throw new System.ArgumentException("Invalid compressed data");
                    len += (in_data[inPos++] & 0xff);
                }
                if (inPos >= inEnd)
                    throw new System.ArgumentException("Invalid compressed data");
                ctrl -= (in_data[inPos++] & 0xff);

                /* copy reference */
                len += outPos + 2;

                // len now marks where the copy ends. The check rejects distances before the start
                // of the output and ends beyond out_data.
                if (outPos + ctrl < 0 || len > outEnd)
                    throw new System.ArgumentException("Invalid compressed data");

                // Copying forward one byte at a time lets a reference overlap its own output, so a
                // distance of 1 with length 5 repeats the last byte. Every reference is at least 3
                // bytes, so two bytes are copied before the loops.
                out_data[outPos] = out_data[outPos++ + ctrl];
                out_data[outPos] = out_data[outPos++ + ctrl];

                while (outPos < len - 8)
                {
                    out_data[outPos] = out_data[outPos++ + ctrl];
                    out_data[outPos] = out_data[outPos++ + ctrl];
                    out_data[outPos] = out_data[outPos++ + ctrl];
                    out_data[outPos] = out_data[outPos++ + ctrl];
                    out_data[outPos] = out_data[outPos++ + ctrl];
                    out_data[outPos] = out_data[outPos++ + ctrl];
                    out_data[outPos] = out_data[outPos++ + ctrl];
                    out_data[outPos] = out_data[outPos++ + ctrl];
                }
                while (outPos < len)
                    out_data[outPos] = out_data[outPos++ + ctrl];
            }
        }
        while (outPos < outLen);

        return outPos;
    }
}
