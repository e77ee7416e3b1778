/*
 * Stand-in for the game's client and server, so that a capture can be tried: "Game PORT KEYTABLE
 * FILE" listens on 127.0.0.1:PORT, connects a client to itself, and for each line of FILE ("c" or
 * "s", then one or more packets in hex, each the plain bytes from byte 4 on) encrypts the line's
 * packets with the 512-byte key table and sends them in one write from the client (c) or the
 * server (s), pausing briefly between lines.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class Game
{
    public static void Main(string[] Args)
    {
        byte[] KeyTable = File.ReadAllBytes(Args[1]);
        Random Keys = new Random();
        TcpListener Server = new TcpListener(IPAddress.Loopback, int.Parse(Args[0]));

        Server.Start();

        TcpClient Client = new TcpClient();
        Client.Connect(IPAddress.Loopback, int.Parse(Args[0]));
        TcpClient Accepted = Server.AcceptTcpClient();

        foreach (string Line in File.ReadAllLines(Args[2]).Where(x => x.Trim().Length > 0))
        {
            string[] Words = Line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            byte[] Data = Words.Skip(1).SelectMany(x => Encrypt(FromHex(x), KeyTable, (byte)Keys.Next(256))).ToArray();

            ((Words[0] == "c") ? (Client) : (Accepted)).GetStream().Write(Data, 0, Data.Length);
            Console.WriteLine("{0} {1}", (Words[0] == "c") ? ("client sent") : ("server sent"), BitConverter.ToString(Data));
            Thread.Sleep(300);
        }

        Client.Close();
        Accepted.Close();
        Server.Stop();
    }

    /// <summary>
    /// Prefixes the plain bytes from byte 4 on with Size, EncKey and CheckSum, and encrypts them so
    /// that Security.Decrypt gives them back: the key walk starts at KeyTable[EncKey * 2] and steps
    /// by one per byte, each byte's adjustment is the odd entry at the walk's low byte, and the
    /// CheckSum byte is the sum of the encrypted bytes less the sum of the plain ones.
    /// </summary>
    public static byte[] Encrypt(byte[] Plain, byte[] KeyTable, byte EncKey)
    {
        byte[] Packet = new byte[Plain.Length + 4];
        byte PacketKey = 0, CheckSum = 0;
        uint KeyAddress = KeyTable[EncKey * 2];

        BitConverter.GetBytes((short)Packet.Length).CopyTo(Packet, 0);
        Packet[2] = EncKey;

        for (int i = 4; i < Packet.Length; i++, KeyAddress++)
        {
            uint Key = KeyTable[(KeyAddress & 0xff) * 2 + 1];
            byte Value = Plain[i - 4];

            switch (i & 3)
            {
                case 0: Packet[i] = (byte)(Value + ((Key << 1) & 0xff)); break;
                case 1: Packet[i] = (byte)(Value - ((Key >> 3) & 0xff)); break;
                case 2: Packet[i] = (byte)(Value + ((Key << 2) & 0xff)); break;
                case 3: Packet[i] = (byte)(Value - ((Key >> 5) & 0xff)); break;
            }

            PacketKey += Packet[i];
            CheckSum += Value;
        }

        Packet[3] = (byte)(PacketKey - CheckSum);

        return Packet;
    }

    private static byte[] FromHex(string Hex)
    {
        return Enumerable.Range(0, Hex.Length / 2).Select(x => Convert.ToByte(Hex.Substring(x * 2, 2), 16)).ToArray();
    }
}
