/*
 * Captures IPv4 traffic through a raw socket, keeps only TCP segments whose port fields, after
 * the IP header, match the chosen port, and cuts their payload stream into packets. Each receive
 * appends the payload to Temp, the list of its direction, which carries unfinished bytes from one
 * receive to the next.
 * Security.Decrypt is tried on a copy of Temp, and every packet it accepts goes to
 * Win.Environment.SavePacket and is removed from Temp. The receive is re-armed after every
 * callback until Close clears Online.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace Project
{
    public class Sniffer
    {
        private Byte[] Buffer = null;
        private IPAddress IP = null;
        private Boolean Online = false;
        private Socket Conn = null;
        private Int32 Port = -1;
        /// <summary>
        /// Bytes received but not yet consumed as whole packets, one list for each direction
        /// (index 1 for segments sent to the port); Temp is the one of the current receive.
        /// </summary>
        private List<byte> Temp = null;
        private List<byte>[] Temps = null;

        public Sniffer(IPAddress IP, int Port)
        {
            try
            {
                Online = true;
                Temps = new List<byte>[] { new List<byte>(), new List<byte>() };

                this.IP = IP;
                this.Port = Port;
                // A raw socket bound to the local address with ReceiveAll enabled gets every IP
                // packet on that interface, headers included; Windows allows this only with
                // administrator rights.
                this.Conn = new Socket(AddressFamily.InterNetwork, SocketType.Raw, ProtocolType.IP);
                this.Conn.Bind(new IPEndPoint(this.IP, 0));
                this.Conn.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.HeaderIncluded, 1);
                this.Conn.IOControl(IOControlCode.ReceiveAll, new Byte[4] { 1, 0, 0, 0 }, null);

                Buffer = new Byte[32767];
                WaitData();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Error e008", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clearing Online before closing makes the pending callback skip its work and not start
        /// another receive.
        /// </summary>
        public void Close()
        {
            try
            {
                if (Online)
                {
                    Online = false;
                    Conn.Close();
                    Conn = null;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Error e009", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void WaitData()
        {
            Buffer = new byte[32767];

            Conn.BeginReceive(Buffer, 0, Buffer.Length, SocketFlags.None, WaitData, null);
        }

        private void WaitData(IAsyncResult Result)
        {
            try
            {
                if (Online)
                {
                    int Length = Conn.EndReceive(Result);

                    // Ports are read big-endian after the IP header, whose length in 32-bit words
                    // is the low half of byte 0; byte 9 is the protocol, 6 for TCP. The flag passed
                    // to SavePacket is true when the destination port matched.
                    int IPSize = (Buffer[0] & 0x0f) * 4;
                    ushort Port1 = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(Buffer, IPSize));
                    ushort Port2 = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(Buffer, IPSize + 2));

                    if (Buffer[9] == 6 && (Port1 == Port || Port2 == Port))
                    {
                        if (Length < 1)
                        {
                            return;
                        }

                        Array.Resize(ref Buffer, Length);

                        // Drops the IP and TCP headers with their options; the TCP header's
                        // length in 32-bit words is the high half of its byte 12.
                        Buffer = Buffer.Skip(IPSize + (Buffer[IPSize + 12] >> 4) * 4).ToArray();

                        // A segment without payload is skipped; a short one may end a packet.
                        if (Buffer.Length < 1)
                        {
                            return;
                        }

                        Temp = Temps[(Port2 == Port) ? (1) : (0)];
                        Temp.AddRange(Buffer);

                        int First_Count = Temp.Count;
                        bool Searching = true;
                        byte[] Stream = null;

                        while (Searching)
                        {
                            // Decrypt works in place, so it gets a copy and Temp keeps the
                            // encrypted bytes.
                            Stream = Temp.ToArray();

                            int InitialOffset = Security.Decrypt(Stream);

                            if (InitialOffset == -1)
                            {
                                // If nothing parses, the loop stops and Temp is kept for the next
                                // receive. The exception is when Temp still holds older leftovers
                                // plus this segment: the leftovers are dropped and the segment is
                                // retried alone. For example, 10 old plus 60 new bytes gives
                                // First_Count 70; after the reset Temp has 60 bytes, so a second
                                // failure stops.
                                if (Temp.Count != First_Count || First_Count == Buffer.Length)
                                {
                                    Searching = false;
                                }
                                else
                                {
                                    Temp.Clear();
                                    Temp.AddRange(Buffer);
                                }
                            }
                            else
                            {
                                if (InitialOffset > 0)
                                {
                                    // Stream now holds the decrypted packet followed by any later
                                    // bytes that are still encrypted.
                                    Stream = Stream.Skip(InitialOffset).ToArray();
                                }

                                Int16 PacketSize = BitConverter.ToInt16(Stream, 0);

                                Win.Environment.SavePacket(Stream, Port2 == Port);

                                // Removes the marker and the packet; an emptied Temp fails the
                                // next Decrypt and ends the loop.
                                Temp.RemoveRange(0, InitialOffset + PacketSize);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Error e010", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Re-arming here keeps capture running after errors and skipped packets.
                if (Online)
                {
                    WaitData();
                }
            }
        }
    }
}
