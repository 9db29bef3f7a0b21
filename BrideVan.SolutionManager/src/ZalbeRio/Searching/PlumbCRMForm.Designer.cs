namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    partial class PlumbCRMForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlumbCRMForm));
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pnlHeaderBase = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.lblFormDescription = new System.Windows.Forms.Label();
            this.pnlBase = new System.Windows.Forms.Panel();
            this.pnlBaseHeader = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.cmbFormName = new System.Windows.Forms.ComboBox();
            this.lblEditRuleDescription = new System.Windows.Forms.Label();
            this.lblAddRuleDescription = new System.Windows.Forms.Label();
            this.lblAddRule = new System.Windows.Forms.Label();
            this.cmbEditRule = new System.Windows.Forms.ComboBox();
            this.btnUpdateForm = new System.Windows.Forms.Button();
            this.btnClearForm = new System.Windows.Forms.Button();
            this.lblZalbeRioStatus = new System.Windows.Forms.Label();
            this.lblEditRule = new System.Windows.Forms.Label();
            this.cmbEntityName = new System.Windows.Forms.ComboBox();
            this.cmbAddRule = new System.Windows.Forms.ComboBox();
            this.lblZalbeRioAddedToForm = new System.Windows.Forms.Label();
            this.lblFormName = new System.Windows.Forms.Label();
            this.lblEntityName = new System.Windows.Forms.Label();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.pnlBase.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.pnlHeaderBase);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Controls.Add(this.pictureBoxIcon);
            this.pnlHeader.Controls.Add(this.lblFormDescription);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(645, 67);
            this.pnlHeader.TabIndex = 0;
            // 
            // pnlHeaderBase
            // 
            this.pnlHeaderBase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlHeaderBase.BackgroundImage")));
            this.pnlHeaderBase.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlHeaderBase.Location = new System.Drawing.Point(0, 61);
            this.pnlHeaderBase.Name = "pnlHeaderBase";
            this.pnlHeaderBase.Size = new System.Drawing.Size(645, 6);
            this.pnlHeaderBase.TabIndex = 22;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Verdana", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.lblTitle.Location = new System.Drawing.Point(60, 5);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(192, 32);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Update Form";
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.BackColor = System.Drawing.Color.White;
            this.pictureBoxIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxIcon.Image = global::BrideVan.SolutionManager.Properties.Resources.graph_claw_48;
            this.pictureBoxIcon.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBoxIcon.Location = new System.Drawing.Point(8, 6);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(51, 51);
            this.pictureBoxIcon.TabIndex = 21;
            this.pictureBoxIcon.TabStop = false;
            // 
            // lblFormDescription
            // 
            this.lblFormDescription.AutoSize = true;
            this.lblFormDescription.ForeColor = System.Drawing.Color.DimGray;
            this.lblFormDescription.Location = new System.Drawing.Point(65, 40);
            this.lblFormDescription.Name = "lblFormDescription";
            this.lblFormDescription.Size = new System.Drawing.Size(402, 13);
            this.lblFormDescription.TabIndex = 1;
            this.lblFormDescription.Text = "Add / Remove / Update Paribus Interactive™ onto a CRM Entity form";
            // 
            // pnlBase
            // 
            this.pnlBase.BackColor = System.Drawing.Color.AliceBlue;
            this.pnlBase.Controls.Add(this.pnlBaseHeader);
            this.pnlBase.Controls.Add(this.btnClose);
            this.pnlBase.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBase.Location = new System.Drawing.Point(0, 445);
            this.pnlBase.Name = "pnlBase";
            this.pnlBase.Size = new System.Drawing.Size(645, 38);
            this.pnlBase.TabIndex = 2;
            // 
            // pnlBaseHeader
            // 
            this.pnlBaseHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlBaseHeader.BackgroundImage")));
            this.pnlBaseHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBaseHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlBaseHeader.Name = "pnlBaseHeader";
            this.pnlBaseHeader.Size = new System.Drawing.Size(645, 5);
            this.pnlBaseHeader.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(539, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 25);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.cmbFormName);
            this.pnlMain.Controls.Add(this.lblEditRuleDescription);
            this.pnlMain.Controls.Add(this.lblAddRuleDescription);
            this.pnlMain.Controls.Add(this.lblAddRule);
            this.pnlMain.Controls.Add(this.cmbEditRule);
            this.pnlMain.Controls.Add(this.btnUpdateForm);
            this.pnlMain.Controls.Add(this.btnClearForm);
            this.pnlMain.Controls.Add(this.lblZalbeRioStatus);
            this.pnlMain.Controls.Add(this.lblEditRule);
            this.pnlMain.Controls.Add(this.cmbEntityName);
            this.pnlMain.Controls.Add(this.cmbAddRule);
            this.pnlMain.Controls.Add(this.lblZalbeRioAddedToForm);
            this.pnlMain.Controls.Add(this.lblFormName);
            this.pnlMain.Controls.Add(this.lblEntityName);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 67);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(645, 378);
            this.pnlMain.TabIndex = 1;
            // 
            // cmbFormName
            // 
            this.cmbFormName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormName.FormattingEnabled = true;
            this.cmbFormName.Location = new System.Drawing.Point(138, 74);
            this.cmbFormName.Name = "cmbFormName";
            this.cmbFormName.Size = new System.Drawing.Size(472, 21);
            this.cmbFormName.TabIndex = 3;
            this.cmbFormName.SelectedIndexChanged += new System.EventHandler(this.cmbFormName_SelectedIndexChanged);
            // 
            // lblEditRuleDescription
            // 
            this.lblEditRuleDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lblEditRuleDescription.Location = new System.Drawing.Point(138, 219);
            this.lblEditRuleDescription.Name = "lblEditRuleDescription";
            this.lblEditRuleDescription.Size = new System.Drawing.Size(472, 52);
            this.lblEditRuleDescription.TabIndex = 9;
            this.lblEditRuleDescription.Text = "Select the Paribus Interactive™ Search Rule that is to be used when the Dynamics CRM form is in Edit mode (i.e. when editing an existing entity through this form).";
            // 
            // lblAddRuleDescription
            // 
            this.lblAddRuleDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lblAddRuleDescription.Location = new System.Drawing.Point(138, 136);
            this.lblAddRuleDescription.Name = "lblAddRuleDescription";
            this.lblAddRuleDescription.Size = new System.Drawing.Size(472, 52);
            this.lblAddRuleDescription.TabIndex = 6;
            this.lblAddRuleDescription.Text = "Select the Paribus Interactive™ Search Rule that is to be used when the Dynamics CRM form is in Add mode (i.e. when adding a new entity through this form).";
            // 
            // lblAddRule
            // 
            this.lblAddRule.AutoSize = true;
            this.lblAddRule.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAddRule.Location = new System.Drawing.Point(23, 115);
            this.lblAddRule.Name = "lblAddRule";
            this.lblAddRule.Size = new System.Drawing.Size(63, 13);
            this.lblAddRule.TabIndex = 4;
            this.lblAddRule.Text = "Add Rule:";
            // 
            // cmbEditRule
            // 
            this.cmbEditRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEditRule.FormattingEnabled = true;
            this.cmbEditRule.Location = new System.Drawing.Point(138, 195);
            this.cmbEditRule.Name = "cmbEditRule";
            this.cmbEditRule.Size = new System.Drawing.Size(472, 21);
            this.cmbEditRule.TabIndex = 8;
            // 
            // btnUpdateForm
            // 
            this.btnUpdateForm.BackColor = System.Drawing.Color.White;
            this.btnUpdateForm.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnUpdateForm.Enabled = false;
            this.btnUpdateForm.Location = new System.Drawing.Point(465, 328);
            this.btnUpdateForm.Name = "btnUpdateForm";
            this.btnUpdateForm.Size = new System.Drawing.Size(145, 31);
            this.btnUpdateForm.TabIndex = 12;
            this.btnUpdateForm.Text = "Update CRM Form";
            this.btnUpdateForm.UseVisualStyleBackColor = false;
            this.btnUpdateForm.Click += new System.EventHandler(this.btnUpdateForm_Click);
            // 
            // btnClearForm
            // 
            this.btnClearForm.BackColor = System.Drawing.Color.White;
            this.btnClearForm.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClearForm.Enabled = false;
            this.btnClearForm.Location = new System.Drawing.Point(12, 328);
            this.btnClearForm.Name = "btnClearForm";
            this.btnClearForm.Size = new System.Drawing.Size(93, 24);
            this.btnClearForm.TabIndex = 13;
            this.btnClearForm.Text = "Remove";
            this.btnClearForm.UseVisualStyleBackColor = false;
            this.btnClearForm.Visible = false;
            this.btnClearForm.Click += new System.EventHandler(this.btnClearForm_Click);
            // 
            // lblZalbeRioStatus
            // 
            this.lblZalbeRioStatus.AutoSize = true;
            this.lblZalbeRioStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblZalbeRioStatus.Location = new System.Drawing.Point(23, 285);
            this.lblZalbeRioStatus.Name = "lblZalbeRioStatus";
            this.lblZalbeRioStatus.Size = new System.Drawing.Size(81, 13);
            this.lblZalbeRioStatus.TabIndex = 10;
            this.lblZalbeRioStatus.Text = "Form Status:";
            // 
            // lblEditRule
            // 
            this.lblEditRule.AutoSize = true;
            this.lblEditRule.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblEditRule.Location = new System.Drawing.Point(23, 198);
            this.lblEditRule.Name = "lblEditRule";
            this.lblEditRule.Size = new System.Drawing.Size(62, 13);
            this.lblEditRule.TabIndex = 7;
            this.lblEditRule.Text = "Edit Rule:";
            // 
            // cmbEntityName
            // 
            this.cmbEntityName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEntityName.FormattingEnabled = true;
            this.cmbEntityName.Location = new System.Drawing.Point(138, 36);
            this.cmbEntityName.Name = "cmbEntityName";
            this.cmbEntityName.Size = new System.Drawing.Size(472, 21);
            this.cmbEntityName.TabIndex = 1;
            this.cmbEntityName.SelectedIndexChanged += new System.EventHandler(this.cmbEntityName_SelectedIndexChanged);
            // 
            // cmbAddRule
            // 
            this.cmbAddRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAddRule.FormattingEnabled = true;
            this.cmbAddRule.Location = new System.Drawing.Point(138, 112);
            this.cmbAddRule.Name = "cmbAddRule";
            this.cmbAddRule.Size = new System.Drawing.Size(472, 21);
            this.cmbAddRule.TabIndex = 5;
            // 
            // lblZalbeRioAddedToForm
            // 
            this.lblZalbeRioAddedToForm.Location = new System.Drawing.Point(138, 285);
            this.lblZalbeRioAddedToForm.Name = "lblZalbeRioAddedToForm";
            this.lblZalbeRioAddedToForm.Size = new System.Drawing.Size(472, 40);
            this.lblZalbeRioAddedToForm.TabIndex = 11;
            this.lblZalbeRioAddedToForm.Text = "Paribus Interactive™ Not Added to Form";
            // 
            // lblFormName
            // 
            this.lblFormName.AutoSize = true;
            this.lblFormName.Location = new System.Drawing.Point(23, 77);
            this.lblFormName.Name = "lblFormName";
            this.lblFormName.Size = new System.Drawing.Size(107, 13);
            this.lblFormName.TabIndex = 2;
            this.lblFormName.Text = "CRM Entity Form:";
            // 
            // lblEntityName
            // 
            this.lblEntityName.AutoSize = true;
            this.lblEntityName.Location = new System.Drawing.Point(23, 39);
            this.lblEntityName.Name = "lblEntityName";
            this.lblEntityName.Size = new System.Drawing.Size(111, 13);
            this.lblEntityName.TabIndex = 0;
            this.lblEntityName.Text = "CRM Entity Name:";
            // 
            // PlumbCRMForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(645, 483);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlBase);
            this.Controls.Add(this.pnlHeader);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlumbCRMForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Paribus Interactive™ - Update CRM Entity Form";
            this.Activated += new System.EventHandler(this.ConnectToCRMForms_Activated);
            this.Load += new System.EventHandler(this.ConnectToCRMForms_Load);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.pnlBase.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlHeaderBase;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.PictureBox pictureBoxIcon;
        private System.Windows.Forms.Label lblFormDescription;
        private System.Windows.Forms.Panel pnlBase;
        private System.Windows.Forms.Panel pnlBaseHeader;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Label lblEntityName;
        private System.Windows.Forms.Label lblFormName;
        private System.Windows.Forms.Label lblZalbeRioAddedToForm;
        private System.Windows.Forms.ComboBox cmbAddRule;
        private System.Windows.Forms.Label lblAddRule;
        private System.Windows.Forms.ComboBox cmbEditRule;
        private System.Windows.Forms.Label lblEditRule;
        private System.Windows.Forms.Label lblEditRuleDescription;
        private System.Windows.Forms.Label lblAddRuleDescription;
        private System.Windows.Forms.Label lblZalbeRioStatus;
        private System.Windows.Forms.Button btnUpdateForm;
        private System.Windows.Forms.Button btnClearForm;
        private System.Windows.Forms.ComboBox cmbEntityName;
        private System.Windows.Forms.ComboBox cmbFormName;
    }
}
