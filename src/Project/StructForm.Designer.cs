namespace Project
{
    partial class StructForm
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
            this.rbLayout = new Project.rbox();
            this.dgInfo = new System.Windows.Forms.DataGridView();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // rbLayout
            // 
            this.rbLayout.Dock = System.Windows.Forms.DockStyle.Left;
            this.rbLayout.Location = new System.Drawing.Point(0, 0);
            this.rbLayout.Name = "rbLayout";
            this.rbLayout.Size = new System.Drawing.Size(240, 361);
            this.rbLayout.TabIndex = 0;
            this.rbLayout.Text = "";
            // 
            // dgInfo
            // 
            this.dgInfo.AllowUserToAddRows = false;
            this.dgInfo.AllowUserToDeleteRows = false;
            this.dgInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colType,
            this.colName,
            this.colValue});
            this.dgInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgInfo.Location = new System.Drawing.Point(240, 0);
            this.dgInfo.Name = "dgInfo";
            this.dgInfo.ReadOnly = true;
            this.dgInfo.RowHeadersVisible = false;
            this.dgInfo.Size = new System.Drawing.Size(424, 361);
            this.dgInfo.TabIndex = 1;
            // 
            // colType
            // 
            this.colType.HeaderText = "Type";
            this.colType.Name = "colType";
            this.colType.ReadOnly = true;
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // colValue
            // 
            this.colValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colValue.HeaderText = "Value";
            this.colValue.Name = "colValue";
            this.colValue.ReadOnly = true;
            // 
            // StructForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(664, 361);
            this.Controls.Add(this.dgInfo);
            this.Controls.Add(this.rbLayout);
            this.Name = "StructForm";
            this.Text = "Struct";
            ((System.ComponentModel.ISupportInitialize)(this.dgInfo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public Project.rbox rbLayout;
        public System.Windows.Forms.DataGridView dgInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
    }
}
