/*
 * Loads the per-entity TNS configurations from a CRM connection, shows their fields in a grouped
 * list, and lets the user switch TNS on or off for all entities or open the configuration and sync
 * dialogs. On Shown, the form checks for the supporting solution, fetches entity metadata once
 * into Unity.CRMEntityData, and then PopulateEntityList fetches the configurations into
 * ConfigurationList and builds the list rows. Each slow step follows the same pattern: start a
 * BackgroundWorker, then block in a modal Progress dialog that the worker's completion handler
 * hides. ConfigurationList also serves as a cache flag, because setting it to null forces the next
 * PopulateEntityList to fetch again. The TNS state is held both in the shared Unity flag and in
 * this form's TNSEnabled field, and UpdateTNSEnabled keeps the two in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;
using System.ServiceModel;
using Microsoft.Xrm.Sdk.Messages;
using BrideVan.SolutionManager.ExceptionHandling;
using BrideVan.TNSDataLoader;

namespace BrideVan.TNSDataLoader
{
    public partial class TNSDataLoader : Form
    {
        #region Variable Declarations

        /// <summary>
        /// This mirrors Unity.TNSEnabled for this form and holds the state before any pending
        /// toggle.
        /// </summary>
        private bool TNSEnabled;

        /// <summary>
        /// A null list means the configurations have not been loaded yet, and PopulateEntityList
        /// fetches them.
        /// </summary>
        private List<EntityConfiguration> ConfigurationList;

        /// <summary>
        /// Each worker is created fresh for each run and disposed in its own completion handler.
        /// bgw fetches the metadata, bgwTNSEnable saves the toggle, and bgwEntityList fetches the
        /// configurations.
        /// </summary>
        private BackgroundWorker bgw = null, bgwTNSEnable = null, bgwEntityList = null;
        /// <summary>
        /// Used only for the metadata fetch, and only hidden afterwards, so the same instance is
        /// shown again if the fetch is repeated.
        /// </summary>
        private Progress progressIndicator = new Progress();
        /// <summary>
        /// Shown first for the toggle, and replaced by a new instance each time CreateEntityList
        /// runs.
        /// </summary>
        private Progress progressIndicatorTNS = new Progress();

        #endregion Variable Declarations

        #region Constructors

        /// <summary>
        /// InitializeComponent attaches the Load, Shown and FormClosing handlers, so the data work
        /// below starts only once the form is displayed.
        /// </summary>
        public TNSDataLoader()
        {
            try
            {
                InitializeComponent();
                // Settings load after the controls exist. A failure is only displayed, and the
                // form is still built.
                AppSettings.LoadConfig();
            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        #endregion Constructors

        #region Control Event Handlers

        /// <summary>
        /// Load runs before the form first appears, so the owner-draw handlers are attached before
        /// any rows exist, and the data loading waits for Shown.
        /// </summary>
        private void TNSDataLoader_Load(object sender, EventArgs e)
        {
            // With OwnerDraw on, the list raises DrawColumnHeader and DrawSubItem for its headers
            // and cells, and the two handlers below decide how each is painted.
            listEntities.OwnerDraw = true;
            listEntities.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(listEntities_DrawColumnHeader);
            listEntities.DrawSubItem += new DrawListViewSubItemEventHandler(listEntities_DrawSubItem);

            // This sets the status text, the Sync button and the version label. The TNS state and
            // the lock panel are applied later by PopulateEntityList.
            SetupForm();
        }

        /// <summary>
        /// Runs for every cell paint. The colours are chosen by three cases in order: a focused
        /// selection, then TNS off or a disabled list, then the normal look.
        /// </summary>
        private void listEntities_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Only the recognition and dialling columns are drawn by hand, and every other column
            // uses default drawing.
            if (e.ColumnIndex == 2 || e.ColumnIndex == 3)
            {
                // The background is filled from whatever colours the subitem holds at this moment,
                // which a previous paint of this handler set.
                e.DrawDefault = false;
                e.DrawBackground();
                // The cell text "Yes" or "No" is the image key. ImageList keys match
                // case-insensitively, so "Yes" finds the image keyed "yes".
                e.Graphics.DrawImage(imgListYesNo.Images[e.SubItem.Text], e.SubItem.Bounds.Location);
                // Without this, per-subitem colours are ignored. The colours set below are applied
                // on a later paint, because the background has already been drawn for this one.
                e.Item.UseItemStyleForSubItems = false;

                // A selected row takes highlight colours only while the list has focus. For
                // example, a selected row in an unfocused list with TNS on falls through to the
                // Window and WindowText case.
                if (listEntities.Focused && e.Item.Selected)
                {
                    SetSubItemColors(e.Item.SubItems[2], SystemColors.Highlight, SystemColors.Window);

                    SetSubItemColors(e.Item.SubItems[3], SystemColors.Highlight, SystemColors.Window);
                }
                else if (!Unity.TNSEnabled || !listEntities.Enabled)
                {
                    // The grey cells match the look of a list disabled by UpdateTNSEnabled or by
                    // the lock panel.
                    SetSubItemColors(e.Item.SubItems[2], SystemColors.ButtonFace, Color.Black);

                    SetSubItemColors(e.Item.SubItems[3], SystemColors.ButtonFace, Color.Black);
                }
                else
                {
                    SetSubItemColors(e.Item.SubItems[2], SystemColors.Window, SystemColors.WindowText);

                    SetSubItemColors(e.Item.SubItems[3], SystemColors.Window, SystemColors.WindowText);
                }
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        /// <summary>
        /// Mono repaints the item on every colour assignment, even of an unchanged colour, which
        /// would repaint the list without end, so only a changed colour is set.
        /// </summary>
        private static void SetSubItemColors(ListViewItem.ListViewSubItem SubItem, Color BackColor, Color ForeColor)
        {
            // Color equality also compares whether a colour is a named system colour, so a system
            // colour and a plain colour with the same ARGB value count as different and are set
            // again.
            if (SubItem.BackColor != BackColor) SubItem.BackColor = BackColor;
            if (SubItem.ForeColor != ForeColor) SubItem.ForeColor = ForeColor;
        }

        private void listEntities_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // With OwnerDraw on, headers are not drawn at all unless DrawDefault is set.
            e.DrawDefault = true;
        }

        /// <summary>
        /// Shown fires after the form is first displayed, so the modal progress dialog opens over a
        /// visible window.
        /// </summary>
        private void TNSDataLoader_Shown(object sender, EventArgs e)
        {
            try
            {
                // The result decides whether data is loaded or the lock panel is shown instead.
                if (CRMHelper.IsTnsSupportPresent())
                {
                    // Entity metadata is kept on Unity, so the fetch runs only the first time it
                    // is needed.
                    if (Unity.CRMEntityData == null)
                    {
                        // Each fetch gets a new worker, which bgw_RunWorkerCompleted disposes.
                        bgw = new BackgroundWorker();
                        bgw.DoWork += bgw_DoWork;
                        bgw.RunWorkerCompleted += bgw_RunWorkerCompleted;
                        // The worker starts before the modal progress dialog because ShowDialog
                        // blocks. RunWorkerCompleted then runs on the UI thread through the
                        // dialog's message loop, and its Hide ends ShowDialog.
                        bgw.RunWorkerAsync();

                        // Setting the description after RunWorkerAsync is harmless, because the
                        // dialog only appears at ShowDialog.
                        progressIndicator.Description = "Fetching CRM Entity Data...";
                        // For a top-level form Parent is null, so the dialog's owner is the active
                        // window.
                        progressIndicator.ShowDialog(this.Parent);
                    }
                    else
                    {
                        // With cached metadata, the form goes straight to the configuration fetch
                        // and list build.
                        PopulateEntityList();
                    }
                }
                else
                {
                    // Without the supporting solution, every action is disabled and the lock panel
                    // explains why.
                    pnlLockScreen.Visible = true;
                    lblMessageText.Text = "The supporting CRM Solution has not been installed to this Dynamics CRM instance." + Environment.NewLine + "Please see our intelli-CTi for Installation Guide for guidance.";
                    // "N/A" marks that no configuration interface could be read.
                    lblConfigInterfaceID.Text = "N/A";
                    // The utility's own interface ID is still shown beside it.
                    lblTNSUtilityInterfaceID.Text = Constants.InterfaceID.ToString();
                    // These are the same four disables that the interface lock in
                    // PopulateEntityList applies. The Close button stays usable.
                    btnTNSEnabled.Enabled = false;
                    btnConfigSync.Enabled = false;
                    btnSync.Enabled = false;
                    listEntities.Enabled = false;
                }

            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        /// <summary>
        /// Opens the configuration dialog on the current list. Only OK causes a refetch, and every
        /// other result leaves the list and the view as they were.
        /// </summary>
        private void btnConfigSync_Click(object sender, EventArgs e)
        {
            try
            {
                var frmConfig = new TNSConfiguration(ConfigurationList);
                var dr = frmConfig.ShowDialog(this);
                // The dialog is disposed before its result is handled, since only the returned
                // DialogResult is used after this point.
                frmConfig.Dispose();
                switch (dr)
                {
                    case DialogResult.OK:
                        // A null list forces PopulateEntityList to fetch the configurations again
                        // instead of showing the cached ones.
                        ConfigurationList = null;
                        PopulateEntityList();
                        break;

                    // The remaining results are listed only to leave the view unchanged.
                    case DialogResult.None:
                        break;

                    case DialogResult.Cancel:
                        break;

                    case DialogResult.Abort:
                        break;

                    case DialogResult.Retry:
                        break;

                    case DialogResult.Ignore:
                        break;

                    case DialogResult.Yes:
                        break;

                    case DialogResult.No:
                        break;
                }
            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs on every close path, including the Close button, whose DialogResult and the form's
        /// CancelButton also let Escape close the form.
        /// </summary>
        private void TNSDataLoader_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Errors are shown but do not cancel the close.
                AppSettings.SaveConfig();
            }
            catch (Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        /// <summary>
        /// Opens the sync dialog on the current list. The using block disposes the dialog once its
        /// result has been handled.
        /// </summary>
        private void btnSync_Click(object sender, EventArgs e)
        {
            try
            {
                using (var sync = new SyncScreen(ConfigurationList))
                {
                    // The dialog is modal with this form as owner, so this form is unusable until
                    // the sync dialog returns.
                    var dr = sync.ShowDialog(this);

                    switch (dr)
                    {
                        case DialogResult.OK:
                            // The sync may change LastSyncDate values, so the configurations are
                            // refetched instead of reusing the cached list.
                            ConfigurationList = null;
                            PopulateEntityList();
                            break;

                        case DialogResult.None:
                            break;

                        case DialogResult.Cancel:
                            break;

                        case DialogResult.Abort:
                            break;

                        case DialogResult.Retry:
                            break;

                        case DialogResult.Ignore:
                            break;

                        case DialogResult.Yes:
                            break;

                        case DialogResult.No:
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        /// <summary>
        /// Runs EnableTNS on a worker while a modal progress dialog blocks this form. The
        /// completion handler applies the new state and hides the dialog, which ends ShowDialog.
        /// </summary>
        private void btnTNSEnabled_Click(object sender, EventArgs e)
        {
            try
            {
                // Each click gets a new worker, which is disposed in the completion handler's
                // finally block.
                bgwTNSEnable = new BackgroundWorker();
                bgwTNSEnable.DoWork += bgwTNSEnable_DoWork;
                bgwTNSEnable.RunWorkerCompleted += bgwTNSEnable_RunWorkerCompleted;
                bgwTNSEnable.RunWorkerAsync();

                // The text reflects the state before the toggle, since TNSEnabled flips only when
                // the worker completes.
                progressIndicatorTNS.Description = TNSEnabled ? "Disabling TNS..." : "Enabling TNS...";
                // As in the metadata fetch, the dialog opens after the worker has started, and the
                // completion handler's Hide returns control here.
                progressIndicatorTNS.ShowDialog(this.Parent);
            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. EnableTNS touches no controls, which keeps this thread
        /// away from the UI.
        /// </summary>
        private void bgwTNSEnable_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                EnableTNS();
            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread once EnableTNS has returned, whether its saves succeeded or not.
        /// </summary>
        private void bgwTNSEnable_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // EnableTNS has already saved the opposite of the pre-click state, or put back the
                // shared flag when a save failed. The form takes the shared flag only after that,
                // because EnableTNS reads this form's TNSEnabled value.
                UpdateTNSEnabled(Unity.TNSEnabled);

                if (progressIndicatorTNS != null)
                {
                    // Hiding ends the modal loop opened in btnTNSEnabled_Click, while the instance
                    // is kept for reuse.
                    progressIndicatorTNS.Hide();
                }
            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
            finally
            {
                // The finally block makes sure the worker is released even if updating the
                // controls throws.
                bgwTNSEnable.Dispose();
            }
        }

        /// <summary>
        /// Runs on a worker thread and only reads from CRM, without touching any controls.
        /// </summary>
        private void bgwEntityList_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The fetched collection is handed to the completion handler through e.Result.
                e.Result = CRMHelper.GetPluginStepConfigs();
            }
            catch (System.Exception ex)
            {
                // If the fetch fails, e.Result stays null. The completion handler's catch then
                // reports the error raised when it reads the collection, and ConfigurationList
                // keeps its earlier value.
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread and turns the fetched records into ConfigurationList before
        /// CreateEntityList's ShowDialog returns.
        /// </summary>
        private void bgwEntityList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (progressIndicatorTNS != null)
                {
                    // Hiding ends the ShowDialog in CreateEntityList, and the next fetch creates a
                    // new dialog.
                    progressIndicatorTNS.Hide();
                    progressIndicatorTNS.Close();
                }

                // The collection comes from bgwEntityList_DoWork through e.Result.
                var entities = (EntityCollection)e.Result;
                // This tracks the entity names already kept, and is used only for the duplicate
                // check below.
                var tmpEntityName = new List<string>();

                // With no stored configurations, defaults are written first, and the repopulate
                // then fetches them.
                if (entities.Entities.Count == 0)
                {
                    CRMHelper.SetDefaultConfigurations();
                    // ConfigurationList is still null here, so this nested call starts a second
                    // fetch and builds the list. After this handler returns, the
                    // PopulateEntityList that started the first fetch continues and builds the
                    // list again from the same data.
                    PopulateEntityList();
                }
                else
                {
                    // A fresh list replaces any earlier one, so configurations from a previous
                    // fetch do not carry over.
                    ConfigurationList = new List<EntityConfiguration>();
                    for (int i = 0; i < entities.Entities.Count; i ++)
                    {
                        // Records without a configuration attribute, or with a null value, are
                        // skipped.
                        if (entities.Entities[i].Contains("configuration") && entities.Entities[i].Attributes["configuration"] != null)
                        {
                            // Each record's configuration text becomes one EntityConfiguration,
                            // which starts with Edited cleared since it has just been read.
                            var config = new EntityConfiguration(entities.Entities[i].GetAttributeValue<string>("configuration"))
                            {
                                Edited = false
                            };

                            // Only the first configuration for each entity name is kept, and later
                            // duplicates are dropped.
                            if (!tmpEntityName.Contains(config.Name))
                            {
                                // For example, records for "contact", "account" and "contact" in
                                // that order give two configurations, and the first "contact"
                                // record is the one kept.
                                ConfigurationList.Add(config);
                                tmpEntityName.Add(config.Name);
                            }

                        }
                    }
                    
                    // If every returned record lacked a configuration, defaults are written and
                    // the list is fetched again.
                    if(ConfigurationList.Count == 0)
                    {
                        // Resetting to null makes the nested PopulateEntityList fetch again
                        // instead of sorting an empty list.
                        ConfigurationList = null;
                        CRMHelper.SetDefaultConfigurations();
                        PopulateEntityList();
                    }
                }
            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
            finally
            {
                // The worker is released even when building the list throws.
                bgwEntityList.Dispose();
            }
        }

        /// <summary>
        /// Runs on a worker thread. GetAllSupportedTablesAndFields uses the shared active
        /// connection, so that connection must be set before the form is shown.
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The result is stored on Unity so it can be reused across forms.
                Unity.CRMEntityData = MetadataQueryHandler.GetAllSupportedTablesAndFields(Unity.ActiveConnection);
            }
            catch (System.Exception ex)
            {
                // On failure CRMEntityData keeps its earlier value, which is null on a first run,
                // so a later load of the form tries the fetch again.
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread after the metadata fetch, whether it succeeded or failed.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (progressIndicator != null)
                {
                    // Hiding ends the ShowDialog started in TNSDataLoader_Shown.
                    progressIndicator.Hide();
                }
            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
            finally
            {
                bgw.Dispose();
                // This sits in finally so the list is filled even if hiding the progress dialog
                // throws.
                PopulateEntityList();
            }
        }

        #endregion Control Event Handlers

        #region Support Methods

        /// <summary>
        /// Can be called by other classes from any thread. Worker-thread calls wait until the UI
        /// thread has set the label.
        /// </summary>
        internal void SetStatusText(string StatusInfo)
        {
            try
            {
                // InvokeRequired is true when the caller is not on the thread that created this
                // form.
                if (this.InvokeRequired)
                {
                    // Calls from a worker thread are marshalled to the UI thread.
                    this.Invoke(new MethodInvoker(() => { this.lblStatusBarInfo.Text = StatusInfo; }));
                }
                else
                {
                    this.lblStatusBarInfo.Text = StatusInfo;
                    // Refresh paints the status at once, even if the UI thread stays busy after
                    // this call.
                    this.Refresh();
                }
            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        private void SetupForm()
        {
            try
            {
                EnableStart();
                // Clearing the status replaces the text the designer gave the label.
                SetStatusText(string.Empty);
                var myAssembly = Assembly.GetExecutingAssembly();
                // The version shown comes from the executing assembly.
                labVersion.Text = "v" + myAssembly.GetName().Version.ToString();
            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        /// <summary>
        /// Sync depends only on whether a connection exists at this point. The TNS state and the
        /// lock are applied later and can disable it again.
        /// </summary>
        private void EnableStart()
        {
            try
            {
                // UpdateTNSEnabled may later override this by the TNS state.
                if (Unity.ActiveConnection != null)
                {
                    btnSync.Enabled = true; //We need a connection before this process can start
                }
                else
                {
                    btnSync.Enabled = false;
                }
            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        /// <summary>
        /// For example, with TNSEnabled true and three configurations, each one is set to false and
        /// saved in list order. If the third save throws, the catch sets all three and the shared
        /// flag back to true, although the first two SaveConfiguration calls have already run.
        /// </summary>
        private void EnableTNS()
        {
            try
            {
                // This runs on the worker thread and touches no controls. Every configuration is
                // saved with the inverse of the current state.
                Unity.TNSEnabled = !TNSEnabled;
                // A null ConfigurationList throws here into the catch, where the null-conditional
                // call avoids a second error.
                foreach (var entityconfig in ConfigurationList)
                {
                    entityconfig.TNSEnabled = !TNSEnabled;
                    CRMHelper.SaveConfiguration(entityconfig);
                }
            }
            catch (System.Exception ex)
            {
                // The toggle was not saved, so the shared state and each configuration stay as they
                // were, and a later save does not apply it unasked.
                Unity.TNSEnabled = TNSEnabled;
                ConfigurationList?.ForEach(entityconfig => entityconfig.TNSEnabled = TNSEnabled);
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        /// <summary>
        /// Fetches the configurations on a worker and returns only after the completion handler has
        /// filled ConfigurationList, or after that handler has failed.
        /// </summary>
        private void CreateEntityList()
        {
            try
            {
                // The field is pointed at the new worker, which the completion handler disposes.
                bgwEntityList = new BackgroundWorker();
                bgwEntityList.DoWork += bgwEntityList_DoWork;
                bgwEntityList.RunWorkerCompleted += bgwEntityList_RunWorkerCompleted;
                bgwEntityList.RunWorkerAsync();

                // The completion handler closes this dialog, so each fetch needs a fresh instance.
                // ShowDialog blocks until that handler has filled ConfigurationList, which lets
                // PopulateEntityList use the list right after CreateEntityList returns.
                progressIndicatorTNS = new Progress()
                {
                    Description = "Fetching TNS Configurations..."
                };
                // The owner here is this form, while the metadata and toggle dialogs pass
                // this.Parent.
                progressIndicatorTNS.ShowDialog(this);
            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        /// <summary>
        /// Rebuilds the grouped field list from ConfigurationList, fetching it first when it is
        /// null. It then sets the sync-required label, applies the TNS state, and applies the
        /// interface lock, in that order.
        /// </summary>
        private void PopulateEntityList()
        {
            try
            {
                // A null list means a blocking fetch, which fills the list before the next step
                // runs.
                if(ConfigurationList == null)
                {
                    CreateEntityList();
                }

                listEntities.Items.Clear();

                // Entities are ordered by DisplayName, and each entity's fields are sorted the
                // same way below.
                ConfigurationList.Sort((a,b) => a.DisplayName.CompareTo(b.DisplayName));

                foreach (var entity in ConfigurationList)
                {
                    // Inactive entities get no group or rows.
                    if (entity.State == ConfigState.Enabled)
                    {
                        // Both sorts reorder the shared lists in place, so the dialogs opened
                        // later receive the configurations and fields in this order.
                        entity.Fields.Sort((a,b) => a.DisplayName.CompareTo(b.DisplayName));

                        // A date at or below the CRM minimum means the entity was never synced.
                        String strLastSyncDate = (entity.LastSyncDate <= Constants.CrmDateTimeMinValue)
                            ? "Never"
                            : String.Format("{0:g}", entity.LastSyncDate);

                        // Each group is keyed by the entity's logical name, and its header shows
                        // the display name, the logical name and the last sync date.
                        ListViewGroup listItemGroup = new ListViewGroup(entity.Name,
                            String.Format("{0} ({1}) - [Last Sync Date: {2}]",
                            entity.DisplayName, entity.Name, strLastSyncDate));

                        listEntities.Groups.Add(listItemGroup);

                        for (int i = 0; i < entity.Fields.Count; i++)
                        {
                            // The "field" image key matches a key set on imgListEntity, which the
                            // list uses as its small image list. Tag keeps the field object with
                            // its row.
                            ListViewItem item = new ListViewItem(entity.Fields[i].DisplayName, listItemGroup)
                            {
                                Name = entity.Fields[i].Name,
                                Tag = entity.Fields[i],
                                ImageKey = "field"
                            };
                            // Columns 2 and 3 must hold exactly "Yes" or "No", because the
                            // owner-draw handler uses that text as an image key.
                            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, entity.Fields[i].Name));
                            // For example, Recognition true and Dialling false give the texts
                            // "Yes" and "No", which the draw handler turns into the yes and no
                            // images.
                            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, entity.Fields[i].Recognition ? "Yes" : "No"));
                            item.SubItems.Add(new ListViewItem.ListViewSubItem(item, entity.Fields[i].Dialling ? "Yes" : "No"));

                            // The row already belongs to its group through the constructor, so
                            // adding it here places it under that group's header.
                            listEntities.Items.Add(item);
                        }
                    }
                }

                if(listEntities.Items.Count > 0)
                {
                    // After a rebuild the list scrolls back to its first row.
                    listEntities.Items[0].EnsureVisible();
                }

                // The label shows if any active entity has never synced, and the loop stops at the
                // first such entity. When there are no active entities, the label keeps its
                // previous visibility.
                foreach(EntityConfiguration entity in ConfigurationList)
                {
                    if (entity.State == ConfigState.Enabled)
                    {
                        // For example, with active entities A (synced), B (never synced) and C
                        // (synced) in display-name order, A hides the label, B shows it and ends
                        // the loop, and C is not checked.
                        if(entity.LastSyncDate <= Constants.CrmDateTimeMinValue)
                        {
                            lblSyncRequired.Visible = true;
                            break;
                        }
                        else
                        {
                            lblSyncRequired.Visible = false;
                        }
                    }
                }

                // The state shown comes from the first configuration after sorting, which is the
                // one with the alphabetically first display name. EnableTNS gives all
                // configurations the same value, so any one of them would serve.
                UpdateTNSEnabled(ConfigurationList[0].TNSEnabled);

                // This runs after UpdateTNSEnabled, which re-enables the list and the Sync button,
                // so a lock here overrides it. One configuration with an InterfaceID above 1704,
                // the interface this utility shows as its own, locks the whole form.
                foreach (EntityConfiguration entity in ConfigurationList)
                {
                    // The lock labels show the first configuration, in display-name order, whose
                    // InterfaceID is greater than the utility's own.
                    if (entity.InterfaceID > Constants.InterfaceID)
                    {
                        pnlLockScreen.Visible = true;
                        lblConfigInterfaceID.Text = entity.InterfaceID.ToString();
                        lblTNSUtilityInterfaceID.Text = Constants.InterfaceID.ToString();
                        btnTNSEnabled.Enabled = false;
                        btnConfigSync.Enabled = false;
                        btnSync.Enabled = false;
                        listEntities.Enabled = false;
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        /// <summary>
        /// The parameter shares the field's name, so this.TNSEnabled refers to the field and
        /// TNSEnabled alone refers to the parameter.
        /// </summary>
        private void UpdateTNSEnabled(bool TNSEnabled)
        {
            try
            {
                // The shared Unity flag and this form's field are set together. The owner-draw
                // colours read the Unity flag, and EnableTNS reads the field.
                Unity.TNSEnabled = TNSEnabled;
                this.TNSEnabled = TNSEnabled;
                btnTNSEnabled.Text = this.TNSEnabled ? "Disable TNS" : "Enable TNS";
                // The list and the Sync button follow the TNS state, while Configure stays
                // enabled.
                listEntities.Enabled = this.TNSEnabled;
                // This overrides the connection-based setting from EnableStart, so Sync stays off
                // while TNS is off, even with a connection.
                btnSync.Enabled = this.TNSEnabled;
                lblTNSEnabled.Text = this.TNSEnabled ? "TNS is Enabled" : "TNS is Disabled";
                // bool.ToString() gives "True" or "False", which match the "true" and "false" keys
                // because ImageList key lookup ignores case.
                picTNSEnabled.Image = imgListTNSEnabled.Images[TNSEnabled.ToString()];
            }
            catch (System.Exception ex)
            {
                TNSExceptionHandlers.DisplayException(ex);
            }
        }

        #endregion Support Methods

        #region Disposables

        /// <summary>
        /// This releases the designer components, the progress dialogs and the workers the form
        /// still holds.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed objects are released only when Dispose is called directly, and not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    // The container holds the ImageLists that InitializeComponent created with it.
                    components.Dispose();
                }
                if (progressIndicator != null)
                {
                    progressIndicator.Dispose();
                    // Setting each field to null makes a repeated Dispose skip objects that have
                    // already been released.
                    progressIndicator = null;
                }
                if (progressIndicatorTNS != null)
                {
                    progressIndicatorTNS.Dispose();
                    progressIndicatorTNS = null;
                }

                if (bgw != null)
                {
                    bgw.Dispose();
                    bgw = null;
                }

                if (bgwTNSEnable != null)
                {
                    bgwTNSEnable.Dispose();
                    bgwTNSEnable = null;
                }
            }
            // The base Form disposes the child controls and the window handle.
            base.Dispose(disposing);
        }

        #endregion Disposables

        #region Designer Generated Code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TNSDataLoader));
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlBase = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblStatusBarInfo = new System.Windows.Forms.Label();
            this.labVersion = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabTNS = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pnlLockScreen = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.lblTNSUtilityInterfaceID = new System.Windows.Forms.Label();
            this.lblConfigInterfaceID = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblMessageText = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.listEntities = new System.Windows.Forms.ListView();
            this.fielddisplayname = new System.Windows.Forms.ColumnHeader();
            this.fieldname = new System.Windows.Forms.ColumnHeader();
            this.fieldrecognition = new System.Windows.Forms.ColumnHeader();
            this.fielddialling = new System.Windows.Forms.ColumnHeader();
            this.imgListEntity = new System.Windows.Forms.ImageList(this.components);
            this.btnConfigSync = new System.Windows.Forms.Button();
            this.lblSyncRequired = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.picTNSEnabled = new System.Windows.Forms.PictureBox();
            this.lblTNSEnabled = new System.Windows.Forms.Label();
            this.btnTNSEnabled = new System.Windows.Forms.Button();
            this.btnSync = new System.Windows.Forms.Button();
            this.imgListUsers = new System.Windows.Forms.ImageList(this.components);
            this.imgListTNSEnabled = new System.Windows.Forms.ImageList(this.components);
            this.imgListYesNo = new System.Windows.Forms.ImageList(this.components);
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.pnlBase.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabTNS.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnlLockScreen.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTNSEnabled)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(796, 5);
            this.panel1.TabIndex = 2;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.Controls.Add(this.pictureBox3);
            this.pnlHeader.Controls.Add(this.panel1);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(796, 65);
            this.pnlHeader.TabIndex = 0;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox3.Image = global::BrideVan.TNSDataLoader.Properties.Resources.data_preferences;
            this.pictureBox3.Location = new System.Drawing.Point(15, 6);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(65, 50);
            this.pictureBox3.TabIndex = 75;
            this.pictureBox3.TabStop = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Verdana", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.lblTitle.Location = new System.Drawing.Point(89, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(413, 32);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "intelli-TNS - Data Load Utility";
            // 
            // pnlBase
            // 
            this.pnlBase.BackColor = System.Drawing.Color.AliceBlue;
            this.pnlBase.Controls.Add(this.btnCancel);
            this.pnlBase.Controls.Add(this.lblStatusBarInfo);
            this.pnlBase.Controls.Add(this.labVersion);
            this.pnlBase.Controls.Add(this.panel2);
            this.pnlBase.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBase.Location = new System.Drawing.Point(0, 650);
            this.pnlBase.Name = "pnlBase";
            this.pnlBase.Size = new System.Drawing.Size(796, 38);
            this.pnlBase.TabIndex = 20;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(688, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // lblStatusBarInfo
            // 
            this.lblStatusBarInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStatusBarInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.lblStatusBarInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblStatusBarInfo.Location = new System.Drawing.Point(80, 5);
            this.lblStatusBarInfo.Name = "lblStatusBarInfo";
            this.lblStatusBarInfo.Size = new System.Drawing.Size(441, 33);
            this.lblStatusBarInfo.TabIndex = 1;
            this.lblStatusBarInfo.Text = "<<STATUSBARINFO>>";
            this.lblStatusBarInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labVersion
            // 
            this.labVersion.Dock = System.Windows.Forms.DockStyle.Left;
            this.labVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.labVersion.Location = new System.Drawing.Point(0, 5);
            this.labVersion.Name = "labVersion";
            this.labVersion.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.labVersion.Size = new System.Drawing.Size(80, 33);
            this.labVersion.TabIndex = 3;
            this.labVersion.Text = "v1.2.3.4";
            this.labVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(796, 5);
            this.panel2.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabTNS);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 65);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(796, 585);
            this.tabControl1.TabIndex = 1;
            // 
            // tabTNS
            // 
            this.tabTNS.BackColor = System.Drawing.Color.White;
            this.tabTNS.Controls.Add(this.groupBox2);
            this.tabTNS.Controls.Add(this.lblSyncRequired);
            this.tabTNS.Controls.Add(this.groupBox1);
            this.tabTNS.Controls.Add(this.btnSync);
            this.tabTNS.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabTNS.Location = new System.Drawing.Point(4, 22);
            this.tabTNS.Name = "tabTNS";
            this.tabTNS.Padding = new System.Windows.Forms.Padding(3);
            this.tabTNS.Size = new System.Drawing.Size(788, 559);
            this.tabTNS.TabIndex = 0;
            this.tabTNS.Text = "Current TNS Configuration";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pnlLockScreen);
            this.groupBox2.Controls.Add(this.listEntities);
            this.groupBox2.Controls.Add(this.btnConfigSync);
            this.groupBox2.Location = new System.Drawing.Point(13, 125);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(763, 398);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Enabled TNS Entities";
            // 
            // pnlLockScreen
            // 
            this.pnlLockScreen.BackgroundImage = global::BrideVan.TNSDataLoader.Properties.Resources.LockScreen;
            this.pnlLockScreen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLockScreen.Controls.Add(this.label4);
            this.pnlLockScreen.Controls.Add(this.lblTNSUtilityInterfaceID);
            this.pnlLockScreen.Controls.Add(this.lblConfigInterfaceID);
            this.pnlLockScreen.Controls.Add(this.label3);
            this.pnlLockScreen.Controls.Add(this.lblMessageText);
            this.pnlLockScreen.Controls.Add(this.label1);
            this.pnlLockScreen.Location = new System.Drawing.Point(216, 115);
            this.pnlLockScreen.Name = "pnlLockScreen";
            this.pnlLockScreen.Size = new System.Drawing.Size(340, 160);
            this.pnlLockScreen.TabIndex = 2;
            this.pnlLockScreen.Visible = false;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.label4.Location = new System.Drawing.Point(107, 129);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(148, 17);
            this.label4.TabIndex = 0;
            this.label4.Text = "TNS Utility Interface:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTNSUtilityInterfaceID
            // 
            this.lblTNSUtilityInterfaceID.BackColor = System.Drawing.Color.Transparent;
            this.lblTNSUtilityInterfaceID.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTNSUtilityInterfaceID.Location = new System.Drawing.Point(251, 129);
            this.lblTNSUtilityInterfaceID.Name = "lblTNSUtilityInterfaceID";
            this.lblTNSUtilityInterfaceID.Size = new System.Drawing.Size(75, 17);
            this.lblTNSUtilityInterfaceID.TabIndex = 0;
            this.lblTNSUtilityInterfaceID.Text = "<<ID>>";
            // 
            // lblConfigInterfaceID
            // 
            this.lblConfigInterfaceID.BackColor = System.Drawing.Color.Transparent;
            this.lblConfigInterfaceID.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblConfigInterfaceID.Location = new System.Drawing.Point(251, 112);
            this.lblConfigInterfaceID.Name = "lblConfigInterfaceID";
            this.lblConfigInterfaceID.Size = new System.Drawing.Size(72, 17);
            this.lblConfigInterfaceID.TabIndex = 0;
            this.lblConfigInterfaceID.Text = "<<ID>>";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.label3.Location = new System.Drawing.Point(96, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(159, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "Configuration Interface:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblMessageText
            // 
            this.lblMessageText.BackColor = System.Drawing.Color.Transparent;
            this.lblMessageText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.lblMessageText.Location = new System.Drawing.Point(100, 34);
            this.lblMessageText.Name = "lblMessageText";
            this.lblMessageText.Size = new System.Drawing.Size(223, 73);
            this.lblMessageText.TabIndex = 0;
            this.lblMessageText.Text = "The configuration interfaces are greater than the TNS utility interface.\r\n\r\nPleas" +
    "e upgrade your TNS utility in order to access configuration options.";
            this.lblMessageText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.label1.Location = new System.Drawing.Point(50, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(233, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "TNS Configuration Disabled";
            // 
            // listEntities
            // 
            this.listEntities.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listEntities.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.fielddisplayname,
            this.fieldname,
            this.fieldrecognition,
            this.fielddialling});
            this.listEntities.FullRowSelect = true;
            this.listEntities.LargeImageList = this.imgListEntity;
            this.listEntities.Location = new System.Drawing.Point(6, 20);
            this.listEntities.Name = "listEntities";
            this.listEntities.Size = new System.Drawing.Size(751, 342);
            this.listEntities.SmallImageList = this.imgListEntity;
            this.listEntities.TabIndex = 0;
            this.listEntities.UseCompatibleStateImageBehavior = false;
            this.listEntities.View = System.Windows.Forms.View.Details;
            // 
            // fielddisplayname
            // 
            this.fielddisplayname.Text = "Field (Display Name)";
            this.fielddisplayname.Width = 279;
            // 
            // fieldname
            // 
            this.fieldname.Text = "Field Name";
            this.fieldname.Width = 211;
            // 
            // fieldrecognition
            // 
            this.fieldrecognition.Text = "Call Recognition Enabled";
            this.fieldrecognition.Width = 155;
            // 
            // fielddialling
            // 
            this.fielddialling.Text = "Dialling Enabled";
            this.fielddialling.Width = 105;
            // 
            // imgListEntity
            // 
            this.imgListEntity.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListEntity.ImageStream")));
            this.imgListEntity.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListEntity.Images.SetKeyName(0, "entity");
            this.imgListEntity.Images.SetKeyName(1, "field");
            // 
            // btnConfigSync
            // 
            this.btnConfigSync.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfigSync.BackColor = System.Drawing.Color.White;
            this.btnConfigSync.Location = new System.Drawing.Point(657, 368);
            this.btnConfigSync.Name = "btnConfigSync";
            this.btnConfigSync.Size = new System.Drawing.Size(100, 24);
            this.btnConfigSync.TabIndex = 1;
            this.btnConfigSync.Text = "Configure...";
            this.btnConfigSync.UseVisualStyleBackColor = false;
            this.btnConfigSync.Click += new System.EventHandler(this.btnConfigSync_Click);
            // 
            // lblSyncRequired
            // 
            this.lblSyncRequired.AutoSize = true;
            this.lblSyncRequired.ForeColor = System.Drawing.Color.Red;
            this.lblSyncRequired.Location = new System.Drawing.Point(16, 535);
            this.lblSyncRequired.Name = "lblSyncRequired";
            this.lblSyncRequired.Size = new System.Drawing.Size(281, 13);
            this.lblSyncRequired.TabIndex = 2;
            this.lblSyncRequired.Text = "A TNS sync is required for one or more entities.";
            this.lblSyncRequired.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.picTNSEnabled);
            this.groupBox1.Controls.Add(this.lblTNSEnabled);
            this.groupBox1.Controls.Add(this.btnTNSEnabled);
            this.groupBox1.Location = new System.Drawing.Point(13, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(761, 103);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "TNS Enabled";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.label18.Location = new System.Drawing.Point(23, 26);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(694, 13);
            this.label18.TabIndex = 39;
            this.label18.Text = "TNS can be enabled/disabled using the button below. This will not affect your cur" +
    "rent TNS configuration settings or data.";
            // 
            // picTNSEnabled
            // 
            this.picTNSEnabled.Image = global::BrideVan.TNSDataLoader.Properties.Resources.tns_enabled;
            this.picTNSEnabled.Location = new System.Drawing.Point(141, 59);
            this.picTNSEnabled.Name = "picTNSEnabled";
            this.picTNSEnabled.Size = new System.Drawing.Size(24, 24);
            this.picTNSEnabled.TabIndex = 38;
            this.picTNSEnabled.TabStop = false;
            // 
            // lblTNSEnabled
            // 
            this.lblTNSEnabled.AutoSize = true;
            this.lblTNSEnabled.Location = new System.Drawing.Point(171, 65);
            this.lblTNSEnabled.Name = "lblTNSEnabled";
            this.lblTNSEnabled.Size = new System.Drawing.Size(92, 13);
            this.lblTNSEnabled.TabIndex = 0;
            this.lblTNSEnabled.Text = "TNS is Enabled";
            // 
            // btnTNSEnabled
            // 
            this.btnTNSEnabled.BackColor = System.Drawing.Color.White;
            this.btnTNSEnabled.Location = new System.Drawing.Point(354, 59);
            this.btnTNSEnabled.Name = "btnTNSEnabled";
            this.btnTNSEnabled.Size = new System.Drawing.Size(275, 24);
            this.btnTNSEnabled.TabIndex = 1;
            this.btnTNSEnabled.Text = "Disable TNS";
            this.btnTNSEnabled.UseVisualStyleBackColor = false;
            this.btnTNSEnabled.Click += new System.EventHandler(this.btnTNSEnabled_Click);
            // 
            // btnSync
            // 
            this.btnSync.BackColor = System.Drawing.Color.White;
            this.btnSync.Location = new System.Drawing.Point(670, 529);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(100, 24);
            this.btnSync.TabIndex = 3;
            this.btnSync.Text = "Sync";
            this.btnSync.UseVisualStyleBackColor = false;
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // imgListUsers
            // 
            this.imgListUsers.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListUsers.ImageStream")));
            this.imgListUsers.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListUsers.Images.SetKeyName(0, "user");
            // 
            // imgListTNSEnabled
            // 
            this.imgListTNSEnabled.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListTNSEnabled.ImageStream")));
            this.imgListTNSEnabled.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListTNSEnabled.Images.SetKeyName(0, "false");
            this.imgListTNSEnabled.Images.SetKeyName(1, "true");
            // 
            // imgListYesNo
            // 
            this.imgListYesNo.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListYesNo.ImageStream")));
            this.imgListYesNo.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListYesNo.Images.SetKeyName(0, "yes");
            this.imgListYesNo.Images.SetKeyName(1, "no");
            // 
            // TNSDataLoader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(796, 688);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pnlBase);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TNSDataLoader";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "intelli-TNS - Data Load Utililty";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TNSDataLoader_FormClosing);
            this.Load += new System.EventHandler(this.TNSDataLoader_Load);
            this.Shown += new System.EventHandler(this.TNSDataLoader_Shown);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.pnlBase.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabTNS.ResumeLayout(false);
            this.tabTNS.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.pnlLockScreen.ResumeLayout(false);
            this.pnlLockScreen.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTNSEnabled)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Controls
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnlBase;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabTNS;
        private System.Windows.Forms.ImageList imgListUsers;
        /// <summary>
        /// Its Enabled state is set by EnableStart, UpdateTNSEnabled and the two lock paths.
        /// </summary>
        private System.Windows.Forms.Button btnSync;
        private System.Windows.Forms.PictureBox pictureBox3;
        /// <summary>
        /// Written by SetStatusText, which may run from any thread.
        /// </summary>
        private System.Windows.Forms.Label lblStatusBarInfo;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnConfigSync;
        /// <summary>
        /// The column order of this list must match the subitems added in PopulateEntityList, since
        /// the draw handler finds the Yes/No columns by index.
        /// </summary>
        private System.Windows.Forms.ListView listEntities;
        private System.Windows.Forms.ColumnHeader fielddisplayname;
        private System.Windows.Forms.ColumnHeader fieldname;
        private System.Windows.Forms.ImageList imgListEntity;
        private System.Windows.Forms.ColumnHeader fieldrecognition;
        private System.Windows.Forms.ColumnHeader fielddialling;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Its text switches between "Enable TNS" and "Disable TNS" in UpdateTNSEnabled.
        /// </summary>
        private System.Windows.Forms.Button btnTNSEnabled;
        /// <summary>
        /// Shown or hidden by PopulateEntityList according to the active entities' last sync dates.
        /// </summary>
        private System.Windows.Forms.Label lblSyncRequired;
        private System.Windows.Forms.PictureBox picTNSEnabled;
        private System.Windows.Forms.Label lblTNSEnabled;
        /// <summary>
        /// Holds images keyed "false" and "true", which UpdateTNSEnabled looks up with
        /// bool.ToString().
        /// </summary>
        private System.Windows.Forms.ImageList imgListTNSEnabled;
        /// <summary>
        /// Holds images keyed "yes" and "no", which the draw handler looks up by cell text.
        /// </summary>
        private System.Windows.Forms.ImageList imgListYesNo;
        private System.Windows.Forms.Label label18;
        /// <summary>
        /// Made visible either when the supporting solution is missing or by the interface check in
        /// PopulateEntityList.
        /// </summary>
        private System.Windows.Forms.Panel pnlLockScreen;
        private System.Windows.Forms.Label lblMessageText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Set to the utility's Constants.InterfaceID on both lock paths.
        /// </summary>
        private System.Windows.Forms.Label lblTNSUtilityInterfaceID;
        /// <summary>
        /// Shows "N/A" or the InterfaceID of the configuration that caused the lock.
        /// </summary>
        private System.Windows.Forms.Label lblConfigInterfaceID;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labVersion;
        #endregion
    }
}
