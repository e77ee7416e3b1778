/*
 * Stand-in for Windows' raw capture, compiled into the program only when it is built on a
 * non-Windows OS, where Sniffer's "Socket" resolves to this class. It opens a real raw socket for
 * TCP bound to the given address (root only; on 127.0.0.1 it receives every TCP segment in both
 * directions, IP header included), takes the IP-level option and ReceiveAll as already in effect,
 * and moves each segment's payload up to byte 40, removing the TCP options that Linux adds, so
 * that Sniffer sees the 20-byte IP and TCP headers it assumes.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Project
{
    public class Socket
    {
        private System.Net.Sockets.Socket Raw = null;
        private Byte[] Buffer = null;
        private Int32 Offset = 0;

        public Socket(AddressFamily Family, SocketType Type, ProtocolType Protocol)
        {
            Raw = new System.Net.Sockets.Socket(Family, SocketType.Raw, ProtocolType.Tcp);
        }

        public void Bind(EndPoint Local)
        {
            Raw.Bind(Local);
        }

        public void SetSocketOption(SocketOptionLevel Level, SocketOptionName Name, int Value)
        {
        }

        public int IOControl(IOControlCode Code, Byte[] In, Byte[] Out)
        {
            return 0;
        }

        public IAsyncResult BeginReceive(Byte[] Buffer, int Offset, int Size, SocketFlags Flags, AsyncCallback Callback, object State)
        {
            this.Buffer = Buffer;
            this.Offset = Offset;

            return Raw.BeginReceive(Buffer, Offset, Size, Flags, Callback, State);
        }

        public int EndReceive(IAsyncResult Result)
        {
            int Length = Raw.EndReceive(Result);
            // IP header length from byte 0, TCP header length from the TCP data offset field.
            int IPLength = (Buffer[Offset] & 0x0f) * 4;
            int Header = IPLength + (Buffer[Offset + IPLength + 12] >> 4) * 4;

            Array.Copy(Buffer, Offset + Header, Buffer, Offset + 40, Length - Header);

            return Length - Header + 40;
        }

        public void Close()
        {
            Raw.Close();
        }
    }
}
