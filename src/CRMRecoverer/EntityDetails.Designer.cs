namespace CRMRecoverer
{
    partial class EntityDetails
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
            this.GVdetails = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.GVdetails)).BeginInit();
            this.SuspendLayout();
            // 
            // GVdetails
            // 
            this.GVdetails.AllowUserToAddRows = false;
            this.GVdetails.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.GVdetails.BackgroundColor = System.Drawing.SystemColors.Control;
            this.GVdetails.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GVdetails.Columns.Add("Field", "Field");
            this.GVdetails.Columns.Add("Value", "Value");
            this.GVdetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GVdetails.Name = "GVdetails";
            this.GVdetails.ReadOnly = true;
            this.GVdetails.RowHeadersVisible = false;
            this.GVdetails.TabIndex = 0;
            // 
            // EntityDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 361);
            this.Controls.Add(this.GVdetails);
            this.Name = "EntityDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CRM Recoverer: Record Details";
            ((System.ComponentModel.ISupportInitialize)(this.GVdetails)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView GVdetails;
    }
}
