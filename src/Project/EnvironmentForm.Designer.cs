namespace Project
{
    partial class EnvironmentForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlCapture = new System.Windows.Forms.Panel();
            this.lblIP = new System.Windows.Forms.Label();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStruct = new System.Windows.Forms.Button();
            this.lvPackets = new System.Windows.Forms.ListView();
            this.chNumber = new System.Windows.Forms.ColumnHeader();
            this.chDirection = new System.Windows.Forms.ColumnHeader();
            this.chPacket = new System.Windows.Forms.ColumnHeader();
            this.chSize = new System.Windows.Forms.ColumnHeader();
            this.chData = new System.Windows.Forms.ColumnHeader();
            this.pnlCapture.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlCapture
            // 
            this.pnlCapture.Controls.Add(this.lblIP);
            this.pnlCapture.Controls.Add(this.txtIP);
            this.pnlCapture.Controls.Add(this.lblPort);
            this.pnlCapture.Controls.Add(this.txtPort);
            this.pnlCapture.Controls.Add(this.btnStart);
            this.pnlCapture.Controls.Add(this.btnStruct);
            this.pnlCapture.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCapture.Location = new System.Drawing.Point(0, 0);
            this.pnlCapture.Name = "pnlCapture";
            this.pnlCapture.Size = new System.Drawing.Size(784, 36);
            this.pnlCapture.TabIndex = 0;
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Location = new System.Drawing.Point(8, 11);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(20, 13);
            this.lblIP.TabIndex = 0;
            this.lblIP.Text = "IP:";
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(34, 8);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(120, 20);
            this.txtIP.TabIndex = 1;
            this.txtIP.Text = "127.0.0.1";
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(166, 11);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(29, 13);
            this.lblPort.TabIndex = 2;
            this.lblPort.Text = "Port:";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(201, 8);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(60, 20);
            this.txtPort.TabIndex = 3;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(273, 6);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 4;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStruct
            // 
            this.btnStruct.Location = new System.Drawing.Point(354, 6);
            this.btnStruct.Name = "btnStruct";
            this.btnStruct.Size = new System.Drawing.Size(75, 23);
            this.btnStruct.TabIndex = 5;
            this.btnStruct.Text = "Struct";
            this.btnStruct.UseVisualStyleBackColor = true;
            this.btnStruct.Click += new System.EventHandler(this.btnStruct_Click);
            // 
            // lvPackets
            // 
            this.lvPackets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNumber,
            this.chDirection,
            this.chPacket,
            this.chSize,
            this.chData});
            this.lvPackets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPackets.FullRowSelect = true;
            this.lvPackets.HideSelection = false;
            this.lvPackets.Location = new System.Drawing.Point(0, 36);
            this.lvPackets.MultiSelect = false;
            this.lvPackets.Name = "lvPackets";
            this.lvPackets.Size = new System.Drawing.Size(784, 425);
            this.lvPackets.TabIndex = 1;
            this.lvPackets.UseCompatibleStateImageBehavior = false;
            this.lvPackets.View = System.Windows.Forms.View.Details;
            this.lvPackets.SelectedIndexChanged += new System.EventHandler(this.lvPackets_SelectedIndexChanged);
            // 
            // chNumber
            // 
            this.chNumber.Text = "#";
            this.chNumber.Width = 50;
            // 
            // chDirection
            // 
            this.chDirection.Text = "Direction";
            // 
            // chPacket
            // 
            this.chPacket.Text = "Packet";
            // 
            // chSize
            // 
            this.chSize.Text = "Size";
            this.chSize.Width = 50;
            // 
            // chData
            // 
            this.chData.Text = "Data";
            this.chData.Width = 540;
            // 
            // EnvironmentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 461);
            this.Controls.Add(this.lvPackets);
            this.Controls.Add(this.pnlCapture);
            this.Name = "EnvironmentForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EnvironmentForm_FormClosing);
            this.pnlCapture.ResumeLayout(false);
            this.pnlCapture.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlCapture;
        private System.Windows.Forms.Label lblIP;
        private System.Windows.Forms.TextBox txtIP;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnStruct;
        private System.Windows.Forms.ListView lvPackets;
        private System.Windows.Forms.ColumnHeader chNumber;
        private System.Windows.Forms.ColumnHeader chDirection;
        private System.Windows.Forms.ColumnHeader chPacket;
        private System.Windows.Forms.ColumnHeader chSize;
        private System.Windows.Forms.ColumnHeader chData;
    }
}
