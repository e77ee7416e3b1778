/*
 * The main window. Start creates a Sniffer on the given local address and port and Stop closes
 * it; SavePacket, called on the Sniffer's socket thread, lists each packet on the UI thread.
 * Selecting a row makes that packet pCurInfo, and Struct opens the Struct window on it.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace Project
{
    public partial class EnvironmentForm : Form
    {
        /// <summary>
        /// The packet selected in the list, which rbox decodes.
        /// </summary>
        public PacketInfo pCurInfo = null;
        private Sniffer pSniffer = null;

        public EnvironmentForm()
        {
            InitializeComponent();

            this.Text = Asm.Title;
        }

        /// <summary>
        /// Buffer holds the decrypted packet followed by any later bytes that are still encrypted,
        /// so only the first Size bytes are kept. Send is true when the destination port matched.
        /// </summary>
        public void SavePacket(byte[] Buffer, bool Send)
        {
            try
            {
                PacketInfo Info = new PacketInfo(Buffer.Take(BitConverter.ToInt16(Buffer, 0)).ToArray());

                this.BeginInvoke(new MethodInvoker(() =>
                {
                    ListViewItem Item = new ListViewItem(new string[] {
                        string.Format("{0}", lvPackets.Items.Count + 1),
                        (Send) ? ("Send") : ("Recv"),
                        string.Format("0x{0:X3}", Info.pHeader.Packet),
                        string.Format("{0}", Info.pHeader.Size),
                        BitConverter.ToString(Info.Buffer).Replace("-", " ") });

                    Item.Tag = Info;
                    lvPackets.Items.Add(Item);
                }));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Error e002", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                if (pSniffer == null)
                {
                    IPAddress IP = IPAddress.Parse(txtIP.Text);
                    UInt16 Port = UInt16.Parse(txtPort.Text);

                    pSniffer = new Sniffer(IP, Port);
                    btnStart.Text = "Stop";
                }
                else
                {
                    pSniffer.Close();
                    pSniffer = null;
                    btnStart.Text = "Start";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error e001", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lvPackets_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvPackets.SelectedItems.Count > 0)
            {
                pCurInfo = (PacketInfo)lvPackets.SelectedItems[0].Tag;

                // An open Struct window decodes its layout again against the new packet.
                if (Win.Struct != null && !Win.Struct.IsDisposed)
                {
                    Win.Struct.rbLayout.RefreshText();
                }
            }
        }

        private void btnStruct_Click(object sender, EventArgs e)
        {
            try
            {
                // Made on first use, and again after the user has closed it.
                if (Win.Struct == null || Win.Struct.IsDisposed)
                {
                    Win.Struct = new StructForm();
                }

                Win.Struct.Show();
                Win.Struct.Activate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error e004", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void EnvironmentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (pSniffer != null)
            {
                pSniffer.Close();
                pSniffer = null;
            }
        }
    }
}
