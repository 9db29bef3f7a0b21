/*
 * Edits a working set of entity configurations shown as a tree, and writes to CRM only when OK is
 * clicked. Add, edit and remove change the working list and record removed entities and fields.
 * Every change rebuilds the tree from that list. On OK, removals go to CRMHelper first, then each
 * configuration marked Edited is saved. Cancel discards it all. Any error in a handler is shown by
 * TNSExceptionHandlers and leaves the window open.
 */
using BrideVan.SolutionManager.ExceptionHandling;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BrideVan.TNSDataLoader
{
    /// <summary>
    /// The Configure window: lists the configured entities and their fields, adds a field, edits
    /// an entity or a field, removes a field or an entity, and saves the changes on OK.
    /// </summary>
    public class TNSConfiguration : Form
    {
        private List<EntityConfiguration> ConfigurationList = new List<EntityConfiguration>();
        /// <summary>
        /// Entities removed since the window opened; OK deletes their plugin steps and TNS records.
        /// </summary>
        private List<EntityConfiguration> RemovedEntities = new List<EntityConfiguration>();
        /// <summary>
        /// Fields removed since the window opened; OK deletes their TNS records using each field's
        /// parent entity name.
        /// </summary>
        private List<EntityField> RemovedFields = new List<EntityField>();

        public TNSConfiguration(List<EntityConfiguration> ConfigurationList)
        {
            try
            {
                InitializeComponent();
                // The window edits copies, so Cancel leaves the caller's configurations as they
                // were.
                foreach (EntityConfiguration config in ConfigurationList)
                {
                    // Edited starts false, so only changes made in this window cause a save on OK.
                    this.ConfigurationList.Add(new EntityConfiguration(config.ToString()) { Edited = false });
                }
                PopulateConfigurationTree();
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        #region Local Methods
        private void PopulateConfigurationTree()
        {
            treeConfiguration.Nodes.Clear();
            // Sorts the list in place, so the tree order and the list order always agree.
            ConfigurationList.Sort((a, b) => a.DisplayName.CompareTo(b.DisplayName));

            foreach (EntityConfiguration config in ConfigurationList)
            {
                // Each entity node is keyed by logical name and shows, for example, "Contact
                // (contact) - " followed by its state. Its Tag holds the configuration that the
                // handlers read back.
                TreeNode entityNode = treeConfiguration.Nodes.Add(config.Name,
                    String.Format("{0} ({1}) - {2}", config.DisplayName, config.Name, config.State));
                entityNode.Tag = config;

                foreach (EntityField field in config.Fields)
                {
                    entityNode.Nodes.Add(field.Name, String.Format("{0} ({1}) - Call Recognition: {2}, Dialling: {3}",
                        field.DisplayName, field.Name, field.Recognition ? "Yes" : "No", field.Dialling ? "Yes" : "No")).Tag = field;
                }
            }
            treeConfiguration.ExpandAll();
        }

        /// <summary>
        /// The configuration of the selected entity, or of the selected field's entity.
        /// </summary>
        private EntityConfiguration SelectedConfiguration()
        {
            TreeNode node = treeConfiguration.SelectedNode;
            if (node == null) { return null; }
            // Field nodes sit one level under entity nodes, so a field's parent holds its entity,
            // and an entity node holds itself.
            return (EntityConfiguration)(node.Parent ?? node).Tag;
        }
        #endregion Local Methods

        #region Button Events
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                EntityConfiguration selected = SelectedConfiguration();
                // Passes the whole list and the selected entity's name, or null when nothing is
                // selected.
                using (TNSEntity_Add addForm = new TNSEntity_Add(ConfigurationList, selected != null ? selected.Name : null))
                {
                    addForm.ConfigListUpdated += addForm_ConfigListUpdated;
                    addForm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                EntityConfiguration selected = SelectedConfiguration();
                // With nothing selected the button does nothing.
                if (selected == null) { return; }

                // A field without a name opens the edit window for the entity itself.
                EntityField field = (treeConfiguration.SelectedNode.Tag as EntityField) ?? new EntityField(selected.Name);
                using (TNSEntity_Edit editForm = new TNSEntity_Edit(selected, field))
                {
                    editForm.ConfigUpdated += editForm_ConfigUpdated;
                    editForm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                EntityConfiguration selected = SelectedConfiguration();
                if (selected == null) { return; }

                // Nothing changes in CRM before OK.
                EntityField field = treeConfiguration.SelectedNode.Tag as EntityField;
                if (field != null)
                {
                    // The entity is marked Edited as well, so its shorter field list is saved on
                    // OK.
                    selected.Fields.Remove(field);
                    selected.Edited = true;
                    RemovedFields.Add(field);
                }
                else
                {
                    // The removed entity leaves the list, so OK deletes it and never saves it,
                    // even if it was Edited.
                    ConfigurationList.Remove(selected);
                    RemovedEntities.Add(selected);
                }
                PopulateConfigurationTree();
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                // Removals go first, so an entity removed and added again gets its new steps.
                foreach (EntityConfiguration config in RemovedEntities)
                {
                    CRMHelper.DeletePluginStepsForEntity(config.Name);
                    CRMHelper.DeleteRecordsFromTNSForEntity(config.Name);
                }
                foreach (EntityField field in RemovedFields)
                {
                    CRMHelper.DeleteRecordsFromTNSForField(field.ParentEntityLogicalName, field.Name);
                }
                foreach (EntityConfiguration config in ConfigurationList)
                {
                    // Unchanged configurations are not written back.
                    if (config.Edited)
                    {
                        CRMHelper.SaveConfiguration(config);
                    }
                }

                // Reached only after every CRM call succeeds; a failure shows the error and keeps
                // the window open, with the removal lists unchanged.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
            finally
            {
                // Restores the cursor after success and after failure.
                Cursor = Cursors.Default;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion Button Events

        #region Child Form Events
        private void addForm_ConfigListUpdated(object sender, ConfigListUpdatedEventArgs e)
        {
            // The add window's list holds every configuration, with the new field in it.
            ConfigurationList = e.NewConfigList;
            // Marks the configuration that holds the new field, so OK saves it.
            e.NewFieldConfig.Edited = true;
            PopulateConfigurationTree();

            // The add window closes itself while its edit window is still open, which Mono
            // ignores, so the close is also posted to run once the edit window has gone.
            Form addForm = (Form)sender;
            // The IsDisposed check stops the posted close from running on a window that the using
            // block in btnAdd_Click has already disposed.
            addForm.BeginInvoke(new MethodInvoker(() => { if (!addForm.IsDisposed) addForm.Close(); }));
        }

        private void editForm_ConfigUpdated(object sender, ConfigUpdatedEventArgs e)
        {
            // Marks the edited configuration so OK saves it.
            e.NewConfig.Edited = true;
            PopulateConfigurationTree();
        }
        #endregion Child Form Events

        #region Designer
        private TreeView treeConfiguration;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnRemove;
        private Panel pnlBase;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// btnOK has no DialogResult, so OK closes the window only after btnOK_Click has finished
        /// saving. CancelButton lets Escape cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeConfiguration = new TreeView();
            this.btnAdd = new Button();
            this.btnEdit = new Button();
            this.btnRemove = new Button();
            this.pnlBase = new Panel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.pnlBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeConfiguration
            // 
            this.treeConfiguration.HideSelection = false;
            this.treeConfiguration.Location = new Point(12, 12);
            this.treeConfiguration.Name = "treeConfiguration";
            this.treeConfiguration.Size = new Size(600, 330);
            this.treeConfiguration.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = Color.White;
            this.btnAdd.Location = new Point(618, 12);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(100, 24);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Add Field...";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.BackColor = Color.White;
            this.btnEdit.Location = new Point(618, 42);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(100, 24);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "Edit...";
            this.btnEdit.UseVisualStyleBackColor = false;
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.BackColor = Color.White;
            this.btnRemove.Location = new Point(618, 72);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(100, 24);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = false;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // pnlBase
            // 
            this.pnlBase.BackColor = Color.AliceBlue;
            this.pnlBase.Controls.Add(this.btnOK);
            this.pnlBase.Controls.Add(this.btnCancel);
            this.pnlBase.Dock = DockStyle.Bottom;
            this.pnlBase.Location = new Point(0, 352);
            this.pnlBase.Name = "pnlBase";
            this.pnlBase.Size = new Size(730, 38);
            this.pnlBase.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = Color.White;
            this.btnOK.Location = new Point(512, 9);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(100, 24);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.White;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(618, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // TNSConfiguration
            // 
            this.AutoScaleDimensions = new SizeF(7F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(730, 390);
            this.Controls.Add(this.treeConfiguration);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.pnlBase);
            this.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TNSConfiguration";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "TNS Configuration";
            this.pnlBase.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Designer
    }
}
