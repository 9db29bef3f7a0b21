/*
 * A dialog that lets the user pick a CRM entity and one of its attributes that is not yet
 * configured, then hands the choice to TNSEntity_Edit. The constructor copies the caller's
 * configuration list, builds a set of "entity.field" keys already in use and fills the entity list
 * from Unity.CRMEntityData. Choosing an entity, either by the user or through the preselection in
 * the load handler, refills the field list without those keys. When the edit form raises
 * ConfigUpdated, the new field is merged into the copied list, ConfigListUpdated is raised with
 * the result, and this dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Crm.Sdk.Messages;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Metadata;
using Microsoft.Xrm.Sdk.Query;

using BrideVan.SolutionManager.ExceptionHandling;

namespace BrideVan.TNSDataLoader
{
    public partial class TNSEntity_Add : Form
    {
        /// <summary>
        /// The constructor replaces this with a copy. The copy is a new list that holds the same
        /// configuration objects, so fields added to an existing entry also appear in the caller's
        /// list, while a wholly new entry appears only here and through ConfigListUpdated.
        /// </summary>
        private List<EntityConfiguration> EntityConfigList = new List<EntityConfiguration>();
        /// <summary>
        /// Used only as a set of "entity.field" keys; every value is null.
        /// </summary>
        private Dictionary<string, string> currentFields = new Dictionary<string, string>();
        private string SelectedEntity;

        public event EventHandler<ConfigListUpdatedEventArgs> ConfigListUpdated;

        public TNSEntity_Add(List<EntityConfiguration> EntityConfigList, string SelectedEntity)
        {
            try
            {
                InitializeComponent();
                this.EntityConfigList = new List<EntityConfiguration>(EntityConfigList);
                this.SelectedEntity = SelectedEntity;

                // Build full list of current configured fields.
                foreach (EntityConfiguration config in EntityConfigList)
                {
                    foreach (EntityField field in config.Fields)
                    {
                        // Keys look like "account.telephone1". A duplicate field in one
                        // configuration makes Add throw; the catch reports it, and the entity list
                        // is left empty.
                        currentFields.Add(string.Format("{0}.{1}", config.Name, field.Name), null);
                    }
                }

                // Populate Entities List with all CRM Entities.
                foreach (EntityData edata in Unity.CRMEntityData.Values)
                {
                    // The item Name is the logical name so the load handler can find it by key.
                    // The text is "Label (logicalname)", or just the logical name when there is no
                    // user label, and Sorting orders the list by that text.
                    listCRMEntities.Items.Add(new ListViewItem(((edata.Entity.DisplayName.UserLocalizedLabel != null) ?
                        string.Format("{0} ({1})", edata.Entity.DisplayName.UserLocalizedLabel.Label, edata.Entity.LogicalName) :
                        string.Format("{0}", edata.Entity.LogicalName.ToString()))) { Name = edata.Entity.LogicalName.ToString(), Tag = edata.Entity, ImageKey = "entity" });
                }
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (listCRMEntities.SelectedItems.Count == 0)
                {
                    // Display notification.
                    MessageBox.Show("Please select an entity and field to add.",
                        "Nothing Selected", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (listCRMFields.SelectedItems.Count == 0)
                {
                    // Display notification.
                    MessageBox.Show("Please select a field to add.",
                        "Nothing Selected", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    listCRMEntities.Select();
                    return;
                }

                // Only the first selected item is used; MultiSelect is off, so there is at most
                // one.
                EntityField newField = new EntityField(listCRMEntities.SelectedItems[0].Name) { Name = listCRMFields.SelectedItems[0].Name, Edited = true };

                // Create new Enity Configuration for the new entity and field selected.
                EntityConfiguration newConfig = new EntityConfiguration();
                newConfig.Name = listCRMEntities.SelectedItems[0].Name;
                newConfig.Fields = new List<EntityField>();
                newConfig.Edited = true;
                // A new entry takes the global TNSEnabled flag rather than a default for each
                // entity.
                newConfig.TNSEnabled = Unity.TNSEnabled;
                newConfig.Fields.Add(newField);

                // Show the edit form.
                using (TNSEntity_Edit editForm = new TNSEntity_Edit(newConfig, newField))
                {
                    // The handler merges the field and closes this dialog, so the subscription
                    // must be in place before ShowDialog.
                    editForm.ConfigUpdated += editForm_ConfigUpdated;
                    editForm.ShowDialog();
                    if (editForm.DialogResult == DialogResult.Cancel)
                    {
                        // Cancel button pressed on Edit form, keep this form open.
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        private void listCRMEntities_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Deselection also raises this event with nothing selected; the field list then
                // keeps its last contents.
                if (listCRMEntities.SelectedItems.Count > 0)
                {
                    PopulateFieldsForEntity(listCRMEntities.SelectedItems[0]);
                }
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        private void PopulateFieldsForEntity(ListViewItem EntityListItem)
        {
            try
            {
                // Clearing first stops the list from doubling when both the selection handler and
                // the load handler fill it for the same entity.
                listCRMFields.Items.Clear();
                EntityMetadata Entity = (EntityMetadata)EntityListItem.Tag;

                // Populate Fields List with Fields not already in the EntityConfigList
                foreach (AttributeMetadata attribute in Unity.CRMEntityData[Entity.LogicalName].AvailableAttributes)
                {
                    // For example, with account.telephone1 configured, telephone1 is hidden under
                    // account but still offered under contact.
                    if (!(currentFields.ContainsKey(string.Format("{0}.{1}", Entity.LogicalName, attribute.LogicalName))))
                    {
                        listCRMFields.Items.Add(new ListViewItem((attribute.DisplayName.UserLocalizedLabel != null) ?
                            attribute.DisplayName.UserLocalizedLabel.Label.ToString() :
                            attribute.LogicalName.ToString()) { Name = attribute.LogicalName.ToString(), Tag = attribute, ImageKey = "field" });
                    }
                }
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        private void TNSEntity_Add_Load(object sender, EventArgs e)
        {
            // SelectedEntity must match an item Name, that is, a logical name. Otherwise the
            // string indexer returns null, the resulting exception is reported, and nothing is
            // selected.
            try
            {
                // Select the Current Entity if supplied.
                if (!string.IsNullOrEmpty(SelectedEntity))
                {
                    // Ensure the Entity is displayed in the Entity List.
                    listCRMEntities.EnsureVisible(listCRMEntities.Items[SelectedEntity].Index);

                    // Set focus to the List Panel.
                    listCRMEntities.Select();

                    // Select the Entity.
                    listCRMEntities.Items[SelectedEntity].Selected = true;

                    // Populate the Fields for the Entity.
                    PopulateFieldsForEntity(listCRMEntities.SelectedItems[0]);
                }
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        private void editForm_ConfigUpdated(object sender, ConfigUpdatedEventArgs e)
        {
            try
            {
                EntityConfiguration newConfig = e.NewConfig;
                bool found = false;

                foreach (EntityConfiguration config in EntityConfigList)
                {
                    // Names are compared with ordinal equality. The first configuration with the
                    // same logical name receives only Fields[0] of the new configuration.
                    if (config.Name == newConfig.Name)
                    {
                        // Record already exists in config list, just add new field.
                        config.Fields.Add(newConfig.Fields[0]);
                        config.Edited = true;
                        found = true;

                        // Force complete reload of data on next sync operation.
                        config.LastSyncDate = Constants.CrmDateTimeMinValue;
                        break;
                    }
                }
                // A new entity keeps whatever LastSyncDate its configuration was created with,
                // unlike the reset applied to an existing one.
                if (!found)
                {
                    // Add new configuration (with new field) to current list.
                    EntityConfigList.Add(newConfig);
                }

                // Notify listeners of event that list has been updated, so that config can be updated in memory immedately.
                ConfigListUpdatedEventArgs args = new ConfigListUpdatedEventArgs(EntityConfigList, e.NewConfig);
                // The event is raised without a null check, so at least one listener must be
                // attached; otherwise the call throws, the catch reports it, and the dialog stays
                // open.
                ConfigListUpdated(this, args);

                // Close the Entity_AddForm as no longer necessary.
                this.Close();
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }
    }
}
