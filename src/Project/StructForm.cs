/*
 * The Struct window: the rbox layout editor beside dgInfo, the grid into which rbox decodes the
 * fields of Win.Environment.pCurInfo. GetValue reads one value of a layout type.
 */
using System;
using System.Windows.Forms;

namespace Project
{
    public partial class StructForm : Form
    {
        public StructForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads one little-endian value of the lower-case Type at Offset of the current packet, and
        /// gives the offset just past it. Reading past the end or an unknown type throws, which
        /// rbox paints red.
        /// </summary>
        public object GetValue(string Type, int Offset, out int NewOffset)
        {
            byte[] Buffer = Win.Environment.pCurInfo.Buffer;
            object Value = null;
            int Size = 0;

            switch (Type)
            {
                case "char": Value = (char)Buffer[Offset]; Size = 1; break;
                case "int8":
                case "sbyte": Value = (sbyte)Buffer[Offset]; Size = 1; break;
                case "uint8":
                case "byte": Value = Buffer[Offset]; Size = 1; break;
                case "short":
                case "int16": Value = BitConverter.ToInt16(Buffer, Offset); Size = 2; break;
                case "ushort":
                case "uint16": Value = BitConverter.ToUInt16(Buffer, Offset); Size = 2; break;
                case "int":
                case "int32": Value = BitConverter.ToInt32(Buffer, Offset); Size = 4; break;
                case "uint":
                case "uint32": Value = BitConverter.ToUInt32(Buffer, Offset); Size = 4; break;
                case "float":
                case "single": Value = BitConverter.ToSingle(Buffer, Offset); Size = 4; break;
                case "long":
                case "int64": Value = BitConverter.ToInt64(Buffer, Offset); Size = 8; break;
                case "ulong":
                case "uint64": Value = BitConverter.ToUInt64(Buffer, Offset); Size = 8; break;
                default: throw new ArgumentException("Unknown type: " + Type);
            }

            NewOffset = Offset + Size;

            return Value;
        }
    }
}
