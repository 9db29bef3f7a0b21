namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    internal partial class EditOperatorEntityActionForm
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Clean up any resources being used.</summary>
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditOperatorEntityActionForm));
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtCustomActionVerb = new System.Windows.Forms.TextBox();
            this.lblCustomActionVerb = new System.Windows.Forms.Label();
            this.lblRelatedLookupFieldID = new System.Windows.Forms.Label();
            this.txtRelatedLookupFieldID = new System.Windows.Forms.TextBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.clbCompatibleCRMVersions = new System.Windows.Forms.CheckedListBox();
            this.txtToolTip = new System.Windows.Forms.TextBox();
            this.txtGroupType = new System.Windows.Forms.TextBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtLabel = new System.Windows.Forms.TextBox();
            this.lblActionType = new System.Windows.Forms.Label();
            this.lblGroupType = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblLabel = new System.Windows.Forms.Label();
            this.lblCompatibleCRMVersions = new System.Windows.Forms.Label();
            this.lblToolTip = new System.Windows.Forms.Label();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblTitleDescription = new System.Windows.Forms.Label();
            this.pnlBase = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.picActionLayoutTooltip = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.chkAllCRMVersions = new System.Windows.Forms.CheckBox();
            this.chkAndAbove = new System.Windows.Forms.CheckBox();
            this.lblActionLayout = new System.Windows.Forms.Label();
            this.cmbActionLayout = new System.Windows.Forms.ComboBox();
            this.txtAlertMessage = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rbSelectActionResponseFocus = new System.Windows.Forms.RadioButton();
            this.rbSelectActionResponseAlert = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picActionLayoutTooltip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(514, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtCustomActionVerb
            // 
            this.txtCustomActionVerb.Enabled = false;
            this.txtCustomActionVerb.Location = new System.Drawing.Point(203, 363);
            this.txtCustomActionVerb.Margin = new System.Windows.Forms.Padding(3, 3, 3, 15);
            this.txtCustomActionVerb.Name = "txtCustomActionVerb";
            this.txtCustomActionVerb.Size = new System.Drawing.Size(369, 21);
            this.txtCustomActionVerb.TabIndex = 21;
            // 
            // lblCustomActionVerb
            // 
            this.lblCustomActionVerb.AutoSize = true;
            this.lblCustomActionVerb.Location = new System.Drawing.Point(34, 366);
            this.lblCustomActionVerb.Name = "lblCustomActionVerb";
            this.lblCustomActionVerb.Size = new System.Drawing.Size(125, 13);
            this.lblCustomActionVerb.TabIndex = 20;
            this.lblCustomActionVerb.Text = "Custom Action Verb:";
            // 
            // lblRelatedLookupFieldID
            // 
            this.lblRelatedLookupFieldID.AutoSize = true;
            this.lblRelatedLookupFieldID.Location = new System.Drawing.Point(34, 335);
            this.lblRelatedLookupFieldID.Name = "lblRelatedLookupFieldID";
            this.lblRelatedLookupFieldID.Size = new System.Drawing.Size(148, 13);
            this.lblRelatedLookupFieldID.TabIndex = 18;
            this.lblRelatedLookupFieldID.Text = "Related Lookup Field ID:";
            // 
            // txtRelatedLookupFieldID
            // 
            this.txtRelatedLookupFieldID.Enabled = false;
            this.txtRelatedLookupFieldID.Location = new System.Drawing.Point(203, 332);
            this.txtRelatedLookupFieldID.Margin = new System.Windows.Forms.Padding(3, 3, 3, 15);
            this.txtRelatedLookupFieldID.Name = "txtRelatedLookupFieldID";
            this.txtRelatedLookupFieldID.Size = new System.Drawing.Size(369, 21);
            this.txtRelatedLookupFieldID.TabIndex = 19;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.Red;
            this.pictureBox4.BackgroundImage = global::BrideVan.SolutionManager.Properties.Resources.InfoToolTipIcon;
            this.pictureBox4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox4.Location = new System.Drawing.Point(634, 127);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(16, 16);
            this.pictureBox4.TabIndex = 8;
            this.pictureBox4.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox4, resources.GetString("pictureBox4.ToolTip"));
            this.pictureBox4.Visible = false;
            // 
            // clbCompatibleCRMVersions
            // 
            this.clbCompatibleCRMVersions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.clbCompatibleCRMVersions.CheckOnClick = true;
            this.clbCompatibleCRMVersions.FormattingEnabled = true;
            this.clbCompatibleCRMVersions.Location = new System.Drawing.Point(203, 426);
            this.clbCompatibleCRMVersions.Name = "clbCompatibleCRMVersions";
            this.clbCompatibleCRMVersions.Size = new System.Drawing.Size(369, 98);
            this.clbCompatibleCRMVersions.TabIndex = 24;
            this.clbCompatibleCRMVersions.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbCompatibleCRMVersions_ItemCheck);
            this.clbCompatibleCRMVersions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.clbCompatibleCRMVersions_KeyDown);
            // 
            // txtToolTip
            // 
            this.txtToolTip.AcceptsReturn = true;
            this.txtToolTip.Location = new System.Drawing.Point(203, 199);
            this.txtToolTip.Multiline = true;
            this.txtToolTip.Name = "txtToolTip";
            this.txtToolTip.Size = new System.Drawing.Size(369, 38);
            this.txtToolTip.TabIndex = 12;
            // 
            // txtGroupType
            // 
            this.txtGroupType.BackColor = System.Drawing.Color.Red;
            this.txtGroupType.Location = new System.Drawing.Point(604, 87);
            this.txtGroupType.Name = "txtGroupType";
            this.txtGroupType.ReadOnly = true;
            this.txtGroupType.Size = new System.Drawing.Size(369, 21);
            this.txtGroupType.TabIndex = 2;
            this.txtGroupType.Visible = false;
            // 
            // txtDescription
            // 
            this.txtDescription.AcceptsReturn = true;
            this.txtDescription.Location = new System.Drawing.Point(203, 77);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(369, 51);
            this.txtDescription.TabIndex = 4;
            // 
            // txtLabel
            // 
            this.txtLabel.Location = new System.Drawing.Point(203, 169);
            this.txtLabel.MaxLength = 100;
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Size = new System.Drawing.Size(369, 21);
            this.txtLabel.TabIndex = 8;
            // 
            // lblActionType
            // 
            this.lblActionType.AutoSize = true;
            this.lblActionType.Location = new System.Drawing.Point(35, 141);
            this.lblActionType.Name = "lblActionType";
            this.lblActionType.Size = new System.Drawing.Size(78, 13);
            this.lblActionType.TabIndex = 5;
            this.lblActionType.Text = "Action Type:";
            // 
            // lblGroupType
            // 
            this.lblGroupType.AutoSize = true;
            this.lblGroupType.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroupType.ForeColor = System.Drawing.Color.Red;
            this.lblGroupType.Location = new System.Drawing.Point(601, 111);
            this.lblGroupType.Name = "lblGroupType";
            this.lblGroupType.Size = new System.Drawing.Size(98, 13);
            this.lblGroupType.TabIndex = 1;
            this.lblGroupType.Text = "[Group Type]:";
            this.lblGroupType.Visible = false;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(34, 82);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(76, 13);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Description:";
            // 
            // lblLabel
            // 
            this.lblLabel.AutoSize = true;
            this.lblLabel.Location = new System.Drawing.Point(35, 174);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.Size = new System.Drawing.Size(42, 13);
            this.lblLabel.TabIndex = 7;
            this.lblLabel.Text = "Label:";
            // 
            // lblCompatibleCRMVersions
            // 
            this.lblCompatibleCRMVersions.AutoSize = true;
            this.lblCompatibleCRMVersions.Location = new System.Drawing.Point(34, 400);
            this.lblCompatibleCRMVersions.Name = "lblCompatibleCRMVersions";
            this.lblCompatibleCRMVersions.Size = new System.Drawing.Size(159, 13);
            this.lblCompatibleCRMVersions.TabIndex = 22;
            this.lblCompatibleCRMVersions.Text = "Compatible CRM Versions:";
            // 
            // lblToolTip
            // 
            this.lblToolTip.AutoSize = true;
            this.lblToolTip.Location = new System.Drawing.Point(34, 202);
            this.lblToolTip.Name = "lblToolTip";
            this.lblToolTip.Size = new System.Drawing.Size(56, 13);
            this.lblToolTip.TabIndex = 11;
            this.lblToolTip.Text = "Tool Tip:";
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new System.Drawing.Point(203, 138);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(369, 21);
            this.cmbType.TabIndex = 6;
            this.cmbType.SelectedValueChanged += new System.EventHandler(this.cmbType_SelectedValueChanged);
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.panel5);
            this.pnlHeader.Controls.Add(this.label2);
            this.pnlHeader.Controls.Add(this.pictureBox1);
            this.pnlHeader.Controls.Add(this.lblTitleDescription);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(622, 65);
            this.pnlHeader.TabIndex = 0;
            // 
            // panel5
            // 
            this.panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 60);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(622, 5);
            this.panel5.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.label2.Location = new System.Drawing.Point(60, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(295, 32);
            this.label2.TabIndex = 0;
            this.label2.Text = "Paribus Entity Action";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::BrideVan.SolutionManager.Properties.Resources.star_48;
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(8, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(51, 51);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // lblTitleDescription
            // 
            this.lblTitleDescription.AutoSize = true;
            this.lblTitleDescription.ForeColor = System.Drawing.Color.DimGray;
            this.lblTitleDescription.Location = new System.Drawing.Point(63, 40);
            this.lblTitleDescription.Name = "lblTitleDescription";
            this.lblTitleDescription.Size = new System.Drawing.Size(415, 13);
            this.lblTitleDescription.TabIndex = 1;
            this.lblTitleDescription.Text = "Define an action that can be carried out from the Paribus search result.";
            // 
            // pnlBase
            // 
            this.pnlBase.BackColor = System.Drawing.Color.AliceBlue;
            this.pnlBase.Controls.Add(this.btnCancel);
            this.pnlBase.Controls.Add(this.panel2);
            this.pnlBase.Controls.Add(this.btnOk);
            this.pnlBase.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBase.Location = new System.Drawing.Point(0, 589);
            this.pnlBase.Name = "pnlBase";
            this.pnlBase.Size = new System.Drawing.Size(622, 38);
            this.pnlBase.TabIndex = 50;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(622, 5);
            this.panel2.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(408, 9);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 24);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = global::BrideVan.SolutionManager.Properties.Resources.InfoToolTipIcon;
            this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox2.Location = new System.Drawing.Point(581, 171);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.TabIndex = 8;
            this.pictureBox2.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox2, "This is the value that will appear on the button that corresponds to this Entity Action within CRM.");
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImage = global::BrideVan.SolutionManager.Properties.Resources.InfoToolTipIcon;
            this.pictureBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox3.Location = new System.Drawing.Point(581, 335);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(16, 16);
            this.pictureBox3.TabIndex = 8;
            this.pictureBox3.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox3, "This field is only relevant for Entity Actions of type Select. In this box you need to enter the name of the CRM field into which results will be selected.");
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackgroundImage = global::BrideVan.SolutionManager.Properties.Resources.InfoToolTipIcon;
            this.pictureBox5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox5.Location = new System.Drawing.Point(581, 366);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(16, 16);
            this.pictureBox5.TabIndex = 8;
            this.pictureBox5.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox5, "This field is only relevant when defining a Custom Entity Action. It is used to specify the name of the custom function that is related to the Entity Action.");
            // 
            // picActionLayoutTooltip
            // 
            this.picActionLayoutTooltip.BackgroundImage = global::BrideVan.SolutionManager.Properties.Resources.InfoToolTipIcon;
            this.picActionLayoutTooltip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picActionLayoutTooltip.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.picActionLayoutTooltip.Location = new System.Drawing.Point(582, 560);
            this.picActionLayoutTooltip.Name = "picActionLayoutTooltip";
            this.picActionLayoutTooltip.Size = new System.Drawing.Size(16, 16);
            this.picActionLayoutTooltip.TabIndex = 8;
            this.picActionLayoutTooltip.TabStop = false;
            this.toolTip1.SetToolTip(this.picActionLayoutTooltip, "A Layout of \'Static\' means that the link to this Action appears directly on the results card.\r\nA Layout of \'More Menu\' means that the link to this Action appears underneath a sub-menu.");
            this.picActionLayoutTooltip.Visible = false;
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackgroundImage = global::BrideVan.SolutionManager.Properties.Resources.InfoToolTipIcon;
            this.pictureBox6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox6.Location = new System.Drawing.Point(580, 289);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(16, 16);
            this.pictureBox6.TabIndex = 8;
            this.pictureBox6.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox6, "This is a message that will appear (pop-up) when the user selects this action\r\n(if Response is set to \'Show Alert Message\').\r\nLeaving this value blank will prevent any message alert.");
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackgroundImage = global::BrideVan.SolutionManager.Properties.Resources.InfoToolTipIcon;
            this.pictureBox7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox7.Location = new System.Drawing.Point(580, 267);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(16, 16);
            this.pictureBox7.TabIndex = 8;
            this.pictureBox7.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox7, "Denotes what response action will take place to \r\nthe user when the selection action is performed.");
            // 
            // chkAllCRMVersions
            // 
            this.chkAllCRMVersions.AutoSize = true;
            this.chkAllCRMVersions.Location = new System.Drawing.Point(205, 400);
            this.chkAllCRMVersions.Name = "chkAllCRMVersions";
            this.chkAllCRMVersions.Size = new System.Drawing.Size(122, 17);
            this.chkAllCRMVersions.TabIndex = 23;
            this.chkAllCRMVersions.Text = "All CRM Versions";
            this.chkAllCRMVersions.UseVisualStyleBackColor = true;
            this.chkAllCRMVersions.CheckedChanged += new System.EventHandler(this.chkAllCRMVersions_CheckedChanged);
            // 
            // chkAndAbove
            // 
            this.chkAndAbove.AutoSize = true;
            this.chkAndAbove.Location = new System.Drawing.Point(205, 529);
            this.chkAndAbove.Name = "chkAndAbove";
            this.chkAndAbove.Size = new System.Drawing.Size(88, 17);
            this.chkAndAbove.TabIndex = 25;
            this.chkAndAbove.Text = "And Above";
            this.chkAndAbove.UseVisualStyleBackColor = true;
            this.chkAndAbove.CheckedChanged += new System.EventHandler(this.chkAndAbove_CheckedChanged);
            // 
            // lblActionLayout
            // 
            this.lblActionLayout.AutoSize = true;
            this.lblActionLayout.Location = new System.Drawing.Point(34, 560);
            this.lblActionLayout.Name = "lblActionLayout";
            this.lblActionLayout.Size = new System.Drawing.Size(89, 13);
            this.lblActionLayout.TabIndex = 26;
            this.lblActionLayout.Text = "Action Layout:";
            this.lblActionLayout.Visible = false;
            // 
            // cmbActionLayout
            // 
            this.cmbActionLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbActionLayout.FormattingEnabled = true;
            this.cmbActionLayout.Location = new System.Drawing.Point(205, 557);
            this.cmbActionLayout.Name = "cmbActionLayout";
            this.cmbActionLayout.Size = new System.Drawing.Size(369, 21);
            this.cmbActionLayout.TabIndex = 27;
            this.cmbActionLayout.Visible = false;
            this.cmbActionLayout.SelectedValueChanged += new System.EventHandler(this.cmbType_SelectedValueChanged);
            // 
            // txtAlertMessage
            // 
            this.txtAlertMessage.Enabled = false;
            this.txtAlertMessage.Location = new System.Drawing.Point(202, 287);
            this.txtAlertMessage.MaxLength = 100;
            this.txtAlertMessage.Name = "txtAlertMessage";
            this.txtAlertMessage.Size = new System.Drawing.Size(369, 21);
            this.txtAlertMessage.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(34, 292);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Alert Message:";
            // 
            // rbSelectActionResponseFocus
            // 
            this.rbSelectActionResponseFocus.AutoSize = true;
            this.rbSelectActionResponseFocus.Enabled = false;
            this.rbSelectActionResponseFocus.Location = new System.Drawing.Point(202, 264);
            this.rbSelectActionResponseFocus.Name = "rbSelectActionResponseFocus";
            this.rbSelectActionResponseFocus.Size = new System.Drawing.Size(195, 17);
            this.rbSelectActionResponseFocus.TabIndex = 14;
            this.rbSelectActionResponseFocus.TabStop = true;
            this.rbSelectActionResponseFocus.Text = "Navigate to CRM Lookup Field";
            this.rbSelectActionResponseFocus.UseVisualStyleBackColor = true;
            // 
            // rbSelectActionResponseAlert
            // 
            this.rbSelectActionResponseAlert.AutoSize = true;
            this.rbSelectActionResponseAlert.Enabled = false;
            this.rbSelectActionResponseAlert.Location = new System.Drawing.Point(431, 264);
            this.rbSelectActionResponseAlert.Name = "rbSelectActionResponseAlert";
            this.rbSelectActionResponseAlert.Size = new System.Drawing.Size(140, 17);
            this.rbSelectActionResponseAlert.TabIndex = 15;
            this.rbSelectActionResponseAlert.TabStop = true;
            this.rbSelectActionResponseAlert.Text = "Show Alert Message";
            this.rbSelectActionResponseAlert.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(34, 266);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(145, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Select Action Response:";
            // 
            // EditOperatorEntityActionForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(622, 627);
            this.Controls.Add(this.rbSelectActionResponseAlert);
            this.Controls.Add(this.rbSelectActionResponseFocus);
            this.Controls.Add(this.chkAndAbove);
            this.Controls.Add(this.chkAllCRMVersions);
            this.Controls.Add(this.txtCustomActionVerb);
            this.Controls.Add(this.lblRelatedLookupFieldID);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.lblCustomActionVerb);
            this.Controls.Add(this.pnlBase);
            this.Controls.Add(this.txtRelatedLookupFieldID);
            this.Controls.Add(this.lblGroupType);
            this.Controls.Add(this.cmbActionLayout);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.lblToolTip);
            this.Controls.Add(this.picActionLayoutTooltip);
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox7);
            this.Controls.Add(this.pictureBox6);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.lblActionLayout);
            this.Controls.Add(this.lblCompatibleCRMVersions);
            this.Controls.Add(this.clbCompatibleCRMVersions);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblLabel);
            this.Controls.Add(this.txtToolTip);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtGroupType);
            this.Controls.Add(this.lblActionType);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.txtAlertMessage);
            this.Controls.Add(this.txtLabel);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(563, 39);
            this.Name = "EditOperatorEntityActionForm";
            this.ShowInTaskbar = false;
            this.Text = "Paribus Entity Action";
            this.Activated += new System.EventHandler(this.EditOperatorEntityActionForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditOperatorEntityActionForm_FormClosing);
            this.Load += new System.EventHandler(this.EditOperatorEntityActionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picActionLayoutTooltip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblTitleDescription;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblActionType;
        private System.Windows.Forms.Label lblLabel;
        private System.Windows.Forms.TextBox txtCustomActionVerb;
        private System.Windows.Forms.Label lblCustomActionVerb;
        private System.Windows.Forms.Label lblRelatedLookupFieldID;
        private System.Windows.Forms.TextBox txtRelatedLookupFieldID;
        private System.Windows.Forms.TextBox txtLabel;
        private System.Windows.Forms.Label lblToolTip;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Panel pnlBase;
        private System.Windows.Forms.TextBox txtToolTip;
        private System.Windows.Forms.TextBox txtGroupType;
        private System.Windows.Forms.Label lblGroupType;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.CheckedListBox clbCompatibleCRMVersions;
        private System.Windows.Forms.Label lblCompatibleCRMVersions;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.CheckBox chkAllCRMVersions;
        private System.Windows.Forms.CheckBox chkAndAbove;
        private System.Windows.Forms.Label lblActionLayout;
        private System.Windows.Forms.ComboBox cmbActionLayout;
        private System.Windows.Forms.PictureBox picActionLayoutTooltip;
        private System.Windows.Forms.TextBox txtAlertMessage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.RadioButton rbSelectActionResponseFocus;
        private System.Windows.Forms.RadioButton rbSelectActionResponseAlert;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox7;
    }
}
