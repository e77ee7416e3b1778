/*
 * Drives both windows through their controls and checks what they show. One test starts a capture
 * on a loopback connection and sends encrypted packets from both ends: two in one write, one split
 * across writes, one behind the marker and one with a bad CheckSum. It expects five decrypted rows
 * in the order each packet completes. The other test feeds SavePacket directly and checks the
 * Struct window's decoding against the selected packet. Rows arrive through BeginInvoke, so each
 * test pumps messages before reading the list.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Project;
using Xunit;

public class FormTests
{
    private static EnvironmentForm NewEnvironment()
    {
        // Set on Win because StructForm.GetValue reads Win.Environment.pCurInfo.
        Win.Environment = new EnvironmentForm();
        Win.Environment.Show();

        return Win.Environment;
    }

    private static T Find<T>(Form Owner, string Name) where T : Control
    {
        // Searches nested controls too, since the inputs sit in pnlCapture; a missing name throws
        // on [0].
        return (T)Owner.Controls.Find(Name, true)[0];
    }

    private static void Pump(Func<bool> Done)
    {
        Stopwatch Watch = Stopwatch.StartNew();

        // Gives up after ten seconds without failing, so a timeout surfaces in the later asserts.
        while (!Done() && Watch.ElapsedMilliseconds < 10000)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    private static string Hex(byte[] Bytes)
    {
        return BitConverter.ToString(Bytes).Replace("-", " ");
    }

    [Fact]
    public void CaptureListsDecryptedPacketsInOrderWithDirection()
    {
        // The sniffer decrypts with Security.KeyTable, so it must match the table the packets
        // below are encrypted with.
        Security.KeyTable = SecurityTests.Table;
        EnvironmentForm Env = NewEnvironment();
        ListView List = Find<ListView>(Env, "lvPackets");
        // Port 0 lets the OS pick a free port; txtIP keeps its default 127.0.0.1.
        TcpListener Server = new TcpListener(IPAddress.Loopback, 0);
        Server.Start();
        int Port = ((IPEndPoint)Server.LocalEndpoint).Port;

        Find<TextBox>(Env, "txtPort").Text = Port.ToString();
        Find<Button>(Env, "btnStart").PerformClick();
        Thread.Sleep(300);

        TcpClient Client = new TcpClient { NoDelay = true };
        Client.Connect(IPAddress.Loopback, Port);
        TcpClient Accepted = Server.AcceptTcpClient();
        Accepted.NoDelay = true;

        // Plain packet x is 22 bytes: Packet x, Session 1, TimeStamp 2, then bytes x to x + 13.
        byte[][] Plain = Enumerable.Range(1, 5).Select(x => new byte[] { (byte)x, 0, 1, 0, 2, 0, 0, 0 }.Concat(Enumerable.Range(x, 14).Select(b => (byte)b)).ToArray()).ToArray();
        // Pads packet 2 to 0x70 plain bytes, so its Size is 0x74, the size behind the marker.
        Plain[2] = Plain[2].Concat(new byte[0x74 - 4 - Plain[2].Length]).ToArray();
        byte[][] Packets = Plain.Select((x, i) => Game.Encrypt(x, SecurityTests.Table, (byte)(i * 50 + 1))).ToArray();
        byte[] Bad = Game.Encrypt(Plain[0], SecurityTests.Table, 7);
        Bad[3] ^= 0xff;

        Action<TcpClient, byte[]> Write = (Side, Data) => { Side.GetStream().Write(Data, 0, Data.Length); Thread.Sleep(200); };
        Write(Client, Packets[0].Concat(Packets[1]).ToArray());
        // A server packet split around a client one, its tail shorter than a header.
        Write(Accepted, Packets[3].Take(16).ToArray());
        Write(Client, BitConverter.GetBytes(0x1f11f311).Concat(Packets[2]).ToArray());
        Write(Accepted, Packets[3].Skip(16).ToArray());
        Write(Accepted, Bad);
        Write(Accepted, Packets[4]);

        // Packet 3 completes only when its tail arrives, after packet 2, so it takes the fourth
        // row.
        Pump(() => List.Items.Count >= 5);
        Find<Button>(Env, "btnStart").PerformClick();
        Client.Close();
        Accepted.Close();
        Server.Stop();

        // Exactly five, so the Bad packet added no row.
        Assert.Equal(5, List.Items.Count);
        string[] Directions = { "Send", "Send", "Send", "Recv", "Recv" };

        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(Directions[i], List.Items[i].SubItems[1].Text);
            // The Data column keeps the sent Size, EncKey and CheckSum bytes and shows the rest
            // decrypted.
            Assert.Equal(Hex(Packets[i].Take(4).Concat(Plain[i]).ToArray()), List.Items[i].SubItems[4].Text);
        }

        Env.Close();
    }

    private static void OpenStruct(EnvironmentForm Env, params byte[][] Packets)
    {
        foreach (byte[] Packet in Packets)
        {
            // SavePacket keeps the first Size bytes, so the 16-byte copy of this 40-byte packet
            // stays 16 bytes.
            Env.SavePacket(Packet, true);
        }

        ListView List = Find<ListView>(Env, "lvPackets");
        Pump(() => List.Items.Count == Packets.Length);
        // Selecting makes this packet pCurInfo before Struct opens.
        List.Items[0].Selected = true;
        Find<Button>(Env, "btnStruct").PerformClick();
    }

    private static string[][] Rows()
    {
        return Win.Struct.dgInfo.Rows.Cast<DataGridViewRow>().Select(x => x.Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()).ToArray()).ToArray();
    }

    [Fact]
    public void StructWindowDecodesTheSelectedPacket()
    {
        byte[] Packet = { 40, 0, 5, 6, 0x1A, 0, 2, 0, 100, 0, 0, 0,
            0xFE, 0x60, 0xEA, 0xD4, 0xFE, 0xFE, 0xFF, 0xFF, 0xFF, 0, 0, 0xC0, 0x3F,
            1, 0, 0xFE, 0xFF, 3, 0, (byte)'a', (byte)'b', (byte)'c', 0, 0, 0, 0, 0, 0 };
        EnvironmentForm Env = NewEnvironment();
        OpenStruct(Env, Packet, Packet.Take(16).ToArray());

        // Worked: a at 12 is 0xFE = -2, B is 0xEA60 = 60000, d is 0xFFFFFFFE = -2, e is 0x3FC00000
        // = 1.5.
        Win.Struct.rbLayout.Text = "int8 a;\nuint16 B;\nuint16 c;\nint32 d;\nfloat e;\nint16 v[3];\nchar s[3];";

        Assert.Equal(new[] {
            new[] { "st_pHeader", "pHeader:", "40     5     6     0x01A     2     100" },
            new[] { "Int8", "a:", "-2" },
            new[] { "UInt16", "B:", "60000" },
            new[] { "UInt16", "c:", "65236" },
            new[] { "Int32", "d:", "-2" },
            new[] { "Float", "e:", "1.5" },
            new[] { "Int16[3]", "v:", "{ 1, -2, 3 }" },
            new[] { "Char[3]", "s:", "abc" } }, Rows());
        // 12 header bytes plus 1 + 2 + 2 + 4 + 4 + 6 + 3 layout bytes give 34.
        Assert.Equal("Struct size: 34 / Packet size: 40", Win.Struct.Text);

        // A line with an unknown type, or one that reaches past the packet's end, ends the pass.
        foreach (string Layout in new[] { "int8 a;\nfoo x;\nint8 b;", "int8 a;\nfoo x[2];\nint8 b;", "int8 a;\nint64 x[4];\nint8 b;" })
        {
            // In the third layout x starts at 13 and needs 32 bytes, past byte 39.
            Win.Struct.rbLayout.Text = Layout;
            Assert.Equal(2, Rows().Length);
        }

        // Selecting another packet decodes the layout against it: this one ends after byte 15.
        Win.Struct.rbLayout.Text = "int32 d;\nint8 b;";
        Find<ListView>(Env, "lvPackets").Items[1].Selected = true;
        // Bytes 12 to 15, FE 60 EA D4, read as 0xD4EA60FE = -722837250; b at 16 lies past the
        // packet.
        Assert.Equal(new[] { "Int32", "d:", "-722837250" }, Rows()[1]);
        Assert.Equal(2, Rows().Length);

        Win.Struct.Close();
        Env.Close();
    }
}
