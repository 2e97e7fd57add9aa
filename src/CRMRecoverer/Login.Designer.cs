namespace CRMRecoverer
{
    partial class Login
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Login));
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.grpDeploymentType = new System.Windows.Forms.GroupBox();
            this.rbIFD = new System.Windows.Forms.RadioButton();
            this.rbOnpremise = new System.Windows.Forms.RadioButton();
            this.rbOnline = new System.Windows.Forms.RadioButton();
            this.txtPWD = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtServerUrl = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.grpServerConfig = new System.Windows.Forms.GroupBox();
            this.rbHttps = new System.Windows.Forms.RadioButton();
            this.rbHttp = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.panelOrgList = new System.Windows.Forms.Panel();
            this.Organizations = new System.Windows.Forms.Label();
            this.lbOrganizations = new System.Windows.Forms.ListBox();
            this.btnSIgnIn = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelSubmit = new System.Windows.Forms.Panel();
            this.panelProgressbar = new System.Windows.Forms.Panel();
            this.lblLoad = new System.Windows.Forms.Label();
            this.grpDeploymentType.SuspendLayout();
            this.grpServerConfig.SuspendLayout();
            this.panelOrgList.SuspendLayout();
            this.panelSubmit.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(153, 199);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(203, 20);
            this.txtUserName.TabIndex = 5;
            // 
            // grpDeploymentType
            // 
            this.grpDeploymentType.Controls.Add(this.rbIFD);
            this.grpDeploymentType.Controls.Add(this.rbOnpremise);
            this.grpDeploymentType.Controls.Add(this.rbOnline);
            this.grpDeploymentType.Location = new System.Drawing.Point(153, 64);
            this.grpDeploymentType.Name = "grpDeploymentType";
            this.grpDeploymentType.Size = new System.Drawing.Size(203, 39);
            this.grpDeploymentType.TabIndex = 8;
            this.grpDeploymentType.TabStop = false;
            // 
            // rbIFD
            // 
            this.rbIFD.AutoSize = true;
            this.rbIFD.Location = new System.Drawing.Point(148, 14);
            this.rbIFD.Name = "rbIFD";
            this.rbIFD.Size = new System.Drawing.Size(42, 17);
            this.rbIFD.TabIndex = 11;
            this.rbIFD.TabStop = true;
            this.rbIFD.Text = "IFD";
            this.rbIFD.UseVisualStyleBackColor = true;
            this.rbIFD.CheckedChanged += new System.EventHandler(this.rbIFD_CheckedChanged);
            // 
            // rbOnpremise
            // 
            this.rbOnpremise.AutoSize = true;
            this.rbOnpremise.Location = new System.Drawing.Point(67, 14);
            this.rbOnpremise.Name = "rbOnpremise";
            this.rbOnpremise.Size = new System.Drawing.Size(75, 17);
            this.rbOnpremise.TabIndex = 10;
            this.rbOnpremise.TabStop = true;
            this.rbOnpremise.Text = "Onpremise";
            this.rbOnpremise.UseVisualStyleBackColor = true;
            this.rbOnpremise.CheckedChanged += new System.EventHandler(this.rbOnpremise_CheckedChanged);
            // 
            // rbOnline
            // 
            this.rbOnline.AutoSize = true;
            this.rbOnline.Checked = true;
            this.rbOnline.Location = new System.Drawing.Point(6, 14);
            this.rbOnline.Name = "rbOnline";
            this.rbOnline.Size = new System.Drawing.Size(55, 17);
            this.rbOnline.TabIndex = 9;
            this.rbOnline.TabStop = true;
            this.rbOnline.Text = "Online";
            this.rbOnline.UseVisualStyleBackColor = true;
            this.rbOnline.CheckedChanged += new System.EventHandler(this.rbOnline_CheckedChanged);
            // 
            // txtPWD
            // 
            this.txtPWD.Location = new System.Drawing.Point(153, 241);
            this.txtPWD.Name = "txtPWD";
            this.txtPWD.PasswordChar = '*';
            this.txtPWD.Size = new System.Drawing.Size(202, 20);
            this.txtPWD.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(65, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "CRM setup style";
            // 
            // txtServerUrl
            // 
            this.txtServerUrl.Location = new System.Drawing.Point(155, 136);
            this.txtServerUrl.Name = "txtServerUrl";
            this.txtServerUrl.Size = new System.Drawing.Size(201, 20);
            this.txtServerUrl.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(96, 244);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Password";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(136, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Server url And Port Number";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(89, 202);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "User Name";
            // 
            // grpServerConfig
            // 
            this.grpServerConfig.Controls.Add(this.rbHttps);
            this.grpServerConfig.Controls.Add(this.rbHttp);
            this.grpServerConfig.Location = new System.Drawing.Point(155, 155);
            this.grpServerConfig.Name = "grpServerConfig";
            this.grpServerConfig.Size = new System.Drawing.Size(201, 32);
            this.grpServerConfig.TabIndex = 2;
            this.grpServerConfig.TabStop = false;
            // 
            // rbHttps
            // 
            this.rbHttps.AutoSize = true;
            this.rbHttps.Checked = true;
            this.rbHttps.Location = new System.Drawing.Point(115, 10);
            this.rbHttps.Name = "rbHttps";
            this.rbHttps.Size = new System.Drawing.Size(50, 17);
            this.rbHttps.TabIndex = 4;
            this.rbHttps.TabStop = true;
            this.rbHttps.Text = "Https";
            this.rbHttps.UseVisualStyleBackColor = true;
            // 
            // rbHttp
            // 
            this.rbHttp.AutoSize = true;
            this.rbHttp.Location = new System.Drawing.Point(6, 10);
            this.rbHttp.Name = "rbHttp";
            this.rbHttp.Size = new System.Drawing.Size(45, 17);
            this.rbHttp.TabIndex = 3;
            this.rbHttp.TabStop = true;
            this.rbHttp.Text = "Http";
            this.rbHttp.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(31, 167);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(118, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Server Configuration for";
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(281, 284);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(75, 23);
            this.btnSubmit.TabIndex = 12;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // panelOrgList
            // 
            this.panelOrgList.Controls.Add(this.Organizations);
            this.panelOrgList.Controls.Add(this.lbOrganizations);
            this.panelOrgList.Controls.Add(this.btnSIgnIn);
            this.panelOrgList.Controls.Add(this.btnCancel);
            this.panelOrgList.Location = new System.Drawing.Point(403, 0);
            this.panelOrgList.Name = "panelOrgList";
            this.panelOrgList.Size = new System.Drawing.Size(433, 318);
            this.panelOrgList.TabIndex = 11;
            // 
            // Organizations
            // 
            this.Organizations.AutoSize = true;
            this.Organizations.Location = new System.Drawing.Point(21, 67);
            this.Organizations.Name = "Organizations";
            this.Organizations.Size = new System.Drawing.Size(71, 13);
            this.Organizations.TabIndex = 9;
            this.Organizations.Text = "Organizations";
            // 
            // lbOrganizations
            // 
            this.lbOrganizations.FormattingEnabled = true;
            this.lbOrganizations.Location = new System.Drawing.Point(25, 85);
            this.lbOrganizations.Name = "lbOrganizations";
            this.lbOrganizations.Size = new System.Drawing.Size(386, 160);
            this.lbOrganizations.TabIndex = 13;
            this.lbOrganizations.TabStop = false;
            // 
            // btnSIgnIn
            // 
            this.btnSIgnIn.Location = new System.Drawing.Point(244, 264);
            this.btnSIgnIn.Name = "btnSIgnIn";
            this.btnSIgnIn.Size = new System.Drawing.Size(75, 23);
            this.btnSIgnIn.TabIndex = 14;
            this.btnSIgnIn.Text = "Sign In";
            this.btnSIgnIn.UseVisualStyleBackColor = true;
            this.btnSIgnIn.Click += new System.EventHandler(this.btnSIgnIn_Click_1);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(336, 264);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panelSubmit
            // 
            this.panelSubmit.Controls.Add(this.label4);
            this.panelSubmit.Controls.Add(this.btnSubmit);
            this.panelSubmit.Controls.Add(this.txtUserName);
            this.panelSubmit.Controls.Add(this.label6);
            this.panelSubmit.Controls.Add(this.grpDeploymentType);
            this.panelSubmit.Controls.Add(this.grpServerConfig);
            this.panelSubmit.Controls.Add(this.txtPWD);
            this.panelSubmit.Controls.Add(this.label1);
            this.panelSubmit.Controls.Add(this.txtServerUrl);
            this.panelSubmit.Controls.Add(this.label5);
            this.panelSubmit.Controls.Add(this.label2);
            this.panelSubmit.Location = new System.Drawing.Point(0, 0);
            this.panelSubmit.Name = "panelSubmit";
            this.panelSubmit.Size = new System.Drawing.Size(397, 318);
            this.panelSubmit.TabIndex = 14;
            // 
            // panelProgressbar
            // 
            this.panelProgressbar.Location = new System.Drawing.Point(6, 362);
            this.panelProgressbar.Name = "panelProgressbar";
            this.panelProgressbar.Size = new System.Drawing.Size(828, 35);
            this.panelProgressbar.TabIndex = 17;
            // 
            // lblLoad
            // 
            this.lblLoad.AutoSize = true;
            this.lblLoad.Location = new System.Drawing.Point(3, 346);
            this.lblLoad.Name = "lblLoad";
            this.lblLoad.Size = new System.Drawing.Size(0, 13);
            this.lblLoad.TabIndex = 0;
            // 
            // Login
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(840, 407);
            this.Controls.Add(this.lblLoad);
            this.Controls.Add(this.panelProgressbar);
            this.Controls.Add(this.panelSubmit);
            this.Controls.Add(this.panelOrgList);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Login";
            this.Text = "CRM Recoverer : Login";
            this.Load += new System.EventHandler(this.Login_Load);
            this.grpDeploymentType.ResumeLayout(false);
            this.grpDeploymentType.PerformLayout();
            this.grpServerConfig.ResumeLayout(false);
            this.grpServerConfig.PerformLayout();
            this.panelOrgList.ResumeLayout(false);
            this.panelOrgList.PerformLayout();
            this.panelSubmit.ResumeLayout(false);
            this.panelSubmit.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.GroupBox grpDeploymentType;
        private System.Windows.Forms.RadioButton rbIFD;
        private System.Windows.Forms.RadioButton rbOnpremise;
        private System.Windows.Forms.RadioButton rbOnline;
        private System.Windows.Forms.TextBox txtPWD;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtServerUrl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpServerConfig;
        private System.Windows.Forms.RadioButton rbHttps;
        private System.Windows.Forms.RadioButton rbHttp;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Panel panelSubmit;
        private System.Windows.Forms.Panel panelOrgList;
        private System.Windows.Forms.Label Organizations;
        private System.Windows.Forms.ListBox lbOrganizations;
        private System.Windows.Forms.Button btnSIgnIn;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panelProgressbar;
        private System.Windows.Forms.Label lblLoad;
    }
}
