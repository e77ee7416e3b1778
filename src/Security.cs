/*
 * Decrypts a captured packet in place and verifies it against the checksum byte in its header,
 * stepping through a 512-byte key table whose even entries seed the walk and whose odd entries
 * give each byte's adjustment. GetHash and GetHashByte derive a small pseudo-random value from the
 * clock.
 */
using System;
using System.Windows.Forms;

public static class Security
{
    // 512-byte key table; the values are supplied separately.
    public static byte[] KeyTable = new byte[512];

    /// <summary>
    /// Returns the packet's start (0, or 4 after the marker) when the checksum matches, else -1.
    /// The buffer is altered even when the check fails, and any out-of-range read ends in -1.
    /// </summary>
    public static int Decrypt(byte[] pBuffer)
    {
        try
        {
            byte PacketKey = 0, CheckSum = 0;
            int InitialOffset = GetInitialOffset(pBuffer);

            uint KeyIndex = KeyTable[pBuffer[InitialOffset + 2] * 2];
            uint Key = 0;

            // Bytes 0-1 hold the packet length, and bytes 4 up to that length are encrypted.
            short PacketSize = BitConverter.ToInt16(pBuffer, InitialOffset);

            for (int i = 4; i < PacketSize; i++)
            {
                PacketKey += pBuffer[i + InitialOffset];
                Key = KeyTable[(KeyIndex & 0x000000ff) * 2 + 1];

                // For a table value of 0x90, position 0 subtracts (0x90<<1)&0xff = 0x20 and
                // position 1 adds 0x90>>3 = 0x12.
                switch (i & 3)
                {
                    case 0:
                        pBuffer[i + InitialOffset] -= (byte)((Key << 1) & 0xff);
                        break;
                    case 1:
                        pBuffer[i + InitialOffset] += (byte)((Key >> 3) & 0xff);
                        break;
                    case 2:
                        pBuffer[i + InitialOffset] -= (byte)((Key << 2) & 0xff);
                        break;
                    case 3:
                        pBuffer[i + InitialOffset] += (byte)((Key >> 5) & 0xff);
                        break;
                }

                CheckSum += pBuffer[i + InitialOffset];

                KeyIndex += 1;
            }

            // The byte at start+3 must equal PacketKey minus CheckSum, modulo 256.
            return (pBuffer[3 + InitialOffset] == (byte)(PacketKey - CheckSum)) ? (InitialOffset) : (-1);
        }
        catch (Exception)
        {
            return -1;
        }
    }

    /// <summary>
    /// Millisecond is 0-999, so the arithmetic never overflows; 0 ms gives 2531011&gt;&gt;10 =
    /// 2471, and the mask keeps every result within 0-32767.
    /// </summary>
    public static int GetHash()
    {
        int Hash = DateTime.Now.Millisecond;

        try
        {
            Hash *= 214013;
            Hash += 2531011;
            Hash >>= 10;
            Hash &= 0x00007fff;

            return Hash;
        }
        catch (Exception e)
        {
            MessageBox.Show(e.ToString(), "Error e006", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return -1;
        }
    }

    public static byte GetHashByte()
    {
        byte Hash = 0;

        try
        {
            Hash = (byte)GetHash();

            return Hash;
        }
        catch (Exception e)
        {
            MessageBox.Show(e.ToString(), "Error e007", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return 0;
        }
    }

    /// <summary>
    /// Returns 4 when the buffer begins with a fixed 32-bit marker followed by the 16-bit value
    /// 0x74, else 0.
    /// </summary>
    private static int GetInitialOffset(Byte[] Buffer)
    {
        int Offset = 0;

        try
        { 
            unsafe
            {
                fixed (byte* Ref = Buffer)
	            {
		            if (Buffer.Length >= 6 && *(int*)Ref == 0x1f11f311 && *(Int16*)(Ref + 4) == 0x74)
                    {
                        Offset = 4;
                    }
	            }
            }
        }
        catch
        {
            Offset = 0;
        }

        return Offset;
    }
}
