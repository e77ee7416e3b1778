/*
 * A text editor for packet layouts. On each edit the text is copied into a hidden RichTextBox, and
 * RefreshText colours it while decoding each declared field from the current packet into the
 * Struct form's grid; the coloured RTF is then copied back. Fields are read in order from byte 12
 * of Win.Environment.pCurInfo, with Offset carried from one line to the next, so the layout's line
 * order must match the packet. Type words turn blue, and the first unknown or failing line turns
 * red along with everything after it.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace Project
{
    public class rbox : RichTextBox
    {
        /// <summary>
        /// Hidden box where the colouring is done, so that moving its selection does not disturb
        /// the visible caret.
        /// </summary>
        private RichTextBox Fix = new RichTextBox();
        /// <summary>
        /// Set while this control rewrites its own text; assigning Rtf raises OnTextChanged again,
        /// and this flag stops that call from starting another pass.
        /// </summary>
        private bool Editing = false;
        private int Index = 0;
        /// <summary>
        /// One font instance for this box and Fix, so the RTF that is copied back carries it; Mono
        /// repaints all text in ForeColor whenever Font is given a new instance.
        /// </summary>
        private static Font Consolas = new Font("Consolas", 8.25F);

        public rbox()
            : base()
        {
            this.Font = this.Fix.Font = Consolas;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!Editing)
            {
                try
                {
                    Editing = true;
                    // The caret position is saved because replacing Rtf resets it.
                    Index = this.SelectionStart;
                    this.Fix.Text = this.Text;

                    this.RefreshText();

                    this.Rtf = this.Fix.Rtf;
                    this.SelectionStart = Index;
                }
                catch
                {

                }
                finally
                {
                    // Runs even when colouring throws, so subscribers still see the change and
                    // Editing is always cleared.
                    base.OnTextChanged(e);
                    // The font is reset to Consolas 8.25 after every pass, over whatever font the
                    // copied RTF carried.
                    this.Font = Consolas;
                    Editing = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid from scratch: a header row, then one row per layout line written as
        /// "type name;" or "type name[count];". Characters gather in Data until a newline or the
        /// last character, and each line is checked and decoded before the next one is read.
        /// </summary>
        public void RefreshText()
        {
            // Layout fields are decoded from byte 12, after the header that the first row
            // summarises.
            int Offset = 12;

            // Rows are cleared first because the whole layout is decoded again on every edit.
            Win.Struct.dgInfo.Rows.Clear();

            Fix.ForeColor = SystemColors.WindowText;

            // In the header row Packet is shown as three-digit hex, so 26 appears as 0x01A; the
            // other fields are shown in decimal.
            Win.Struct.dgInfo.Rows.Add("st_pHeader", "pHeader:", string.Format("{0}     {1}     {2}     0x{3:X3}     {4}     {5}",
                Win.Environment.pCurInfo.pHeader.Size,
                Win.Environment.pCurInfo.pHeader.EncKey,
                Win.Environment.pCurInfo.pHeader.CheckSum,
                Win.Environment.pCurInfo.pHeader.Packet,
                Win.Environment.pCurInfo.pHeader.Session,
                Win.Environment.pCurInfo.pHeader.TimeStamp));

            string Data = String.Empty;

            // j marks where the current line starts in Fix's text.
            for (int i = 0, j = 0; i < this.Fix.TextLength; i++)
            {
                char Letter = this.Fix.Text[i];

                // The last character ends the final line even without a newline; it is appended
                // below, because the else branch is skipped.
                if (Letter == '\n' || i == this.Fix.TextLength - 1)
                {
                    try
                    {
                        int PrevIndex = this.Fix.SelectionStart;

                        // Resets everything from this line's start to the default colour before
                        // this line is judged.
                        this.Fix.SelectionStart = j;
                        this.Fix.SelectionLength = this.Fix.TextLength;
                        this.Fix.SelectionColor = SystemColors.WindowText;
                        this.Fix.SelectionStart = PrevIndex;
                        this.Fix.SelectionLength = 0;

                        if (Letter != '\n')
                        {
                            Data += Letter;
                        }

                        // A blank line ends the pass, and any later lines stay uncoloured and
                        // undecoded.
                        if (string.IsNullOrEmpty(Data))
                        {
                            break;
                        }

                        // Semicolons are removed and the line is split on single spaces, so "int32
                        // id;" gives ["int32", "id"]. Two spaces in a row, or a leading space,
                        // leave an empty word.
                        String[] Words = Data.Replace(";", "").Split(' ');

                        // A line with a single word, such as "int32", ends the pass.
                        if (Words.Length < 2)
                        {
                            break;
                        }

                        if (!(string.IsNullOrEmpty(Words[0])) && !(string.IsNullOrEmpty(Words[1])))
                        {
                            // Type and name are compared in lower case, so "INT32" and "int32" are
                            // the same type; scalar rows still show the name as typed.
                            string Type = Words[0].ToLower();
                            string Field = Words[1].ToLower();
                            string Array = string.Empty;
                            bool Valid = true;

                            // No '[' means a single value; a '[' needs a matching ']' or the pass
                            // ends.
                            if (!(Field.Contains("[")))
                            {
                                switch (Type)
                                {
                                    case "char":
                                        {
                                            // GetValue decodes the value at Offset and writes the
                                            // offset for the next field back into Offset.
                                            Win.Struct.dgInfo.Rows.Add("Char", string.Format("{0}:", Words[1]), string.Format("{0}", Win.Struct.GetValue(Type, Offset, out Offset)));

                                            break;
                                        }
                                    case "int8":
                                    case "sbyte":
                                        {
                                            Win.Struct.dgInfo.Rows.Add("Int8", string.Format("{0}:", Words[1]), string.Format("{0}", Win.Struct.GetValue(Type, Offset, out Offset)));

                                            break;
                                        }
                                    case "uint8":
                                    case "byte":
                                        {
                                            Win.Struct.dgInfo.Rows.Add("UInt8", string.Format("{0}:", Words[1]), string.Format("{0}", Win.Struct.GetValue(Type, Offset, out Offset)));

                                            break;
                                        }
                                    case "short":
                                    case "int16":
                                        {
                                            Win.Struct.dgInfo.Rows.Add("Int16", string.Format("{0}:", Words[1]), string.Format("{0}", Win.Struct.GetValue(Type, Offset, out Offset)));

                                            break;
                                        }
                                    case "ushort":
                                    case "uint16":
                                        {
                                            Win.Struct.dgInfo.Rows.Add("UInt16", string.Format("{0}:", Words[1]), string.Format("{0}", Win.Struct.GetValue(Type, Offset, out Offset)));

                                            break;
                                        }
                                    case "int":
                                    case "int32":
                                        {
                                            Win.Struct.dgInfo.Rows.Add("Int32", string.Format("{0}:", Words[1]), string.Format("{0}", Win.Struct.GetValue(Type, Offset, out Offset)));

                                            break;
                                        }
                                    case "uint":
                                    case "uint32":
                                        {
                                            Win.Struct.dgInfo.Rows.Add("UInt32", string.Format("{0}:", Words[1]), string.Format("{0}", Win.Struct.GetValue(Type, Offset, out Offset)));

                                            break;
                                        }
                                    case "long":
                                    case "int64":
                                        {
                                            Win.Struct.dgInfo.Rows.Add("Int64", string.Format("{0}:", Words[1]), string.Format("{0}", Win.Struct.GetValue(Type, Offset, out Offset)));

                                            break;
                                        }
                                    case "ulong":
                                    case "uint64":
                                        {
                                            Win.Struct.dgInfo.Rows.Add("UInt64", string.Format("{0}:", Words[1]), string.Format("{0}", Win.Struct.GetValue(Type, Offset, out Offset)));

                                            break;
                                        }
                                    case "float":
                                    case "single":
                                        {
                                            Win.Struct.dgInfo.Rows.Add("Float", string.Format("{0}:", Words[1]), string.Format("{0}", Win.Struct.GetValue(Type, Offset, out Offset)));

                                            break;
                                        }
                                    // An unknown scalar type marks the line invalid, which paints
                                    // it and the rest of the text red below.
                                    default:
                                        {
                                            Valid = false;

                                            break;
                                        }
                                }
                            }
                            else if (Field.Contains("]"))
                            {
                                // "name[4]" splits into ["name", "4", ""], giving the row name and
                                // the count.
                                string[] Parts = Field.Split('[', ']');

                                int Count = 0;

                                // A count that doesn't parse stays 0 and, like a negative count,
                                // makes the line invalid.
                                int.TryParse(Parts[1], out Count);

                                if (Count <= 0)
                                {
                                    Valid = false;
                                }
                                else if (Type != "char" && Type != "string")
                                {
                                    // For "int16 v[3]" GetValue runs three times, each call
                                    // starting where the last one ended; the results are joined
                                    // with commas and shown in braces, as in { 1, 2, 3 }.
                                    for (int x = 0; x < Count; x++)
                                    {
                                        Array += string.Format("{0}{1}", (x == 0) ? ("") : (", "), Win.Struct.GetValue(Type, Offset, out Offset));
                                    }

                                    switch (Type)
                                    {
                                        case "int8":
                                        case "sbyte":
                                            {
                                                Win.Struct.dgInfo.Rows.Add(string.Format("Int8[{0}]", Count), string.Format("{0}:", Parts[0]), string.Format("{{ {0} }}", Array));

                                                break;
                                            }
                                        case "uint8":
                                        case "byte":
                                            {
                                                Win.Struct.dgInfo.Rows.Add(string.Format("UInt8[{0}]", Count), string.Format("{0}:", Parts[0]), string.Format("{{ {0} }}", Array));

                                                break;
                                            }
                                        case "short":
                                        case "int16":
                                            {
                                                Win.Struct.dgInfo.Rows.Add(string.Format("Int16[{0}]", Count), string.Format("{0}:", Parts[0]), string.Format("{{ {0} }}", Array));

                                                break;
                                            }
                                        case "ushort":
                                        case "uint16":
                                            {
                                                Win.Struct.dgInfo.Rows.Add(string.Format("UInt16[{0}]", Count), string.Format("{0}:", Parts[0]), string.Format("{{ {0} }}", Array));

                                                break;
                                            }
                                        case "int":
                                        case "int32":
                                            {
                                                Win.Struct.dgInfo.Rows.Add(string.Format("Int32[{0}]", Count), string.Format("{0}:", Parts[0]), string.Format("{{ {0} }}", Array));

                                                break;
                                            }
                                        case "uint":
                                        case "uint32":
                                            {
                                                Win.Struct.dgInfo.Rows.Add(string.Format("UInt32[{0}]", Count), string.Format("{0}:", Parts[0]), string.Format("{{ {0} }}", Array));

                                                break;
                                            }
                                        case "long":
                                        case "int64":
                                            {
                                                Win.Struct.dgInfo.Rows.Add(string.Format("Int64[{0}]", Count), string.Format("{0}:", Parts[0]), string.Format("{{ {0} }}", Array));

                                                break;
                                            }
                                        case "ulong":
                                        case "uint64":
                                            {
                                                Win.Struct.dgInfo.Rows.Add(string.Format("UInt64[{0}]", Count), string.Format("{0}:", Parts[0]), string.Format("{{ {0} }}", Array));

                                                break;
                                            }
                                        case "float":
                                        case "single":
                                            {
                                                Win.Struct.dgInfo.Rows.Add(string.Format("Float[{0}]", Count), string.Format("{0}:", Parts[0]), string.Format("{{ {0} }}", Array));

                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    // char and string arrays take Count raw bytes as characters
                                    // straight from the packet buffer, so "char name[4]" at offset
                                    // 12 reads bytes 12 to 15 and leaves Offset at 16.
                                    for (int x = 0; x < Count; x++)
                                    {
                                        Array += (char)Win.Environment.pCurInfo.Buffer[Offset];

                                        Offset += 1;
                                    }

                                    // The char array row shows the bytes as one string, without
                                    // braces.
                                    Win.Struct.dgInfo.Rows.Add(string.Format("Char[{0}]", Count), string.Format("{0}:", Parts[0]), Array);
                                }
                            }
                            else
                            {
                                break;
                            }

                            // An invalid line is painted red from its start to the end of the text
                            // and the pass stops, so later lines are neither coloured nor decoded.
                            if (!Valid)
                            {
                                PrevIndex = this.Fix.SelectionStart;

                                this.Fix.SelectionStart = j;
                                this.Fix.SelectionLength = this.Fix.TextLength;
                                this.Fix.SelectionColor = Color.Red;

                                this.Fix.SelectionStart = PrevIndex;
                                this.Fix.SelectionLength = 0;

                                break;
                            }

                            // A valid line gets only its type word in blue.
                            this.Fix.SelectionStart = j;
                            this.Fix.SelectionLength = Words[0].Length;
                            this.Fix.SelectionColor = Color.Blue;

                            this.Fix.SelectionStart = PrevIndex;
                            this.Fix.SelectionLength = 0;

                            Data = string.Empty;
                            // j moves to the character after the newline, which is the start of
                            // the next line.
                            j = i;
                            j += 1;

                            // The title compares the bytes consumed so far, header included, with
                            // the packet's declared size.
                            Win.Struct.Text = string.Format("Struct size: {0} / Packet size: {1}", Offset, Win.Environment.pCurInfo.pHeader.Size);

                            continue;
                        }

                        // Reached when the first or second word is empty, which ends the pass.
                        break;
                    }
                    catch
                    {
                        // Any failure, such as reading past the end of the packet buffer, paints
                        // the rest of the text red and stops the pass.
                        this.Fix.SelectionStart = j;
                        this.Fix.SelectionLength = this.Fix.TextLength;
                        this.Fix.SelectionColor = Color.Red;

                        break;
                    }
                }
                else
                {
                    // Other characters build up the current line.
                    Data += Letter;
                }
            }
        }
    }
}
