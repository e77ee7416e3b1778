/*
 * Stand-in for Windows' raw capture, compiled into the program only when it is built on a
 * non-Windows OS, where Sniffer's "Socket" resolves to this class. It opens a real raw socket for
 * TCP bound to the given address (root only; on 127.0.0.1 it receives every TCP segment in both
 * directions, IP header included, as Windows' capture gives it), and takes the IP-level option
 * and ReceiveAll as already in effect.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Project
{
    public class Socket
    {
        private System.Net.Sockets.Socket Raw = null;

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
            return Raw.BeginReceive(Buffer, Offset, Size, Flags, Callback, State);
        }

        public int EndReceive(IAsyncResult Result)
        {
            return Raw.EndReceive(Result);
        }

        public void Close()
        {
            Raw.Close();
        }
    }
}
