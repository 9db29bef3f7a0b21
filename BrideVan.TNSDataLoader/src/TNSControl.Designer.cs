namespace BrideVan.TNSDataLoader
{
    partial class TNSControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TNSControl));
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.lblInfoPanelMessage = new System.Windows.Forms.Label();
            this.picInfoPanel = new System.Windows.Forms.PictureBox();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.pnlStatusText = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.btnManage = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lblDescription1 = new System.Windows.Forms.Label();
            this.pnlHeaderBaseline = new System.Windows.Forms.Panel();
            this.pnlInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInfoPanel)).BeginInit();
            this.pnlStatus.SuspendLayout();
            this.pnlStatusText.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlInfo
            // 
            this.pnlInfo.BackColor = System.Drawing.Color.LightYellow;
            this.pnlInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlInfo.Controls.Add(this.lblInfoPanelMessage);
            this.pnlInfo.Controls.Add(this.picInfoPanel);
            this.pnlInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlInfo.Location = new System.Drawing.Point(0, 110);
            this.pnlInfo.Margin = new System.Windows.Forms.Padding(0);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Size = new System.Drawing.Size(931, 25);
            this.pnlInfo.TabIndex = 78;
            this.pnlInfo.Visible = false;
            // 
            // lblInfoPanelMessage
            // 
            this.lblInfoPanelMessage.AutoEllipsis = true;
            this.lblInfoPanelMessage.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblInfoPanelMessage.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoPanelMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblInfoPanelMessage.Location = new System.Drawing.Point(35, 0);
            this.lblInfoPanelMessage.MaximumSize = new System.Drawing.Size(850, 50);
            this.lblInfoPanelMessage.Name = "lblInfoPanelMessage";
            this.lblInfoPanelMessage.Padding = new System.Windows.Forms.Padding(0, 4, 0, 3);
            this.lblInfoPanelMessage.Size = new System.Drawing.Size(850, 23);
            this.lblInfoPanelMessage.TabIndex = 78;
            this.lblInfoPanelMessage.Text = "Information Panel Message";
            this.lblInfoPanelMessage.UseMnemonic = false;
            // 
            // picInfoPanel
            // 
            this.picInfoPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picInfoPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.picInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.picInfoPanel.Name = "picInfoPanel";
            this.picInfoPanel.Size = new System.Drawing.Size(35, 23);
            this.picInfoPanel.TabIndex = 0;
            this.picInfoPanel.TabStop = false;
            // 
            // pnlStatus
            // 
            this.pnlStatus.BackColor = System.Drawing.Color.FromArgb(0, 94, 184);
            this.pnlStatus.Controls.Add(this.pnlStatusText);
            this.pnlStatus.Controls.Add(this.lblTitle);
            this.pnlStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlStatus.Location = new System.Drawing.Point(0, 0);
            this.pnlStatus.Margin = new System.Windows.Forms.Padding(0);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(931, 36);
            this.pnlStatus.TabIndex = 80;
            // 
            // pnlStatusText
            // 
            this.pnlStatusText.BackColor = System.Drawing.Color.FromArgb(0, 94, 184);
            this.pnlStatusText.Controls.Add(this.label1);
            this.pnlStatusText.Controls.Add(this.lblStatus);
            this.pnlStatusText.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlStatusText.Location = new System.Drawing.Point(549, 0);
            this.pnlStatusText.Name = "pnlStatusText";
            this.pnlStatusText.Size = new System.Drawing.Size(382, 36);
            this.pnlStatusText.TabIndex = 80;
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Right;
            this.label1.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(262, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.label1.MaximumSize = new System.Drawing.Size(600, 50);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.label1.Size = new System.Drawing.Size(76, 27);
            this.label1.TabIndex = 81;
            this.label1.Text = "Status: ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label1.UseMnemonic = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoEllipsis = true;
            this.lblStatus.AutoSize = true;
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblStatus.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.Color.White;
            this.lblStatus.Location = new System.Drawing.Point(338, 0);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblStatus.MaximumSize = new System.Drawing.Size(600, 50);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Padding = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.lblStatus.Size = new System.Drawing.Size(44, 27);
            this.lblStatus.TabIndex = 80;
            this.lblStatus.Text = "N/A";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblStatus.UseMnemonic = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTitle.Font = new System.Drawing.Font("Verdana", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.MaximumSize = new System.Drawing.Size(600, 50);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.lblTitle.Size = new System.Drawing.Size(341, 31);
            this.lblTitle.TabIndex = 77;
            this.lblTitle.Text = "intelli-TNS - Data Load Utility";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblTitle.UseMnemonic = false;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.btnManage);
            this.pnlMain.Controls.Add(this.pictureBox2);
            this.pnlMain.Controls.Add(this.lblDescription1);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 40);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(931, 70);
            this.pnlMain.TabIndex = 82;
            // 
            // btnManage
            // 
            this.btnManage.BackColor = System.Drawing.Color.White;
            this.btnManage.Location = new System.Drawing.Point(769, 19);
            this.btnManage.Name = "btnManage";
            this.btnManage.Size = new System.Drawing.Size(120, 32);
            this.btnManage.TabIndex = 80;
            this.btnManage.Text = "Load Data...";
            this.btnManage.UseVisualStyleBackColor = false;
            this.btnManage.Click += new System.EventHandler(this.btnManage_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = global::BrideVan.TNSDataLoader.Properties.Resources.data_preferences;
            this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox2.Location = new System.Drawing.Point(8, 10);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(56, 52);
            this.pictureBox2.TabIndex = 78;
            this.pictureBox2.TabStop = false;
            // 
            // lblDescription1
            // 
            this.lblDescription1.AutoSize = true;
            this.lblDescription1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription1.ForeColor = System.Drawing.Color.FromArgb(0, 94, 184);
            this.lblDescription1.Location = new System.Drawing.Point(73, 10);
            this.lblDescription1.MaximumSize = new System.Drawing.Size(500, 50);
            this.lblDescription1.Name = "lblDescription1";
            this.lblDescription1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.lblDescription1.Size = new System.Drawing.Size(302, 16);
            this.lblDescription1.TabIndex = 77;
            this.lblDescription1.Text = "Click Load Data for access to the TNS Data Loader:";
            // 
            // pnlHeaderBaseline
            // 
            this.pnlHeaderBaseline.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlHeaderBaseline.BackgroundImage")));
            this.pnlHeaderBaseline.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeaderBaseline.Location = new System.Drawing.Point(0, 36);
            this.pnlHeaderBaseline.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeaderBaseline.Name = "pnlHeaderBaseline";
            this.pnlHeaderBaseline.Size = new System.Drawing.Size(931, 4);
            this.pnlHeaderBaseline.TabIndex = 81;
            // 
            // TNSControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlHeaderBaseline);
            this.Controls.Add(this.pnlInfo);
            this.Controls.Add(this.pnlStatus);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximumSize = new System.Drawing.Size(933, 400);
            this.MinimumSize = new System.Drawing.Size(933, 100);
            this.Name = "TNSControl";
            this.Size = new System.Drawing.Size(931, 135);
            this.pnlInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picInfoPanel)).EndInit();
            this.pnlStatus.ResumeLayout(false);
            this.pnlStatus.PerformLayout();
            this.pnlStatusText.ResumeLayout(false);
            this.pnlStatusText.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Controls
        private System.Windows.Forms.Panel pnlInfo;
        private System.Windows.Forms.Label lblInfoPanelMessage;
        private System.Windows.Forms.PictureBox picInfoPanel;
        private System.Windows.Forms.Panel pnlHeaderBaseline;
        private System.Windows.Forms.Panel pnlStatus;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Button btnManage;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lblDescription1;
        private System.Windows.Forms.Panel pnlStatusText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblStatus;
        #endregion Controls
    }
}
