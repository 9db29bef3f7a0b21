/*
 * Loads a record type's configuration into the form and enables only the controls that OK will
 * save for the chosen mode. OK writes those values back into the configuration, marks the changed
 * item as edited, raises ConfigUpdated and closes with OK. The constructor runs its steps in a
 * fixed order: it builds the controls, fills the state list, then selects the current values. The
 * constructor, both load steps and both button handlers catch their own exceptions and show them
 * through the shared handler, so an error leaves the dialog open instead of reaching the caller.
 */
using BrideVan.SolutionManager.ExceptionHandling;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrideVan.TNSDataLoader
{
    /// <summary>
    /// Edits either a record type's sync state and last sync date, or one field's recognition and
    /// dialling flags. A field with a name selects field mode.
    /// </summary>
    public class TNSEntity_Edit : Form
    {
        /// <summary>
        /// The constructor replaces this instance with its argument, so it remains only if
        /// InitializeComponent throws before that assignment.
        /// </summary>
        private EntityConfiguration EntityConfig = new EntityConfiguration();
        private EntityField EntityField;
        /// <summary>
        /// Set once in the constructor. btnOK_Click repeats the same name test rather than reading
        /// this field.
        /// </summary>
        private EditMode EditMode;
        /// <summary>
        /// The date the picker showed on loading; OK keeps the stored date while it is unchanged.
        /// </summary>
        private DateTime ShownSyncDate;

        /// <summary>
        /// Raised only from btnOK_Click, after the edits have been written into EntityConfig.
        /// </summary>
        public event EventHandler<ConfigUpdatedEventArgs> ConfigUpdated;

        public TNSEntity_Edit(EntityConfiguration EntityConfig, EntityField EntityField)
        {
            try
            {
                InitializeComponent();
                this.EntityConfig = EntityConfig;
                this.EntityField = EntityField;
                // The field argument must not be null, even in entity mode. A null or empty name
                // selects entity mode.
                EditMode = String.IsNullOrEmpty(EntityField.Name) ? EditMode.Entity : EditMode.Field;
                // SetupForm must come before LoadFormData, because selecting the current state
                // needs the combo's items to be present already.
                SetupForm();
                LoadFormData();
            }
            catch (Exception ex)
            {
                // The form is still returned to the caller after an error here, possibly only
                // partly loaded.
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        #region Local Methods
        private void SetupForm()
        {
            try
            {
                // Items are the enum values themselves. This lets the load step select the current
                // state by value and the OK handler parse the shown name back.
                cmbFieldState.Items.Clear();

                //Populate combo with config states
                foreach (ConfigState State in Enum.GetValues(typeof(ConfigState)))
                {
                    cmbFieldState.Items.Add(State);
                }

                // Formatting the enum gives its name, so the caption reads "Edit Entity" or "Edit
                // Field" and replaces the designer's caption.
                Text = String.Format("Edit {0}", EditMode);
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        private void LoadFormData()
        {
            try
            {
                txtEntityName.Text = EntityConfig.Name;
                // Boxed enum values compare by value, so this matches the item added in SetupForm
                // even though it is a separate boxed object.
                cmbFieldState.SelectedItem = EntityConfig.State;

                // The minimum CRM date marks a record type that was never synced, so the picker
                // keeps its own default rather than showing that marker.
                if (EntityConfig.LastSyncDate != Constants.CrmDateTimeMinValue)
                {
                    lastSyncDateTime.Value = EntityConfig.LastSyncDate;
                }
                // Captured after the optional assignment, so it holds either the stored date or
                // the picker's default, whichever is shown.
                ShownSyncDate = lastSyncDateTime.Value;

                txtFieldName.Text = String.Empty;
                switch (EditMode)
                {
                    case EditMode.Entity:

                        // The OK handler ignores the flags in entity mode, so they are disabled to
                        // stop edits that would be lost.
                        chkEnableRecognition.Enabled = false;
                        chkEnableDialling.Enabled = false;

                        break;

                    // Only the flags are saved for a field, so state and date are read-only here.
                    case EditMode.Field:

                        txtFieldName.Text = EntityField.Name;
                        cmbFieldState.Enabled = false;

                        chkEnableRecognition.Checked = EntityField.Recognition;
                        chkEnableDialling.Checked = EntityField.Dialling;

                        lastSyncDateTime.Enabled = false;

                        break;
                }
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        #endregion Local Methods

        #region Button Events
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Escape also reaches this handler, because the designer makes this button the
                // form's CancelButton.
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        /// <summary>
        /// Enter also triggers this handler, because the designer makes this button the form's
        /// AcceptButton.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                ConfigUpdatedEventArgs UpdatedConfigArgs;

                if (String.IsNullOrEmpty(EntityField.Name))
                {
                    // With nothing selected the text is empty, so Enum.Parse throws, the error is
                    // shown and the dialog stays open.
                    EntityConfig.State = (ConfigState)Enum.Parse(typeof(ConfigState), cmbFieldState.Text);
                    // Set even when neither the state nor the date changed.
                    EntityConfig.Edited = true;
                    // An unchanged picker keeps the stored date, so a never-synced record type
                    // keeps its marker rather than taking the picker's default.
                    if (lastSyncDateTime.Value != ShownSyncDate)
                    {
                        EntityConfig.LastSyncDate = lastSyncDateTime.Value;
                    }
                }
                else
                {
                    // This updates the matching field in the configuration, not the object passed
                    // in. Only the first name match changes, and with no match the event still
                    // fires.
                    foreach (EntityField field in EntityConfig.Fields)
                    {
                        // String == compares ordinally and case-sensitively, so a field named
                        // "Phone" does not match "phone".
                        if (field.Name == EntityField.Name)
                        {
                            field.Recognition = chkEnableRecognition.Checked;
                            field.Dialling = chkEnableDialling.Checked;
                            // Marks only this field as edited. In field mode the record type's own
                            // Edited flag is left alone.
                            field.Edited = true;
                            break;
                        }
                    }
                }

                // The args are built from the configuration edited above, whichever mode was used.
                UpdatedConfigArgs = new ConfigUpdatedEventArgs(EntityConfig);
                // A handler must be attached before OK is pressed. With none, this call throws and
                // the dialog stays open.
                ConfigUpdated(this, UpdatedConfigArgs);

                // This is set after raising the event, so a throwing handler leaves the dialog
                // open instead of returning OK.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }
        #endregion Button Events

        #region Dispoer
        /// <summary>
        /// Releases the designer's component container before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispoer

        #region Designer
        private IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private GroupBox grpEntity;
        private TextBox txtEntityName;
        private Label label2;
        private Label lblFieldState;
        private ComboBox cmbFieldState;
        private GroupBox grpField;
        private CheckBox chkEnableDialling;
        private CheckBox chkEnableRecognition;
        private TextBox txtFieldName;
        private Label label1;
        private Label label4;
        private Label label3;
        private Label label5;
        private CRMDatePicker.QGDatePickerControl lastSyncDateTime;
        private Panel pnlBase;
        private Panel panel2;

        /// <summary>
        /// The state combo is a drop-down list, so its text is either the name of a listed enum
        /// value or empty, which is what the Enum.Parse call in btnOK_Click relies on.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TNSEntity_Edit));
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.grpEntity = new GroupBox();
            this.lastSyncDateTime = new CRMDatePicker.QGDatePickerControl();
            this.txtEntityName = new TextBox();
            this.label5 = new Label();
            this.label2 = new Label();
            this.lblFieldState = new Label();
            this.cmbFieldState = new ComboBox();
            this.grpField = new GroupBox();
            this.chkEnableDialling = new CheckBox();
            this.chkEnableRecognition = new CheckBox();
            this.txtFieldName = new TextBox();
            this.label4 = new Label();
            this.label3 = new Label();
            this.label1 = new Label();
            this.pnlBase = new Panel();
            this.panel2 = new Panel();
            this.grpEntity.SuspendLayout();
            this.grpField.SuspendLayout();
            this.pnlBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.BackColor = Color.White;
            this.btnOK.Location = new Point(215, 9);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(100, 24);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.White;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(321, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // grpEntity
            // 
            this.grpEntity.Controls.Add(this.lastSyncDateTime);
            this.grpEntity.Controls.Add(this.txtEntityName);
            this.grpEntity.Controls.Add(this.label5);
            this.grpEntity.Controls.Add(this.label2);
            this.grpEntity.Controls.Add(this.lblFieldState);
            this.grpEntity.Controls.Add(this.cmbFieldState);
            this.grpEntity.Location = new Point(12, 6);
            this.grpEntity.Name = "grpEntity";
            this.grpEntity.Size = new Size(402, 126);
            this.grpEntity.TabIndex = 0;
            this.grpEntity.TabStop = false;
            this.grpEntity.Text = "Entity";
            // 
            // lastSyncDateTime
            // 
            this.lastSyncDateTime.AutoSize = true;
            this.lastSyncDateTime.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.lastSyncDateTime.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lastSyncDateTime.ForeColor = SystemColors.ControlText;
            this.lastSyncDateTime.Location = new Point(151, 82);
            this.lastSyncDateTime.Name = "lastSyncDateTime";
            this.lastSyncDateTime.Size = new Size(217, 27);
            this.lastSyncDateTime.TabIndex = 5;
            // 
            // txtEntityName
            // 
            this.txtEntityName.Enabled = false;
            this.txtEntityName.Location = new Point(116, 28);
            this.txtEntityName.Name = "txtEntityName";
            this.txtEntityName.Size = new Size(252, 21);
            this.txtEntityName.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(17, 88);
            this.label5.Name = "label5";
            this.label5.Size = new Size(93, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Last Sync Date";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(17, 31);
            this.label2.Name = "label2";
            this.label2.Size = new Size(40, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Name";
            // 
            // lblFieldState
            // 
            this.lblFieldState.AutoSize = true;
            this.lblFieldState.Location = new Point(17, 58);
            this.lblFieldState.Name = "lblFieldState";
            this.lblFieldState.Size = new Size(37, 13);
            this.lblFieldState.TabIndex = 2;
            this.lblFieldState.Text = "State";
            // 
            // cmbFieldState
            // 
            this.cmbFieldState.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFieldState.FormattingEnabled = true;
            this.cmbFieldState.Location = new Point(116, 55);
            this.cmbFieldState.Name = "cmbFieldState";
            this.cmbFieldState.Size = new Size(252, 21);
            this.cmbFieldState.TabIndex = 3;
            // 
            // grpField
            // 
            this.grpField.Controls.Add(this.chkEnableDialling);
            this.grpField.Controls.Add(this.chkEnableRecognition);
            this.grpField.Controls.Add(this.txtFieldName);
            this.grpField.Controls.Add(this.label4);
            this.grpField.Controls.Add(this.label3);
            this.grpField.Controls.Add(this.label1);
            this.grpField.Location = new Point(12, 141);
            this.grpField.Name = "grpField";
            this.grpField.Size = new Size(402, 107);
            this.grpField.TabIndex = 1;
            this.grpField.TabStop = false;
            this.grpField.Text = "Field";
            // 
            // chkEnableDialling
            // 
            this.chkEnableDialling.CheckAlign = ContentAlignment.MiddleRight;
            this.chkEnableDialling.Location = new Point(351, 70);
            this.chkEnableDialling.Name = "chkEnableDialling";
            this.chkEnableDialling.Size = new Size(17, 17);
            this.chkEnableDialling.TabIndex = 5;
            this.chkEnableDialling.UseVisualStyleBackColor = true;
            // 
            // chkEnableRecognition
            // 
            this.chkEnableRecognition.CheckAlign = ContentAlignment.MiddleRight;
            this.chkEnableRecognition.Location = new Point(351, 47);
            this.chkEnableRecognition.Name = "chkEnableRecognition";
            this.chkEnableRecognition.Size = new Size(17, 17);
            this.chkEnableRecognition.TabIndex = 3;
            this.chkEnableRecognition.UseVisualStyleBackColor = true;
            // 
            // txtFieldName
            // 
            this.txtFieldName.Enabled = false;
            this.txtFieldName.Location = new Point(116, 20);
            this.txtFieldName.Name = "txtFieldName";
            this.txtFieldName.Size = new Size(252, 21);
            this.txtFieldName.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(234, 71);
            this.label4.Name = "label4";
            this.label4.Size = new Size(111, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Enable for Dialling";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(184, 47);
            this.label3.Name = "label3";
            this.label3.Size = new Size(161, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Enable for Call Recognition";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(17, 23);
            this.label1.Name = "label1";
            this.label1.Size = new Size(40, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name";
            // 
            // pnlBase
            // 
            this.pnlBase.BackColor = Color.AliceBlue;
            this.pnlBase.Controls.Add(this.panel2);
            this.pnlBase.Controls.Add(this.btnOK);
            this.pnlBase.Controls.Add(this.btnCancel);
            this.pnlBase.Dock = DockStyle.Bottom;
            this.pnlBase.Location = new Point(0, 259);
            this.pnlBase.Name = "pnlBase";
            this.pnlBase.Size = new Size(429, 38);
            this.pnlBase.TabIndex = 21;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(429, 5);
            this.panel2.TabIndex = 0;
            // 
            // TNSEntity_Edit
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(7F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(429, 297);
            this.Controls.Add(this.pnlBase);
            this.Controls.Add(this.grpField);
            this.Controls.Add(this.grpEntity);
            this.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TNSEntity_Edit";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit Entity";
            this.grpEntity.ResumeLayout(false);
            this.grpEntity.PerformLayout();
            this.grpField.ResumeLayout(false);
            this.grpField.PerformLayout();
            this.pnlBase.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Designer
    }
}
