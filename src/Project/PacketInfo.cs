/*
 * A captured packet: its own bytes and the 12-byte header parsed from them, little-endian, as
 * Security.Decrypt reads it (Size at 0, EncKey at 2, CheckSum at 3) followed by Packet, Session
 * and TimeStamp. rbox decodes the layout from byte 12 on.
 */
using System;

namespace Project
{
    public struct PacketHeader
    {
        public Int16 Size;
        public Byte EncKey;
        public Byte CheckSum;
        public UInt16 Packet;
        public UInt16 Session;
        public UInt32 TimeStamp;
    }

    public class PacketInfo
    {
        public PacketHeader pHeader;
        public Byte[] Buffer = null;

        public PacketInfo(Byte[] Buffer)
        {
            this.Buffer = Buffer;

            pHeader.Size = BitConverter.ToInt16(Buffer, 0);
            pHeader.EncKey = Buffer[2];
            pHeader.CheckSum = Buffer[3];
            pHeader.Packet = BitConverter.ToUInt16(Buffer, 4);
            pHeader.Session = BitConverter.ToUInt16(Buffer, 6);
            pHeader.TimeStamp = BitConverter.ToUInt32(Buffer, 8);
        }
    }
}
