namespace BrideVan.TNSDataLoader
{
    partial class SyncScreen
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncScreen));
            this.SyncTabs = new System.Windows.Forms.TabControl();
            this.tabSync = new System.Windows.Forms.TabPage();
            this.btnStart = new System.Windows.Forms.Button();
            this.flowTNSEntity = new System.Windows.Forms.FlowLayoutPanel();
            this.labSetupStatus = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lvOutput = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panel4 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.tabAdvanced = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.grpDiagnostics = new System.Windows.Forms.GroupBox();
            this.chkEnableLogging = new System.Windows.Forms.CheckBox();
            this.grpOtherSettings = new System.Windows.Forms.GroupBox();
            this.chkOnlyActiveRecords = new System.Windows.Forms.CheckBox();
            this.numPageSize = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.grpTNSPurge = new System.Windows.Forms.GroupBox();
            this.lblPurgeTNS = new System.Windows.Forms.Label();
            this.btnPurgeTNSData = new System.Windows.Forms.Button();
            this.pnlBase = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblStatusBarInfo = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.backgroundProcess = new System.ComponentModel.BackgroundWorker();
            this.timerPurgeTNS = new System.Windows.Forms.Timer(this.components);
            this.SyncTabs.SuspendLayout();
            this.tabSync.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.tabAdvanced.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.grpDiagnostics.SuspendLayout();
            this.grpOtherSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPageSize)).BeginInit();
            this.grpTNSPurge.SuspendLayout();
            this.pnlBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // SyncTabs
            // 
            this.SyncTabs.Controls.Add(this.tabSync);
            this.SyncTabs.Controls.Add(this.tabAdvanced);
            this.SyncTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SyncTabs.Location = new System.Drawing.Point(0, 0);
            this.SyncTabs.Name = "SyncTabs";
            this.SyncTabs.SelectedIndex = 0;
            this.SyncTabs.Size = new System.Drawing.Size(889, 573);
            this.SyncTabs.TabIndex = 0;
            this.SyncTabs.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.SyncTabs_Selecting);
            // 
            // tabSync
            // 
            this.tabSync.BackColor = System.Drawing.Color.White;
            this.tabSync.Controls.Add(this.btnStart);
            this.tabSync.Controls.Add(this.flowTNSEntity);
            this.tabSync.Controls.Add(this.labSetupStatus);
            this.tabSync.Controls.Add(this.panel3);
            this.tabSync.Location = new System.Drawing.Point(4, 22);
            this.tabSync.Name = "tabSync";
            this.tabSync.Padding = new System.Windows.Forms.Padding(3);
            this.tabSync.Size = new System.Drawing.Size(881, 547);
            this.tabSync.TabIndex = 0;
            this.tabSync.Text = "Sync Settings";
            // 
            // btnStart
            // 
            this.btnStart.BackColor = System.Drawing.Color.White;
            this.btnStart.Location = new System.Drawing.Point(771, 353);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(100, 24);
            this.btnStart.TabIndex = 2;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // flowTNSEntity
            // 
            this.flowTNSEntity.AutoScroll = true;
            this.flowTNSEntity.BackColor = System.Drawing.Color.White;
            this.flowTNSEntity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowTNSEntity.Location = new System.Drawing.Point(12, 6);
            this.flowTNSEntity.MaximumSize = new System.Drawing.Size(858, 343);
            this.flowTNSEntity.Name = "flowTNSEntity";
            this.flowTNSEntity.Size = new System.Drawing.Size(858, 343);
            this.flowTNSEntity.TabIndex = 0;
            // 
            // labSetupStatus
            // 
            this.labSetupStatus.AutoSize = true;
            this.labSetupStatus.Location = new System.Drawing.Point(9, 359);
            this.labSetupStatus.Name = "labSetupStatus";
            this.labSetupStatus.Size = new System.Drawing.Size(205, 13);
            this.labSetupStatus.TabIndex = 1;
            this.labSetupStatus.Text = "<< Info about the setup status >>";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lvOutput);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(3, 382);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(875, 162);
            this.panel3.TabIndex = 28;
            // 
            // lvOutput
            // 
            this.lvOutput.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvOutput.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvOutput.FullRowSelect = true;
            this.lvOutput.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvOutput.HideSelection = false;
            this.lvOutput.LargeImageList = this.imageList;
            this.lvOutput.Location = new System.Drawing.Point(0, 26);
            this.lvOutput.MultiSelect = false;
            this.lvOutput.Name = "lvOutput";
            this.lvOutput.Size = new System.Drawing.Size(875, 136);
            this.lvOutput.SmallImageList = this.imageList;
            this.lvOutput.TabIndex = 1;
            this.lvOutput.UseCompatibleStateImageBehavior = false;
            this.lvOutput.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Action";
            this.columnHeader1.Width = 140;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Result";
            this.columnHeader2.Width = 630;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "GreenT");
            this.imageList.Images.SetKeyName(1, "GreenC");
            this.imageList.Images.SetKeyName(2, "GreenS");
            this.imageList.Images.SetKeyName(3, "GreenS-BBG");
            this.imageList.Images.SetKeyName(4, "BlueT");
            this.imageList.Images.SetKeyName(5, "BlueC");
            this.imageList.Images.SetKeyName(6, "BlueS");
            this.imageList.Images.SetKeyName(7, "RedT");
            this.imageList.Images.SetKeyName(8, "RedS");
            this.imageList.Images.SetKeyName(9, "RedS-BBG");
            this.imageList.Images.SetKeyName(10, "YellowT");
            this.imageList.Images.SetKeyName(11, "YellowC");
            this.imageList.Images.SetKeyName(12, "YellowS");
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel4.Controls.Add(this.label5);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(875, 26);
            this.panel4.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.label5.Location = new System.Drawing.Point(6, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(93, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Process Output";
            // 
            // tabAdvanced
            // 
            this.tabAdvanced.BackColor = System.Drawing.Color.White;
            this.tabAdvanced.Controls.Add(this.groupBox1);
            this.tabAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tabAdvanced.Name = "tabAdvanced";
            this.tabAdvanced.Padding = new System.Windows.Forms.Padding(3);
            this.tabAdvanced.Size = new System.Drawing.Size(881, 547);
            this.tabAdvanced.TabIndex = 1;
            this.tabAdvanced.Text = "Advanced Settings";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.grpDiagnostics);
            this.groupBox1.Controls.Add(this.grpOtherSettings);
            this.groupBox1.Controls.Add(this.grpTNSPurge);
            this.groupBox1.Location = new System.Drawing.Point(8, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(865, 316);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Advanced Settings";
            // 
            // grpDiagnostics
            // 
            this.grpDiagnostics.Controls.Add(this.chkEnableLogging);
            this.grpDiagnostics.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpDiagnostics.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.grpDiagnostics.Location = new System.Drawing.Point(6, 243);
            this.grpDiagnostics.Name = "grpDiagnostics";
            this.grpDiagnostics.Size = new System.Drawing.Size(853, 66);
            this.grpDiagnostics.TabIndex = 2;
            this.grpDiagnostics.TabStop = false;
            this.grpDiagnostics.Text = "Diagnostics";
            // 
            // chkEnableLogging
            // 
            this.chkEnableLogging.AutoSize = true;
            this.chkEnableLogging.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkEnableLogging.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkEnableLogging.Location = new System.Drawing.Point(40, 28);
            this.chkEnableLogging.Name = "chkEnableLogging";
            this.chkEnableLogging.Size = new System.Drawing.Size(112, 17);
            this.chkEnableLogging.TabIndex = 0;
            this.chkEnableLogging.Text = "Enable Logging";
            this.chkEnableLogging.UseVisualStyleBackColor = true;
            this.chkEnableLogging.CheckedChanged += new System.EventHandler(this.chkEnableLogging_CheckedChanged);
            // 
            // grpOtherSettings
            // 
            this.grpOtherSettings.Controls.Add(this.chkOnlyActiveRecords);
            this.grpOtherSettings.Controls.Add(this.numPageSize);
            this.grpOtherSettings.Controls.Add(this.label1);
            this.grpOtherSettings.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpOtherSettings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.grpOtherSettings.Location = new System.Drawing.Point(6, 127);
            this.grpOtherSettings.Name = "grpOtherSettings";
            this.grpOtherSettings.Size = new System.Drawing.Size(853, 110);
            this.grpOtherSettings.TabIndex = 1;
            this.grpOtherSettings.TabStop = false;
            this.grpOtherSettings.Text = "Other Settings";
            // 
            // chkOnlyActiveRecords
            // 
            this.chkOnlyActiveRecords.AutoSize = true;
            this.chkOnlyActiveRecords.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkOnlyActiveRecords.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkOnlyActiveRecords.Location = new System.Drawing.Point(40, 66);
            this.chkOnlyActiveRecords.Name = "chkOnlyActiveRecords";
            this.chkOnlyActiveRecords.Size = new System.Drawing.Size(194, 17);
            this.chkOnlyActiveRecords.TabIndex = 2;
            this.chkOnlyActiveRecords.Text = "Only Process \'Active\' Records";
            this.chkOnlyActiveRecords.UseVisualStyleBackColor = true;
            this.chkOnlyActiveRecords.CheckedChanged += new System.EventHandler(this.chkOnlyActiveRecords_CheckedChanged);
            // 
            // numPageSize
            // 
            this.numPageSize.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numPageSize.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numPageSize.Location = new System.Drawing.Point(175, 29);
            this.numPageSize.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numPageSize.Name = "numPageSize";
            this.numPageSize.Size = new System.Drawing.Size(92, 21);
            this.numPageSize.TabIndex = 1;
            this.numPageSize.ValueChanged += new System.EventHandler(this.numPageSize_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(36, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Results Page Size:";
            // 
            // grpTNSPurge
            // 
            this.grpTNSPurge.Controls.Add(this.lblPurgeTNS);
            this.grpTNSPurge.Controls.Add(this.btnPurgeTNSData);
            this.grpTNSPurge.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpTNSPurge.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.grpTNSPurge.Location = new System.Drawing.Point(6, 30);
            this.grpTNSPurge.Name = "grpTNSPurge";
            this.grpTNSPurge.Size = new System.Drawing.Size(853, 91);
            this.grpTNSPurge.TabIndex = 0;
            this.grpTNSPurge.TabStop = false;
            this.grpTNSPurge.Text = "intelli-TNS Data Management";
            // 
            // lblPurgeTNS
            // 
            this.lblPurgeTNS.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPurgeTNS.ForeColor = System.Drawing.Color.DarkRed;
            this.lblPurgeTNS.Location = new System.Drawing.Point(198, 19);
            this.lblPurgeTNS.Name = "lblPurgeTNS";
            this.lblPurgeTNS.Size = new System.Drawing.Size(444, 32);
            this.lblPurgeTNS.TabIndex = 0;
            this.lblPurgeTNS.Text = "WARNING: Clicking this button will remove ALL existing intelli-TNS records!";
            this.lblPurgeTNS.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnPurgeTNSData
            // 
            this.btnPurgeTNSData.BackColor = System.Drawing.Color.White;
            this.btnPurgeTNSData.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPurgeTNSData.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPurgeTNSData.Location = new System.Drawing.Point(298, 54);
            this.btnPurgeTNSData.Name = "btnPurgeTNSData";
            this.btnPurgeTNSData.Size = new System.Drawing.Size(239, 26);
            this.btnPurgeTNSData.TabIndex = 1;
            this.btnPurgeTNSData.Text = "Delete ALL intelli-TNS Data";
            this.btnPurgeTNSData.UseVisualStyleBackColor = false;
            this.btnPurgeTNSData.Click += new System.EventHandler(this.btnPurgeTNSData_Click);
            // 
            // pnlBase
            // 
            this.pnlBase.BackColor = System.Drawing.Color.AliceBlue;
            this.pnlBase.Controls.Add(this.btnCancel);
            this.pnlBase.Controls.Add(this.lblStatusBarInfo);
            this.pnlBase.Controls.Add(this.panel2);
            this.pnlBase.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBase.Location = new System.Drawing.Point(0, 573);
            this.pnlBase.Name = "pnlBase";
            this.pnlBase.Size = new System.Drawing.Size(889, 38);
            this.pnlBase.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(781, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblStatusBarInfo
            // 
            this.lblStatusBarInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStatusBarInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.lblStatusBarInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblStatusBarInfo.Location = new System.Drawing.Point(0, 5);
            this.lblStatusBarInfo.Name = "lblStatusBarInfo";
            this.lblStatusBarInfo.Size = new System.Drawing.Size(441, 33);
            this.lblStatusBarInfo.TabIndex = 1;
            this.lblStatusBarInfo.Text = "<<STATUSBARINFO>>";
            this.lblStatusBarInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(889, 5);
            this.panel2.TabIndex = 0;
            // 
            // backgroundProcess
            // 
            this.backgroundProcess.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundProcess_DoWork);
            this.backgroundProcess.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundProcess_ProgressChanged);
            this.backgroundProcess.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundProcess_RunWorkerCompleted);
            // 
            // timerPurgeTNS
            // 
            this.timerPurgeTNS.Interval = 1000;
            this.timerPurgeTNS.Tick += new System.EventHandler(this.timerPurgeTNS_Tick);
            // 
            // SyncScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(889, 611);
            this.Controls.Add(this.SyncTabs);
            this.Controls.Add(this.pnlBase);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TNS Data Loader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SyncScreen_FormClosing);
            this.Load += new System.EventHandler(this.SyncScreen_Load);
            this.SyncTabs.ResumeLayout(false);
            this.tabSync.ResumeLayout(false);
            this.tabSync.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.tabAdvanced.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.grpDiagnostics.ResumeLayout(false);
            this.grpDiagnostics.PerformLayout();
            this.grpOtherSettings.ResumeLayout(false);
            this.grpOtherSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPageSize)).EndInit();
            this.grpTNSPurge.ResumeLayout(false);
            this.pnlBase.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl SyncTabs;
        private System.Windows.Forms.TabPage tabSync;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.FlowLayoutPanel flowTNSEntity;
        private System.Windows.Forms.Label labSetupStatus;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ListView lvOutput;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel pnlBase;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblStatusBarInfo;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TabPage tabAdvanced;
        private Progress progressIndicator = new Progress();
        private System.ComponentModel.BackgroundWorker backgroundProcess;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox grpDiagnostics;
        private System.Windows.Forms.CheckBox chkEnableLogging;
        private System.Windows.Forms.GroupBox grpOtherSettings;
        private System.Windows.Forms.NumericUpDown numPageSize;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpTNSPurge;
        private System.Windows.Forms.Label lblPurgeTNS;
        private System.Windows.Forms.Button btnPurgeTNSData;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Timer timerPurgeTNS;
        private System.Windows.Forms.CheckBox chkOnlyActiveRecords;
    }
}
