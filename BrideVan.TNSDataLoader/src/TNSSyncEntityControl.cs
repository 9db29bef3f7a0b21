/*
 * Shows one entity's sync row: its display and logical names, its last sync date, an include
 * checkbox, and a progress icon with a message. The constructor that takes an EntityConfiguration
 * fills the row and marks it included and ready. Callers then drive the row through
 * UpdateProgress, UpdateLastSyncDate and EnableControls, while the checkbox keeps IncludeInSync in
 * step. The last sync date shown here is also written back to the configuration object.
 */
using BrideVan.TNSDataLoader.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrideVan.TNSDataLoader
{
    public class TNSSyncEntityControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Set once per instance to a fresh Guid, giving each row a distinct identity.
        /// </summary>
        private Guid controlID;

        public Guid ControlID
        {
            get { return controlID; }
        }

        private bool processed;

        public bool Processed
        {
            get { return processed; }
            set { processed = value; }
        }

        /// <summary>
        /// Only the constructor taking an EntityConfiguration sets this; the parameterless one
        /// leaves it null.
        /// </summary>
        private EntityConfiguration config;

        public EntityConfiguration Config
        {
            get { return config; }
        }

        private bool includeInSync;

        public bool IncludeInSync
        {
            get { return includeInSync; }
            // Setting Checked raises CheckedChanged when the value differs, which calls
            // UpdateIncludeInSync and sets this property again with the same value; that second
            // assignment leaves Checked unchanged, so the loop stops after one round.
            set
            {
                includeInSync = value;
                chkIncludeInSync.Checked = value;
            }
        }
        #endregion Properties

        #region Constructors
        public TNSSyncEntityControl()
        {
            InitializeComponent();
            controlID = Guid.NewGuid();
        }

        public TNSSyncEntityControl(EntityConfiguration Config)
        {
            InitializeComponent();
            controlID = Guid.NewGuid();
            config = Config;

            LoadFormData();
        }
        #endregion Constructors

        #region Local Methods
        private void LoadFormData()
        {
            lblEntityName.Text = String.Format("{0} ({1})", Config.DisplayName, Config.Name);
            // Dates at or below the CRM minimum mean the entity was never synced; other dates show
            // the day, full month name, year and 24-hour time.
            lblLastSyncDate.Text = Config.LastSyncDate <= Constants.CrmDateTimeMinValue ? "Never" : Config.LastSyncDate.ToString("dd MMMM yyyy HH:mm");

            UpdateProgress("Ready to Sync...", ProgressState.Ready);
            UpdateIncludeInSync(true);
        }

        internal void UpdateIncludeInSync(bool Include)
        {
            IncludeInSync = Include;
            // An excluded row shows the Error icon with a message saying it will be skipped.
            UpdateProgress(Include ? "Ready to Sync..." : "Will not be processed.", Include ? ProgressState.Ready : ProgressState.Error);
        }

        public void UpdateProgress(String Message, ProgressState State)
        {
            lblProgress.Text = Message;
            // Both picture boxes sit at the same spot, so only one is made visible: the animated
            // progress image while processing, otherwise the state icon.
            if (State == ProgressState.Processing)
            {
                picProcessing.Visible = true;
                picProcessState.Visible = false;
            }
            else
            {
                // The image is looked up by the enum name, so each ProgressState name must match a
                // key set in InitializeComponent: completed, processing, error, ready or ignored.
                picProcessState.Image = imgListProcessingSteps.Images[State.ToString()];
                picProcessing.Visible = false;
                picProcessState.Visible = true;
            }
        }

        public void UpdateLastSyncDate(DateTime LastSyncDate)
        {
            lblLastSyncDate.Text = LastSyncDate <= Constants.CrmDateTimeMinValue ? "Never" : LastSyncDate.ToString("dd MMMM yyyy HH:mm");
            // Also stored on Config so that later reads of the configuration see the new date.
            Config.LastSyncDate = LastSyncDate;
        }

        public void EnableControls(Boolean Enable)
        {
            // Only the checkbox is toggled; the labels and icons stay as they are.
            chkIncludeInSync.Enabled = Enable;
        }
        #endregion Local Methods

        #region Events
        private void chkIncludeInSync_CheckedChanged(object sender, EventArgs e)
        {
            UpdateIncludeInSync(chkIncludeInSync.Checked);
        }
        #endregion Events

        #region Designer
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblEntityName;
        private Label label1;
        private Label lblLastSyncDate;
        private CheckBox chkIncludeInSync;
        private Label label2;
        private Label lblProgress;
        private PictureBox picEntity;
        private PictureBox picProcessing;
        private ImageList imgListProcessingSteps;
        private PictureBox picProcessState;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The container owns the image list created in InitializeComponent.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TNSSyncEntityControl));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblEntityName = new Label();
            this.label1 = new Label();
            this.lblLastSyncDate = new Label();
            this.chkIncludeInSync = new CheckBox();
            this.label2 = new Label();
            this.lblProgress = new Label();
            this.picEntity = new PictureBox();
            this.picProcessing = new PictureBox();
            this.imgListProcessingSteps = new ImageList(this.components);
            this.picProcessState = new PictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.picEntity)).BeginInit();
            ((ISupportInitialize)(this.picProcessing)).BeginInit();
            ((ISupportInitialize)(this.picProcessState)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 141F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 287F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 122F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 210F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.lblEntityName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblLastSyncDate, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.chkIncludeInSync, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblProgress, 1, 2);
            this.tableLayoutPanel1.Location = new Point(57, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 52.17391F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 47.82609F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(733, 76);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblEntityName
            // 
            this.lblEntityName.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblEntityName, 2);
            this.lblEntityName.Dock = DockStyle.Fill;
            this.lblEntityName.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblEntityName.ForeColor = Color.FromArgb(0, 94, 184);
            this.lblEntityName.Location = new Point(3, 3);
            this.lblEntityName.Margin = new Padding(3);
            this.lblEntityName.Name = "lblEntityName";
            this.lblEntityName.Size = new Size(422, 23);
            this.lblEntityName.TabIndex = 0;
            this.lblEntityName.Text = "<<ENTITY NAME>>";
            this.lblEntityName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.FromArgb(0, 94, 184);
            this.label1.Location = new Point(431, 3);
            this.label1.Margin = new Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(116, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "Last Sync Date:";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblLastSyncDate
            // 
            this.lblLastSyncDate.AutoSize = true;
            this.lblLastSyncDate.Dock = DockStyle.Fill;
            this.lblLastSyncDate.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblLastSyncDate.ForeColor = Color.FromArgb(0, 94, 184);
            this.lblLastSyncDate.Location = new Point(553, 3);
            this.lblLastSyncDate.Margin = new Padding(3);
            this.lblLastSyncDate.Name = "lblLastSyncDate";
            this.lblLastSyncDate.Size = new Size(204, 23);
            this.lblLastSyncDate.TabIndex = 4;
            this.lblLastSyncDate.Text = "<<LASTSYNCDATE>>";
            this.lblLastSyncDate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // chkIncludeInSync
            // 
            this.chkIncludeInSync.AutoSize = true;
            this.chkIncludeInSync.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.chkIncludeInSync.ForeColor = Color.FromArgb(0, 94, 184);
            this.chkIncludeInSync.Location = new Point(3, 32);
            this.chkIncludeInSync.Name = "chkIncludeInSync";
            this.chkIncludeInSync.Padding = new Padding(5, 0, 0, 0);
            this.chkIncludeInSync.Size = new Size(134, 20);
            this.chkIncludeInSync.TabIndex = 5;
            this.chkIncludeInSync.Text = "Include in Sync";
            this.chkIncludeInSync.UseVisualStyleBackColor = true;
            this.chkIncludeInSync.CheckedChanged += new EventHandler(this.chkIncludeInSync_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = DockStyle.Fill;
            this.label2.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(3, 58);
            this.label2.Margin = new Padding(3);
            this.label2.Name = "label2";
            this.label2.Size = new Size(135, 15);
            this.label2.TabIndex = 6;
            this.label2.Text = "Progress:";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblProgress, 3);
            this.lblProgress.Dock = DockStyle.Fill;
            this.lblProgress.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblProgress.ForeColor = Color.FromArgb(0, 94, 184);
            this.lblProgress.Location = new Point(144, 58);
            this.lblProgress.Margin = new Padding(3);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new Size(613, 15);
            this.lblProgress.TabIndex = 6;
            this.lblProgress.Text = "<<PROGRESS>>";
            this.lblProgress.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // picEntity
            // 
            this.picEntity.BackgroundImageLayout = ImageLayout.None;
            this.picEntity.Image = Resources.entity_48x48;
            this.picEntity.Location = new Point(3, 3);
            this.picEntity.Name = "picEntity";
            this.picEntity.Size = new Size(48, 48);
            this.picEntity.TabIndex = 65;
            this.picEntity.TabStop = false;
            // 
            // picProcessing
            // 
            this.picProcessing.Image = Resources.ProgressIcon;
            this.picProcessing.Location = new Point(796, 55);
            this.picProcessing.Name = "picProcessing";
            this.picProcessing.Size = new Size(24, 24);
            this.picProcessing.TabIndex = 1;
            this.picProcessing.TabStop = false;
            // 
            // imgListProcessingSteps
            // 
            this.imgListProcessingSteps.ImageStream = ((ImageListStreamer)(resources.GetObject("imgListProcessingSteps.ImageStream")));
            this.imgListProcessingSteps.TransparentColor = Color.Transparent;
            this.imgListProcessingSteps.Images.SetKeyName(0, "completed");
            this.imgListProcessingSteps.Images.SetKeyName(1, "processing");
            this.imgListProcessingSteps.Images.SetKeyName(2, "error");
            this.imgListProcessingSteps.Images.SetKeyName(3, "ready");
            this.imgListProcessingSteps.Images.SetKeyName(4, "ignored");
            // 
            // picProcessState
            // 
            this.picProcessState.Location = new Point(796, 55);
            this.picProcessState.Name = "picProcessState";
            this.picProcessState.Size = new Size(24, 24);
            this.picProcessState.TabIndex = 1;
            this.picProcessState.TabStop = false;
            // 
            // TNSSyncEntityControl
            // 
            this.AutoScaleDimensions = new SizeF(7F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.AliceBlue;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.picEntity);
            this.Controls.Add(this.picProcessing);
            this.Controls.Add(this.picProcessState);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "TNSSyncEntityControl";
            this.Size = new Size(830, 84);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.picEntity)).EndInit();
            ((ISupportInitialize)(this.picProcessing)).EndInit();
            ((ISupportInitialize)(this.picProcessState)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion Designer
    }
}
