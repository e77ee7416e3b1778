/*
 * Checks Security.Decrypt against packets built by Game.Encrypt, and GetHash against its formula.
 * The assembly attribute runs tests one at a time, since both test classes set the static
 * Security.KeyTable.
 */
using System;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SecurityTests
{
    /// <summary>
    /// 512 bytes, as Encrypt reads up to index 255 * 2 + 1 = 511.
    /// </summary>
    public static byte[] Table = Enumerable.Range(0, 512).Select(x => (byte)(x * 37 + 11)).ToArray();

    [Fact]
    public void DecryptGivesPlainBytesAndStartOrMinusOne()
    {
        Security.KeyTable = Table;
        byte[] Plain = { 0x1A, 0x00, 0x01, 0x00, 0x64, 0x00, 0x00, 0x00, 0x07, 0x00, 0x00, 0x00, 0x41 };
        byte[] Packet = Game.Encrypt(Plain, Table, 0x35);

        // Decrypt works in place, so each case gets a copy and Packet stays encrypted.
        byte[] Buffer = (byte[])Packet.Clone();
        Assert.Equal(0, Security.Decrypt(Buffer));
        Assert.Equal(Plain, Buffer.Skip(4).ToArray());

        // Behind the marker a packet of size 0x74 starts at 4.
        byte[] Marked = BitConverter.GetBytes(0x1f11f311).Concat(Game.Encrypt(new byte[0x70], Table, 9)).ToArray();
        Assert.Equal(4, Security.Decrypt(Marked));
        Assert.Equal(new byte[0x70], Marked.Skip(8).ToArray());

        byte[] Wrong = (byte[])Packet.Clone();
        Wrong[3] ^= 0x01;
        Assert.Equal(-1, Security.Decrypt(Wrong));

        // Size says 17 bytes but only 16 are given, so Decrypt returns -1.
        Assert.Equal(-1, Security.Decrypt(Packet.Take(Packet.Length - 1).ToArray()));
    }

    [Fact]
    public void GetHashFollowsItsFormula()
    {
        // Covers seeds 0 to 999; GetHash passes if it matches any of them.
        int[] Hashes = Enumerable.Range(0, 1000).Select(x => ((x * 214013 + 2531011) >> 10) & 0x7fff).ToArray();

        Assert.Contains(Security.GetHash(), Hashes);
        Assert.Contains(Security.GetHashByte(), Hashes.Select(x => (byte)x));
    }
}
