using System;
using System.Windows.Forms;
namespace CRMRecoverer
{
    partial class MainPage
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainPage));
            this.GVaudit = new System.Windows.Forms.DataGridView();
            this.btnRecover = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabParticularDate = new System.Windows.Forms.TabPage();
            this.SingleDate = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbSelectEntity = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSingleSearch = new System.Windows.Forms.Button();
            this.tabDateRange = new System.Windows.Forms.TabPage();
            this.label6 = new System.Windows.Forms.Label();
            this.txtDateTo = new System.Windows.Forms.TextBox();
            this.txtDateFrom = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbEntityDouble = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDouble = new System.Windows.Forms.Button();
            this.llSignOut = new System.Windows.Forms.LinkLabel();
            this.label5 = new System.Windows.Forms.Label();
            this.lbNextRecords = new System.Windows.Forms.LinkLabel();
            this.panelSearch = new System.Windows.Forms.Panel();
            this.lbAllSingleSearch = new System.Windows.Forms.LinkLabel();
            this.progressBarGrid = new System.Windows.Forms.ProgressBar();
            this.SingleCalendar1 = new System.Windows.Forms.MonthCalendar();
            this.CalendarFrom = new System.Windows.Forms.MonthCalendar();
            this.CalendarTo = new System.Windows.Forms.MonthCalendar();
            ((System.ComponentModel.ISupportInitialize)(this.GVaudit)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabParticularDate.SuspendLayout();
            this.tabDateRange.SuspendLayout();
            this.panelSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // GVaudit
            // 
            this.GVaudit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GVaudit.AllowUserToAddRows = false;
            this.GVaudit.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.GVaudit.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.GVaudit.BackgroundColor = System.Drawing.SystemColors.Control;
            this.GVaudit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GVaudit.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GVaudit.DefaultCellStyle = dataGridViewCellStyle2;
            this.GVaudit.Location = new System.Drawing.Point(8, 173);
            this.GVaudit.Name = "GVaudit";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GVaudit.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.GVaudit.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.GVaudit.Size = new System.Drawing.Size(820, 292);
            this.GVaudit.TabIndex = 1;
            this.GVaudit.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GVaudit_CellContentClick);
            this.GVaudit.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GVaudit_CellContentDoubleClick);
            this.GVaudit.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GVaudit_CellDoubleClick);
            this.GVaudit.Click += new System.EventHandler(this.GVaudit_Click);
            this.GVaudit.DoubleClick += new System.EventHandler(this.GVaudit_DoubleClick);
            // 
            // btnRecover
            // 
            this.btnRecover.Location = new System.Drawing.Point(194, 140);
            this.btnRecover.Name = "btnRecover";
            this.btnRecover.Size = new System.Drawing.Size(75, 23);
            this.btnRecover.TabIndex = 2;
            this.btnRecover.Text = "Recover";
            this.btnRecover.UseVisualStyleBackColor = true;
            this.btnRecover.Click += new System.EventHandler(this.btnRecover_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabParticularDate);
            this.tabControl1.Controls.Add(this.tabDateRange);
            this.tabControl1.Location = new System.Drawing.Point(0, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(810, 97);
            this.tabControl1.TabIndex = 6;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabParticularDate
            // 
            this.tabParticularDate.Controls.Add(this.SingleDate);
            this.tabParticularDate.Controls.Add(this.label3);
            this.tabParticularDate.Controls.Add(this.cbSelectEntity);
            this.tabParticularDate.Controls.Add(this.label2);
            this.tabParticularDate.Controls.Add(this.btnSingleSearch);
            this.tabParticularDate.Location = new System.Drawing.Point(4, 22);
            this.tabParticularDate.Name = "tabParticularDate";
            this.tabParticularDate.Padding = new System.Windows.Forms.Padding(3);
            this.tabParticularDate.Size = new System.Drawing.Size(802, 71);
            this.tabParticularDate.TabIndex = 0;
            this.tabParticularDate.Text = "Particular Date";
            this.tabParticularDate.UseVisualStyleBackColor = true;
            this.tabParticularDate.Click += new System.EventHandler(this.tabParticularDate_Click);
            // 
            // SingleDate
            // 
            this.SingleDate.Location = new System.Drawing.Point(47, 28);
            this.SingleDate.Name = "SingleDate";
            this.SingleDate.ReadOnly = true;
            this.SingleDate.Size = new System.Drawing.Size(137, 20);
            this.SingleDate.TabIndex = 18;
            this.SingleDate.Click += new System.EventHandler(this.SingleDate_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Date";
            // 
            // cbSelectEntity
            // 
            this.cbSelectEntity.FormattingEnabled = true;
            this.cbSelectEntity.Location = new System.Drawing.Point(262, 25);
            this.cbSelectEntity.Name = "cbSelectEntity";
            this.cbSelectEntity.Size = new System.Drawing.Size(214, 21);
            this.cbSelectEntity.TabIndex = 16;
            this.cbSelectEntity.SelectedIndexChanged += new System.EventHandler(this.cbSelectEntity_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(226, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Entity";
            // 
            // btnSingleSearch
            // 
            this.btnSingleSearch.Location = new System.Drawing.Point(482, 23);
            this.btnSingleSearch.Name = "btnSingleSearch";
            this.btnSingleSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSingleSearch.TabIndex = 1;
            this.btnSingleSearch.Text = "Search";
            this.btnSingleSearch.UseVisualStyleBackColor = true;
            this.btnSingleSearch.Click += new System.EventHandler(this.btnSingleSearch_Click);
            // 
            // tabDateRange
            // 
            this.tabDateRange.Controls.Add(this.label6);
            this.tabDateRange.Controls.Add(this.txtDateTo);
            this.tabDateRange.Controls.Add(this.txtDateFrom);
            this.tabDateRange.Controls.Add(this.label4);
            this.tabDateRange.Controls.Add(this.cbEntityDouble);
            this.tabDateRange.Controls.Add(this.label1);
            this.tabDateRange.Controls.Add(this.btnDouble);
            this.tabDateRange.Location = new System.Drawing.Point(4, 22);
            this.tabDateRange.Name = "tabDateRange";
            this.tabDateRange.Padding = new System.Windows.Forms.Padding(3);
            this.tabDateRange.Size = new System.Drawing.Size(802, 71);
            this.tabDateRange.TabIndex = 1;
            this.tabDateRange.Text = " Date Range";
            this.tabDateRange.UseVisualStyleBackColor = true;
            this.tabDateRange.Click += new System.EventHandler(this.tabDateRange_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 31);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 13);
            this.label6.TabIndex = 19;
            this.label6.Text = "From";
            // 
            // txtDateTo
            // 
            this.txtDateTo.Location = new System.Drawing.Point(175, 29);
            this.txtDateTo.Name = "txtDateTo";
            this.txtDateTo.ReadOnly = true;
            this.txtDateTo.Size = new System.Drawing.Size(100, 20);
            this.txtDateTo.TabIndex = 18;
            this.txtDateTo.Click += new System.EventHandler(this.txtDateTo_Click);
            // 
            // txtDateFrom
            // 
            this.txtDateFrom.Location = new System.Drawing.Point(40, 28);
            this.txtDateFrom.Name = "txtDateFrom";
            this.txtDateFrom.ReadOnly = true;
            this.txtDateFrom.Size = new System.Drawing.Size(100, 20);
            this.txtDateFrom.TabIndex = 17;
            this.txtDateFrom.Click += new System.EventHandler(this.txtDateFrom_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(295, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "Entity";
            // 
            // cbEntityDouble
            // 
            this.cbEntityDouble.FormattingEnabled = true;
            this.cbEntityDouble.Location = new System.Drawing.Point(334, 27);
            this.cbEntityDouble.Name = "cbEntityDouble";
            this.cbEntityDouble.Size = new System.Drawing.Size(200, 21);
            this.cbEntityDouble.TabIndex = 15;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(147, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "To";
            // 
            // btnDouble
            // 
            this.btnDouble.Location = new System.Drawing.Point(540, 27);
            this.btnDouble.Name = "btnDouble";
            this.btnDouble.Size = new System.Drawing.Size(75, 23);
            this.btnDouble.TabIndex = 13;
            this.btnDouble.Text = "Search";
            this.btnDouble.UseVisualStyleBackColor = true;
            this.btnDouble.Click += new System.EventHandler(this.btnDouble_Click_1);
            // 
            // llSignOut
            // 
            this.llSignOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.llSignOut.AutoSize = true;
            this.llSignOut.Location = new System.Drawing.Point(785, 8);
            this.llSignOut.Name = "llSignOut";
            this.llSignOut.Size = new System.Drawing.Size(48, 13);
            this.llSignOut.TabIndex = 7;
            this.llSignOut.TabStop = true;
            this.llSignOut.Text = "Sign Out";
            this.llSignOut.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llSignOut_LinkClicked);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 143);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(169, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Select a record and click Recover";
            // 
            // lbNextRecords
            // 
            this.lbNextRecords.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbNextRecords.AutoSize = true;
            this.lbNextRecords.Location = new System.Drawing.Point(715, 148);
            this.lbNextRecords.Name = "lbNextRecords";
            this.lbNextRecords.Size = new System.Drawing.Size(118, 13);
            this.lbNextRecords.TabIndex = 11;
            this.lbNextRecords.TabStop = true;
            this.lbNextRecords.Text = "Next Set of Records >>";
            this.lbNextRecords.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbNextRecords_LinkClicked);
            this.lbNextRecords.Click += new System.EventHandler(this.lbNextRecords_Click);
            // 
            // panelSearch
            // 
            this.panelSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSearch.Controls.Add(this.tabControl1);
            this.panelSearch.Location = new System.Drawing.Point(12, 24);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new System.Drawing.Size(810, 100);
            this.panelSearch.TabIndex = 18;
            // 
            // lbAllSingleSearch
            // 
            this.lbAllSingleSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAllSingleSearch.AutoSize = true;
            this.lbAllSingleSearch.Location = new System.Drawing.Point(604, 148);
            this.lbAllSingleSearch.Name = "lbAllSingleSearch";
            this.lbAllSingleSearch.Size = new System.Drawing.Size(100, 13);
            this.lbAllSingleSearch.TabIndex = 18;
            this.lbAllSingleSearch.TabStop = true;
            this.lbAllSingleSearch.Text = "First Set of Records";
            this.lbAllSingleSearch.Visible = false;
            this.lbAllSingleSearch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbAllSingleSearch_LinkClicked);
            // 
            // progressBarGrid
            // 
            this.progressBarGrid.Location = new System.Drawing.Point(12, 126);
            this.progressBarGrid.Name = "progressBarGrid";
            this.progressBarGrid.Size = new System.Drawing.Size(806, 10);
            this.progressBarGrid.TabIndex = 20;
            this.progressBarGrid.Visible = false;
            // 
            // SingleCalendar1
            // 
            this.SingleCalendar1.Location = new System.Drawing.Point(63, 99);
            this.SingleCalendar1.MaxSelectionCount = 1;
            this.SingleCalendar1.Name = "SingleCalendar1";
            this.SingleCalendar1.TabIndex = 18;
            this.SingleCalendar1.Visible = false;
            this.SingleCalendar1.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.SingleCalendar1_DateSelected);
            // 
            // CalendarFrom
            // 
            this.CalendarFrom.Location = new System.Drawing.Point(47, 99);
            this.CalendarFrom.MaxSelectionCount = 1;
            this.CalendarFrom.Name = "CalendarFrom";
            this.CalendarFrom.TabIndex = 21;
            this.CalendarFrom.Visible = false;
            this.CalendarFrom.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.CalendarFrom_DateSelected);
            // 
            // CalendarTo
            // 
            this.CalendarTo.Location = new System.Drawing.Point(174, 99);
            this.CalendarTo.MaxSelectionCount = 1;
            this.CalendarTo.Name = "CalendarTo";
            this.CalendarTo.TabIndex = 22;
            this.CalendarTo.Visible = false;
            this.CalendarTo.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.CalendarTo_DateSelected);
            // 
            // MainPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(840, 477);
            this.Controls.Add(this.CalendarTo);
            this.Controls.Add(this.CalendarFrom);
            this.Controls.Add(this.SingleCalendar1);
            this.Controls.Add(this.progressBarGrid);
            this.Controls.Add(this.lbAllSingleSearch);
            this.Controls.Add(this.panelSearch);
            this.Controls.Add(this.lbNextRecords);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.llSignOut);
            this.Controls.Add(this.btnRecover);
            this.Controls.Add(this.GVaudit);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainPage";
            this.Text = "CRM Recoverer : Main";
            this.Load += new System.EventHandler(this.MainPage_Load);
            this.Click += new System.EventHandler(this.MainPage_Click);
            ((System.ComponentModel.ISupportInitialize)(this.GVaudit)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabParticularDate.ResumeLayout(false);
            this.tabParticularDate.PerformLayout();
            this.tabDateRange.ResumeLayout(false);
            this.tabDateRange.PerformLayout();
            this.panelSearch.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DataGridView GVaudit;
        private Button btnRecover;
        private TabControl tabControl1;
        private TabPage tabParticularDate;
        private TabPage tabDateRange;
        private Button btnSingleSearch;
        private LinkLabel llSignOut;
        private Label label1;
        private Button btnDouble;
        private Label label4;
        private ComboBox cbEntityDouble;
        private Label label5;
        private LinkLabel lbNextRecords;
        private Panel panelSearch;
        private LinkLabel lbAllSingleSearch;
        private Label label3;
        private ComboBox cbSelectEntity;
        private Label label2;
        private ProgressBar progressBarGrid;
        private TextBox SingleDate;
        private MonthCalendar SingleCalendar1;
        private TextBox txtDateFrom;
        private MonthCalendar CalendarFrom;
        private TextBox txtDateTo;
        private MonthCalendar CalendarTo;
        private Label label6;

    }
}
