/*
 * Lists each enabled entity configuration as a TNSSyncEntityControl, runs a data load for the
 * ticked ones on backgroundProcess, and manages a purge of intelli-TNS records as a polled bulk
 * delete job. Start passes the selected controls to DataLoader.StartLoad on the worker. Progress
 * returns through ReportDataLoaderProgress and ProgressChanged, which redraw the matching on-form
 * control by ControlID. A purge is polled every second by timerPurgeTNS; when it completes, every
 * control's sync date is reset and the configurations are saved on bgw behind a modal progress
 * dialog. LoadingTNSData and PurgingTNSData block tab switching and closing while work runs, and
 * the output helpers marshal onto the UI thread with Invoke.
 */
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;
using BrideVan.Components.Dynamics;
using BrideVan.Components.Serialization;
using BrideVan.SolutionManager.ExceptionHandling;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;

namespace BrideVan.TNSDataLoader
{
    /// <summary>Main form</summary>
    public partial class SyncScreen : Form
    {
        #region 'Private' Class Variables
        /// <summary>
        /// Supplied by the constructor; LoadFlowEntities creates a control only for entries whose
        /// State is Enabled and skips the others.
        /// </summary>
        private List<EntityConfiguration> ConfigurationList;

        /// <summary>
        /// Used to flag whether data loading is in progress or not
        /// </summary>
        private Boolean LoadingTNSData;

        /// <summary>
        /// Rebuilt on each Start from every control in flowTNSEntity, keyed by ControlID, so
        /// ProgressChanged can find the on-form control for the one the worker reports. A duplicate
        /// ControlID makes Dictionary.Add throw inside btnStart_Click.
        /// </summary>
        private Dictionary<Guid, TNSSyncEntityControl> ControlDictionary;
        /// <summary>
        /// Created afresh when a purge completes, to save the configurations off the UI thread
        /// while the progress dialog is shown.
        /// </summary>
        private BackgroundWorker bgw;
        private BackgroundWorker bgwTNSPurge;
        /// <summary>
        /// Number of qgcti_intellitns records counted just before the purge starts. It is the
        /// denominator in the in-progress label, e.g. successcount 250 with a total of 1000 shows
        /// "(250/1000)". It is reset to 0 when the job completes.
        /// </summary>
        private int bulkDeleteTotal;
        /// <summary>
        /// True from the moment the purge job is started until its completion handling has
        /// finished; it blocks tab switching and form closing.
        /// </summary>
        private Boolean PurgingTNSData;
        /// <summary>
        /// Bulk delete job being polled; Guid.Empty means no job is tracked, and the tick's catch
        /// block restarts polling only when this is set.
        /// </summary>
        private Guid bulkDeleteJobId = System.Guid.Empty;
        #endregion

        /// <summary>
        /// InitializeComponent must run first because SetStatusText and EnableStart touch its
        /// controls. Any exception is shown and swallowed, so the form is still built, possibly
        /// with only part of this setup done.
        /// </summary>
        public SyncScreen(List<EntityConfiguration> ConfigurationList)
        {
            try
            {
                InitializeComponent();

                // persist passed parameters at class level
                this.ConfigurationList = ConfigurationList;

                // clear form
                SetStatusText(string.Empty);
                // EnableStart reads Unity.ActiveConnection before DataLoader.Initialise runs
                // below, so the Start button reflects the connection as it was when the form was
                // created.
                EnableStart();                

                // InitLogger attaches the trace listener that Unity.Log writes to;
                // CheckAndLoadOptions then copies the saved AppSettings values into Unity.
                this.InitLogger();
                this.CheckAndLoadOptions();

                // start up the data loader singleton here and perform initial login
                DataLoader.Initialise(Unity.ActiveConnection);
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// Assigning the settings controls here can raise their changed handlers, which write the
        /// same values back to AppSettings and Unity because Unity was just loaded from
        /// AppSettings. numPageSize only accepts 0 to 1,000,000, so an out-of-range saved page size
        /// throws and the two checkbox assignments are skipped.
        /// </summary>
        private void SyncScreen_Load(object sender, EventArgs e)
        {
            try
            {
                this.LoadFlowEntities();
                this.labSetupStatus.Text = string.Empty;

                // load tool settings
                this.numPageSize.Value = Unity.RecordPageSize;
                this.chkOnlyActiveRecords.Checked = Unity.OnlyActiveRecords;
                this.chkEnableLogging.Checked = Unity.LoggingEnabled;                
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// During a load this never closes the form; a Yes only sets the shared
        /// DataLoader.ProcessRC to Cancelled, and the load keeps running until the worker finishes.
        /// During a purge the button is disabled, so only the load case arises.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.LoadingTNSData)
                {
                    // prompt user to verify cancellation of process
                    if (MessageBox.Show("Are you sure you wish to cancel the data load process?", "Cancel Processing?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        DataLoader.ProcessRC = ProcessReturn.Cancelled;
                    }
                }
                else
                {
                    // If closing is refused, SyncScreen_FormClosing is what keeps the form open
                    // while a load or purge is flagged.
                    this.Close();
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// LoadingTNSData is set first so Close and FormClosing treat the run as busy. Two
        /// dictionaries are built: ControlDictionary holds every control in the panel, and
        /// SyncConfigs only those with IncludeInSync, which is the worker's argument. With three
        /// controls and two ticked, ControlDictionary gets 3 entries and SyncConfigs 2.
        /// </summary>
        private void btnStart_Click(object sender, System.EventArgs e)
        {

            try
            {
                this.LoadingTNSData = true;

                // clear output display
                this.ClearOuput();
                this.EnableControls(false);
                Dictionary<Guid, TNSSyncEntityControl> SyncConfigs = new Dictionary<Guid, TNSSyncEntityControl>();
                this.ControlDictionary = new Dictionary<Guid, TNSSyncEntityControl>();

                // identify entities to sync
                for (int i = 0; i < this.flowTNSEntity.Controls.Count; i++)
                {
                    // The cast requires every child of flowTNSEntity to be a TNSSyncEntityControl,
                    // which holds because LoadFlowEntities adds nothing else.
                    TNSSyncEntityControl c = (TNSSyncEntityControl)this.flowTNSEntity.Controls[i];
                    this.ControlDictionary.Add(c.ControlID, c);

                    if (c.IncludeInSync)
                    {
                        c.UpdateProgress("Ready to Sync...", ProgressState.Ready);
                        SyncConfigs.Add(c.ControlID, c);
                    }
                }

                // initialise background process
                this.backgroundProcess.WorkerReportsProgress = true;

                // start background process
                this.backgroundProcess.RunWorkerAsync(SyncConfigs);
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// Start is disabled both while a load runs and when no connection exists, so either case,
        /// or a purge, keeps the current tab. Otherwise the status bar and purge warning are reset
        /// and each control re-applies its own IncludeInSync value.
        /// </summary>
        private void SyncTabs_Selecting(object sender, TabControlCancelEventArgs e)
        {
            try
            {
                if (!this.btnStart.Enabled || this.PurgingTNSData)
                {
                    // stop tabs switching if processing is busy
                    e.Cancel = true;
                }
                else
                {
                    this.SetStatusText(string.Empty);
                    this.lblPurgeTNS.Text = "WARNING: Clicking this button will remove ALL existing intelli-TNS records!";

                    foreach (TNSSyncEntityControl c in this.flowTNSEntity.Controls)
                    {
                        c.UpdateIncludeInSync(c.IncludeInSync);
                    }
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// Only Yes acts. Close, the settings groups and the purge button are disabled, the record
        /// count is taken, then the job is started and its id kept for polling. The timer starts
        /// before PurgingTNSData is set, but both run on the UI thread, so no tick fires before
        /// this handler returns.
        /// </summary>
        private void btnPurgeTNSData_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult rc = MessageBox.Show($"This will remove ALL existing TNS records.{Environment.NewLine}Do you wish to continue", "Continue with Data Purge?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                switch (rc)
                {
                    case DialogResult.Yes:
                        this.btnCancel.Enabled = false;
                        this.grpOtherSettings.Enabled = false;
                        this.grpDiagnostics.Enabled = false;
                        this.btnPurgeTNSData.Enabled = false;
                        this.lblPurgeTNS.Text = "Starting...";
                        // Counted before the job starts, so the total reflects the records present
                        // when the purge began.
                        bulkDeleteTotal = DataLoader.GetEntityRecordCount("qgcti_intellitns", "qgcti_intellitnsid");
                        this.bulkDeleteJobId = DataLoader.PurgeTNSData();
                        this.timerPurgeTNS.Start();
                        this.PurgingTNSData = true;
                        break;

                    case DialogResult.No:
                        break;
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// The decimal value, stepped by 50 within 0 to 1,000,000, is cast to int and written to
        /// AppSettings, persisted on close, and to Unity, used at runtime.
        /// </summary>
        private void numPageSize_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                AppSettings.RecordPageSize = (int)this.numPageSize.Value;
                Unity.RecordPageSize = AppSettings.RecordPageSize;
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// Written through to AppSettings, persisted on close, and to Unity, used at runtime, on
        /// every toggle.
        /// </summary>
        private void chkOnlyActiveRecords_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                AppSettings.OnlyActiveRecords = this.chkOnlyActiveRecords.Checked;
                Unity.OnlyActiveRecords = AppSettings.OnlyActiveRecords;
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// Written through to AppSettings, persisted on close, and to Unity, used at runtime, on
        /// every toggle.
        /// </summary>
        private void chkEnableLogging_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                AppSettings.EnableLogging = this.chkEnableLogging.Checked;
                Unity.LoggingEnabled = AppSettings.EnableLogging;
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// While loading or purging, closing is refused. Otherwise settings are saved and the
        /// logger is closed before the form goes. DialogResult becomes OK if any control is
        /// Processed; otherwise it is left as it was, e.g. Cancel from btnCancel.
        /// </summary>
        private void SyncScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // close out
                if (LoadingTNSData || PurgingTNSData)
                {
                    // stop users closing the window whilst processing
                    e.Cancel = true;
                }
                else
                {
                    // persist settings
                    AppSettings.SaveConfig();

                    // close the logger
                    this.CloseLogger();

                    // if a table sync has taken place, return OK
                    foreach (TNSSyncEntityControl c in this.flowTNSEntity.Controls)
                    {
                        // A single processed control is enough; a completed purge marks every
                        // control Processed, so it also returns OK.
                        if (c.Processed)
                        {
                            this.DialogResult = DialogResult.OK;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        private void timerPurgeTNS_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer is stopped first so a slow status query cannot be re-entered by the
                // next tick. It is restarted while the job's statecode is not 3, its row is not
                // listed yet or the poll failed, so polling runs every 1000 ms until then.
                this.timerPurgeTNS.Stop();
                // Null means the job's row was not returned yet, so polling simply resumes.
                Entity bulkDeleteJobStatus = DataLoader.GetBulkDeleteStatus(bulkDeleteJobId);
                if (bulkDeleteJobStatus == null)
                {
                    this.timerPurgeTNS.Start();
                    return;
                }
                // The label shows the option set label of statuscode, replacing the previous text
                // on each tick.
                string strState = DataLoader.GetOptionSetValueLabel(bulkDeleteJobStatus, "statuscode", (OptionSetValue)bulkDeleteJobStatus["statuscode"]);
                this.lblPurgeTNS.Text = strState;

                // status "In Progress"
                if (((OptionSetValue)bulkDeleteJobStatus["statuscode"]).Value == (int)Utility.BulkDeleteStatusCode.InProgress)
                {
                    // successcount is unboxed as int and shown against the starting total, e.g.
                    // 250 of 1000 gives "(250/1000)".
                    this.lblPurgeTNS.Text += $" ({(int)bulkDeleteJobStatus["successcount"]}/{this.bulkDeleteTotal})";
                }

                // state "Completed"
                if (((OptionSetValue)bulkDeleteJobStatus["statecode"]).Value != (int)Utility.BulkDeleteJobState.Completed)
                {
                    this.timerPurgeTNS.Start();
                }
                else
                {
                    // The id is cleared before saving, so an exception from here on is shown but
                    // does not restart the timer in the catch block.
                    bulkDeleteJobId = System.Guid.Empty;
                    bulkDeleteTotal = 0;

                    foreach (TNSSyncEntityControl c in this.flowTNSEntity.Controls)
                    {
                        // Every control's last sync date is reset to the minimum CRM date and
                        // marked Processed, so bgw_DoWork saves all of them and FormClosing
                        // returns OK.
                        c.UpdateLastSyncDate(Constants.CrmDateTimeMinValue);
                        c.Processed = true;
                    }

                    // The reset sync dates are saved with the configurations before the form
                    // unlocks.
                    bgw = new BackgroundWorker();
                    // ShowDialog runs a modal loop that blocks this handler until
                    // bgw_RunWorkerCompleted hides the dialog; only then are the purge flag
                    // cleared and the controls re-enabled.
                    bgw.DoWork += bgw_DoWork;
                    bgw.RunWorkerCompleted += bgw_RunWorkerCompleted;
                    bgw.RunWorkerAsync();
                    progressIndicator.Description = "Saving TNS Configurations...";
                    progressIndicator.ShowDialog(this);

                    // The purge label keeps the last job status text until a tab switch resets it.
                    this.PurgingTNSData = false;
                    this.btnCancel.Enabled = true;
                    this.grpOtherSettings.Enabled = true;
                    this.grpDiagnostics.Enabled = true;
                    this.btnPurgeTNSData.Enabled = true;
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);

                // A failed poll does not end the job, so it is polled again while still tracked.
                if (bulkDeleteJobId != System.Guid.Empty)
                {
                    this.timerPurgeTNS.Start();
                }
            }
        }
        #region 'Internal' functions
        /// <summary>
        /// Forwards the percentage and control to backgroundProcess.ReportProgress, which raises
        /// ProgressChanged on the UI thread. It depends on WorkerReportsProgress having been set in
        /// btnStart_Click; only 0, 50 and 100 are drawn.
        /// </summary>
        internal void ReportDataLoaderProgress(int Percentage, TNSSyncEntityControl Control)
        {
            try
            {
                this.backgroundProcess.ReportProgress(Percentage, Control);
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }
        #endregion


        #region 'Private' functions
        /// <summary>
        /// Opens the log file beside the executing assembly in append mode with the size and backup
        /// limits from Constants. AutoFlush sends each trace write straight to the stream, and the
        /// listener is named so CloseLogger can remove it by that name.
        /// </summary>
        private void InitLogger()
        {
            try
            {
                Unity.fs = new FileStreamWithBackup(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Constants.LOGFILE_NAME), Constants.MAX_LOGFILE_SIZE, Constants.MAX_LOGFILE_BACKUPS, FileMode.Append);
                Unity.fs.CanSplitData = false;

                // log appends data - no directives for maintenance
                Trace.AutoFlush = true;
                Trace.Listeners.Add(new TextWriterTraceListener(Unity.fs, "BrideVanTraceListener"));

                Unity.Log("Application startup.");
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// The shutdown line is logged while the listener is still attached; the listener is
        /// removed before the stream is closed so no later trace write reaches a closed stream.
        /// </summary>
        private void CloseLogger()
        {
            try
            {
                Unity.Log("Application shutdown.");
                Trace.Listeners.Remove("BrideVanTraceListener");
                Unity.fs.Close();
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>Enable vs disable the start button based on our state</summary>
        private void EnableStart()
        {
            try
            {
                // Only the presence of a connection decides the Start button; without one the
                // setup label shows a warning.
                if (Unity.ActiveConnection != null)
                {
                    this.btnStart.Enabled = true;
                    this.labSetupStatus.Text = string.Empty;
                }
                else
                {
                    this.btnStart.Enabled = false;

                    // warning connection not established
                    if (Unity.ActiveConnection == null)
                        this.labSetupStatus.Text = "Warning! - Connection to Dynamics CRM Server not yet established!";
                }      
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>If specified in config, set the debug, active flags</summary>
        internal void CheckAndLoadOptions()
        {

            // Copies the saved AppSettings into Unity; SyncScreen_Load later copies Unity into the
            // settings controls.
            try
            {    
                // load tool settings
                Unity.LoggingEnabled = AppSettings.EnableLogging;
                Unity.OnlyActiveRecords = AppSettings.OnlyActiveRecords;
                Unity.RecordPageSize = AppSettings.RecordPageSize;
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// Also relabels btnCancel between Close and Cancel; btnCancel_Click branches on
        /// LoadingTNSData, not on this text.
        /// </summary>
        private void EnableControls(Boolean Enable)
        {
            try
            {
                this.btnStart.Enabled = Enable;
                this.btnCancel.Text = (Enable) ? "Close" : "Cancel";

                foreach (TNSSyncEntityControl c in this.flowTNSEntity.Controls)
                {
                    c.EnableControls(Enable);
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// From a worker thread, Invoke blocks until the UI thread sets the label. On the UI
        /// thread, Refresh repaints at once so the text shows even while that thread stays busy.
        /// </summary>
        internal void SetStatusText(string StatusInfo)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() => this.lblStatusBarInfo.Text = StatusInfo));
                }
                else
                {
                    lblStatusBarInfo.Text = StatusInfo;
                    this.Refresh();
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        internal delegate ListViewItem ShowOutputDelegate(string Action, string Result, string Icon);
        /// <summary>
        /// Returns the row it added so callers can later update or remove it; from another thread
        /// the recursive Invoke call returns that row. If adding fails, the result is a new item
        /// that is not in the list.
        /// </summary>
        internal ListViewItem ShowOutput(string Action, string Result, string Icon)
        {
            ListViewItem lvi = new ListViewItem();

            try
            {
                if (this.InvokeRequired)
                {
                    lvi = (ListViewItem)this.Invoke(new ShowOutputDelegate(ShowOutput), new object[] { Action, Result, Icon });
                }
                else
                {
                    ListViewItem Item = this.lvOutput.Items.Add(Action);
                    Item.SubItems.Add(Result);
                    Item.ImageKey = Icon;
                    // Scrolls so the newest row is visible.
                    this.lvOutput.EnsureVisible(this.lvOutput.Items.Count - 1);
                    this.lvOutput.Refresh();
                    lvi = Item;
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }

            return lvi;
        }

        internal delegate void UpdateOutputDelegate(ListViewItem RowItem, string Action, string Result, string Icon);
        /// <summary>
        /// Result lives in SubItems[1], which exists only for rows made by ShowOutput; any other
        /// row throws, and the error is shown.
        /// </summary>
        internal void UpdateOutput(ListViewItem RowItem, string Action, string Result, string Icon)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateOutputDelegate(UpdateOutput), new object[] { RowItem, Action, Result, Icon });
                }
                else
                {
                    RowItem.Text = Action;
                    RowItem.SubItems[1].Text = Result;
                    RowItem.ImageKey = Icon;
                    this.lvOutput.Refresh();
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        internal delegate void RemoveOutputItemDelegate(ListViewItem Item);

        /// <summary>
        /// Removes the row from lvOutput on the UI thread, using Invoke when called from another
        /// thread.
        /// </summary>
        internal void RemoveOutputItem(ListViewItem Item)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new RemoveOutputItemDelegate(RemoveOutputItem), new object[] { Item });
                }
                else
                {
                    Item.Remove();
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        private delegate void UpdateProgressDelegate(string Message, ProgressState State);

        /// <summary>Clear out output from the lvOutput ListView control</summary>
        internal void ClearOuput()
        {
            // Used at Start so each run's output begins empty.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() => this.lvOutput.Items.Clear()));
                }
                else
                {
                    this.lvOutput.Items.Clear();
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>load entities in nice flow</summary>
        private void LoadFlowEntities()
        {
            // The panel is cleared first, so calling this again does not duplicate controls; only
            // Enabled configurations get a control.
            try
            {
                this.flowTNSEntity.Controls.Clear();

                // Display the active entities
                foreach (EntityConfiguration config in this.ConfigurationList)
                {
                    if (config.State == ConfigState.Enabled)
                    {
                        TNSSyncEntityControl entity = new TNSSyncEntityControl(config);
                        this.flowTNSEntity.Controls.Add(entity);
                    }
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }
        #endregion

        #region 'Private' Background process functions
        /// <summary>
        /// Runs on a thread-pool thread and hands DataLoader.StartLoad the form itself together
        /// with the selected controls. Exceptions are caught and shown here, so RunWorkerCompleted
        /// always sees no error.
        /// </summary>
        private void backgroundProcess_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // get passed config
                Dictionary<Guid, TNSSyncEntityControl> SyncConfigs = (Dictionary<Guid, TNSSyncEntityControl>)e.Argument;

                // start data loading
                DataLoader.StartLoad(this, SyncConfigs);
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        private void backgroundProcess_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // The reported control is matched by ControlID against ControlDictionary; a
                // control not found there is ignored.
                TNSSyncEntityControl passedControl = (TNSSyncEntityControl)e.UserState;
                TNSSyncEntityControl matchingControl;

                // obtain matching control reference on our side
                this.ControlDictionary.TryGetValue(passedControl.ControlID, out matchingControl);

                // draw matching control
                if (matchingControl != null)
                {
                    // 0 marks Ready, 50 Processing and 100 Completed; at 100 the sync date is
                    // copied from the reported control's Config and the control is marked
                    // Processed. Other values draw nothing, but the control is still scrolled into
                    // view.
                    switch (e.ProgressPercentage)
                    {
                        case 0:
                            matchingControl.UpdateProgress("Ready to Sync...", ProgressState.Ready);
                            break;

                        case 50:
                            matchingControl.UpdateProgress("Processing...", ProgressState.Processing);
                            break;

                        case 100:
                            matchingControl.UpdateProgress("Completed", ProgressState.Completed);
                            matchingControl.UpdateLastSyncDate(passedControl.Config.LastSyncDate);
                            matchingControl.Processed = true;
                            break;

                        default:
                            break;
                    }

                    // ensure ctrl is visible
                    this.flowTNSEntity.ScrollControlIntoView(matchingControl);
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// Re-enables Start and the entity controls, then clears LoadingTNSData so tab switching,
        /// Close and FormClosing work again.
        /// </summary>
        private void backgroundProcess_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.EnableControls(true);

                if (this.LoadingTNSData)
                {
                    this.LoadingTNSData = false;
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// Hiding the dialog ends the ShowDialog call in timerPurgeTNS_Tick, which then finishes
        /// the purge.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // close progress popup
                if (progressIndicator != null)
                    progressIndicator.Hide();
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }

        /// <summary>
        /// Saves the configuration of each Processed control; after a purge that is every control.
        /// An exception stops the loop and leaves the remaining configurations unsaved, but
        /// completion still fires and hides the dialog.
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                foreach (TNSSyncEntityControl c in this.flowTNSEntity.Controls)
                {
                    if (c.Processed)
                    {
                        CRMHelper.SaveConfiguration(c.Config);
                    }
                }
            }
            catch (Exception exc)
            {
                TNSExceptionHandlers.DisplayException(exc);
            }
        }
        #endregion
    }
}
