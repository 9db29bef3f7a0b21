/*
 * Lists the Dynamics CRM main forms whose content state is UCI, partial or legacy, and lets the
 * user add, update or remove that content. The forms are fetched into allAvailableForms, and each
 * form's state is checked again at the moment an action is taken. Add and Update open a
 * PlumbCRMForm as a modeless window, and its FormClosed handler refreshes the list. Removals
 * collect the changed forms, save and publish them on a BackgroundWorker while a modal progress
 * dialog blocks, and then rebuild the list. The list items carry their Entity in Tag, and every
 * action reads the form back from there.
 */
using Microsoft.Xrm.Sdk;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
	/// <summary>
	/// Window listing the entity forms that hold content in any state other than NoContent. Adding
	/// goes to forms with NoContent, and every change is written back and published on a background
	/// worker.
	/// </summary>
	public class ConnectToCRMForm : BaseModelessForm
	{
		/// <summary>
		/// Holds the form most recently passed to the update window by UpdateSelectedCRMForm. It is
		/// written only there.
		/// </summary>
		private Entity selectedEntity;
		/// <summary>
		/// Disposed in Dispose when not null.
		/// </summary>
		private IContainer components = null;
		private Panel pnlHeader;
		private Panel pnlHeaderBase;
		private Label lblTitle;
		private PictureBox pictureBoxIcon;
		private Label lblFormDescription;
		private Panel pnlBase;
		private Panel pnlBaseHeader;
		private Button btnClose;
		private Panel pnlMain;
		private Button btnLoadCRMForms;
		private ListView lvEntities;
		private ColumnHeader chObjectTypeCode;
		private ColumnHeader chFormName;
		private Button btnConnectToForm;
		private Button btnDisconnectAll;
		private Label lblConnectedCRMForms;
		private Button btnAddForm;
		private Button btnRemove;
		private ColumnHeader chPlumbingState;
		/// <summary>
		/// The empty instance from the initializer is replaced by the constructor argument. The
		/// same instance is then passed to every PlumbCRMForm opened from here.
		/// </summary>
		private SearchProfiles currentInlineSearchProfiles = new SearchProfiles();
        /// <summary>
        /// Cache of the main forms, with every state included. GetFormsXML replaces it on each
        /// refresh, and AddZalbeRioToUnplumbedForm reads it.
        /// </summary>
        private List<Entity> allAvailableForms = new List<Entity>();
        private Panel panel1;
        private Panel panel2;
        private Label label1;
        /// <summary>
        /// Created at declaration and kept for the life of the window. UpdateEntities shows it
        /// modally, and bw_RunWorkerCompleted hides it.
        /// </summary>
        private DownloadProgress formUpdateProgress = new DownloadProgress();

        /// <summary>
        /// Loads the main forms once so Add has candidates. Shown reloads them again through
        /// PopulateForm.
        /// </summary>
        public ConnectToCRMForm(Form parentForm, Controller controller, SearchProfiles currentInlineSearchProfiles)
		  : base(parentForm, controller, SolutionManagerHelpers.GetWebResourcesURL(string.Format("{0}/{1}", "SearchEngine", "ConnectToCRM")))
		{
			// The controls must exist before any event handler or list code touches them.
			this.InitializeComponent();
			this.currentInlineSearchProfiles = currentInlineSearchProfiles;
            // This query runs before the window appears. With the one in Shown, a newly opened
            // window fetches the main forms twice.
            allAvailableForms = SolutionManagerHelpers.CRMForms.GetAllMainForms();
        }

		/// <summary>
		/// Load and Activated both point the info panel at this window's page, so it follows focus
		/// between windows.
		/// </summary>
		private void ConnectToCRMForms_Load(object sender, EventArgs e)
		{
			this.Controller.InfoPanelNavigate(this.URL);
		}

		private void ConnectToCRMForm_Shown(object sender, EventArgs e)
		{
			// Shown fires once, after the window is first displayed, so the wait cursor and the
			// query happen with the window already on screen.
			this.PopulateForm();
		}

		private void ConnectToCRMForms_Activated(object sender, EventArgs e)
		{
			this.Controller.InfoPanelNavigate(this.URL);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// btnClose is both AcceptButton and CancelButton, so pressing Enter or Escape also
			// reaches this handler.
			this.Close();
		}

		private void btnLoadCRMForms_Click(object sender, EventArgs e)
		{
            // The refresh re-queries CRM and tries to keep the current selection, matching it by
            // Id.
            this.GetFormsXML();
		}

		private void btnConnectToForm_Click(object sender, EventArgs e)
		{
            this.UpdateSelectedCRMForm();
		}

		private void lvEntities_MouseDoubleClick(object sender, MouseEventArgs e)
		{
            // Uses the same path as the Update button. The handler acts only on the selected item,
            // so a double-click with no selection does nothing.
            this.UpdateSelectedCRMForm();
		}

		/// <summary>
		/// UpdateEntities blocks in ShowDialog until the worker finishes, so this refresh runs
		/// after the save. It also covers the case where nothing was removed.
		/// </summary>
		private void btnDisconnectAll_Click(object sender, EventArgs e)
		{
            this.DisconnectZalbeRioFromAllForms();
			this.GetFormsXML();
		}

		private void btnAddForm_Click(object sender, EventArgs e)
		{
            this.AddZalbeRioToUnplumbedForm();
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
            this.DisconnectZalbeRioFromSelectedForm();
		}

        private void PopulateForm()
        {
            // The initial load, the Add window closing, and the Refresh button all end in the same
            // GetFormsXML rebuild.
            this.GetFormsXML();
        }

        /// <summary>
        /// Builds the candidate list from the cached forms, which were last loaded by the
        /// constructor or a refresh. Each form's state is checked again here.
        /// </summary>
        private void AddZalbeRioToUnplumbedForm()
        {
            // Filtered by the live state, not by the list view. Forms listed with content are
            // excluded, and only NoContent forms are offered. If none qualify, the window still
            // opens with an empty list.
            List<Entity> unPlumbedForms = new List<Entity>();
            foreach (Entity form in this.allAvailableForms)
            {
                if (SolutionManagerHelpers.CRMForms.CheckForFormPlumbing(form) == CRMFormPlumbingState.NoContent)
                {
                    unPlumbedForms.Add(form);
                }
            }

            // This overload takes a list of candidates. The Update path passes a single Entity
            // instead.
            PlumbCRMForm plumbFormAdd = new PlumbCRMForm(this, this.Controller, this.currentInlineSearchProfiles, unPlumbedForms);
            plumbFormAdd.FormClosed += plumbFormAdd_FormClosed;
            // Show, not ShowDialog, so this window stays usable and the refresh happens only
            // through the FormClosed handler.
            plumbFormAdd.Show();
        }

        private void plumbFormAdd_FormClosed(object sender, FormClosedEventArgs e)
        {
            PlumbCRMForm form = (PlumbCRMForm)sender;
            // Refresh only when the integration window closed with a real result. Cancel and None
            // mean nothing was saved.
            if (form.DialogResult != DialogResult.Cancel && form.DialogResult != DialogResult.None)
            {
                // Form must have been added successfully - so lets do another lookup
                this.PopulateForm();
            }
        }

        /// <summary>
        /// UCI content goes straight to the integration window. Legacy content needs a Yes first,
        /// because it will be replaced. Partial content is refused, and the user is told to remove
        /// it and add it again.
        /// </summary>
        private void UpdateSelectedCRMForm()
        {
            // With MultiSelect off, the count here is either 0 or 1.
            if (this.lvEntities.SelectedItems.Count == 0)
            {
                return;
            }

            // MultiSelect is off, so the first selected item is the only one.
            if (this.lvEntities.SelectedItems[0].Tag != null && this.lvEntities.SelectedItems[0].Tag is Entity)
            {
                this.selectedEntity = (Entity)this.lvEntities.SelectedItems[0].Tag;
                // The state is read again rather than taken from the list text, so content changed
                // since the last refresh is handled as it is now.
                CRMFormPlumbingState formPlumbingState = SolutionManagerHelpers.CRMForms.CheckForFormPlumbing(this.selectedEntity);
                if (formPlumbingState == CRMFormPlumbingState.LegacyContent)
                {
                    DialogResult dlgResult = MessageBox.Show(string.Format("Upgrade Notice!{0}{0}This form contains legacy Evdenia Interactive content which will be removed and upgraded in the next step.{0}{0}Are you sure you wish to proceed with this action?", Environment.NewLine), "Evdenia Interactive™ Solution Manager", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                    // Only an explicit No stops here. Yes carries on to open the update window.
                    if (dlgResult == DialogResult.No)
                    {
                        return;
                    }
                }
                else if (formPlumbingState == CRMFormPlumbingState.PartialContent)
                {
                    MessageBox.Show(string.Format("Evdenia Interactive content within this Form has not been fully implemented and cannot be safely updated.{0}{0}To prevent any errors from occurring we greatly recommend removing all Evdenia content from this form and re-adding it.", Environment.NewLine), "Evdenia Interactive™ Solution Manager", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Every state except PartialContent, and LegacyContent that was declined, reaches
                // this line. That includes UCIContent without any prompt.
                PlumbCRMForm plumbForm = new PlumbCRMForm(this, this.Controller, this.currentInlineSearchProfiles, this.selectedEntity);
                plumbForm.FormClosed += plumbForm_FormClosed;
                plumbForm.Show();
            }
        }

        private void plumbForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            PlumbCRMForm form = (PlumbCRMForm)sender;
            // The same result test as the Add handler, but it calls GetFormsXML directly rather
            // than going through PopulateForm.
            if (form.DialogResult != DialogResult.Cancel && form.DialogResult != DialogResult.None)
            {
                // Form must have been updated successfully - so lets do another lookup
                this.GetFormsXML();
            }
        }

        /// <summary>
        /// Rebuilds the list from a fresh query. Only forms with UCI, partial or legacy content are
        /// listed. Forms with no content are left out and reached through Add instead.
        /// </summary>
        private void GetFormsXML()
        {
            // The cursor is set back to Default only at the end of this method.
            Cursor.Current = Cursors.WaitCursor;
            
            // Capture the selection before the list is cleared.
            object currentSelectedEntity = SolutionManagerHelpers.GetSelectedItemTagFromListView(this.lvEntities);

            // Replacing the cache here is what keeps the Add candidates current after each
            // refresh.
            this.allAvailableForms = SolutionManagerHelpers.CRMForms.GetAllMainForms();
            this.lvEntities.Items.Clear();
            foreach (Entity form in this.allAvailableForms)
            {
                // One state check per form. The third column shows the state as it was at query
                // time, turned into text by GetFormPlumbingStateStringFromEnum.
                CRMFormPlumbingState formPlumbingState = SolutionManagerHelpers.CRMForms.CheckForFormPlumbing(form);
                if (formPlumbingState == CRMFormPlumbingState.UCIContent || formPlumbingState == CRMFormPlumbingState.PartialContent || formPlumbingState == CRMFormPlumbingState.LegacyContent)
                {
                    // Values are added in the column order objecttypecode, then name, then state
                    // text, matching chObjectTypeCode, chFormName and chPlumbingState.
                    ListViewItem listItem = new ListViewItem(form.Attributes["objecttypecode"].ToString());
                    listItem.SubItems.Add(form.Attributes["name"].ToString());
                    listItem.SubItems.Add(SolutionManagerHelpers.CRMForms.GetFormPlumbingStateStringFromEnum(formPlumbingState));
                    // Every other method gets the form back through this Tag, so an item without
                    // an Entity tag is ignored by the actions.
                    listItem.Tag = form;
                    this.lvEntities.Items.Add(listItem);
                }
            }

            // The reloaded forms are new Entity objects, so the previous selection is matched by
            // Id rather than by reference. If that form is no longer listed, nothing is selected.
            if (currentSelectedEntity != null && currentSelectedEntity is Entity)
            {
                Entity currentlySelectedEntity = (Entity)currentSelectedEntity;
                for (int i = 0; i < this.lvEntities.Items.Count; i++)
                {
                    if (this.lvEntities.Items[i].Tag != null && this.lvEntities.Items[i].Tag is Entity && ((Entity)this.lvEntities.Items[i].Tag).Id == currentlySelectedEntity.Id)
                    {
                        // Selecting and focusing the match restores keyboard position as well. The
                        // loop stops at the first item with a matching Id.
                        this.lvEntities.Items[i].Selected = true;
                        this.lvEntities.Items[i].Focused = true;
                        break;
                    }
                }
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Goes through the listed items only, checks each form's state again, and strips content
        /// from those that still have it. If none qualify, a message is shown and nothing is saved.
        /// </summary>
        private void DisconnectZalbeRioFromAllForms()
		{
            // The prompt speaks of all forms, but the loop below acts only on the forms currently
            // in the list.
            DialogResult dlgResult = MessageBox.Show(string.Format("This will remove Evdenia Interactive content from all forms in Dynamics CRM.{0}{0}Are you sure that you wish to continue?", Environment.NewLine), "Evdenia Interactive™ Solution Manager", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlgResult == DialogResult.No || dlgResult == DialogResult.Cancel)
            {
                return;
            }

            List<Entity> formsToUpdate = new List<Entity>();
			foreach (ListViewItem listItem in this.lvEntities.Items)
            {
				if (listItem.Tag != null && listItem.Tag is Entity)
				{
					Entity entity = (Entity) listItem.Tag;
					// The state is re-checked so a form whose content disappeared since the last
					// refresh is skipped and not saved.
					CRMFormPlumbingState formPlumbingState = SolutionManagerHelpers.CRMForms.CheckForFormPlumbing(entity);
					if (formPlumbingState == CRMFormPlumbingState.UCIContent || formPlumbingState == CRMFormPlumbingState.PartialContent || formPlumbingState == CRMFormPlumbingState.LegacyContent)
					{
						// Content is stripped from each qualifying form first. The changed forms
						// are then saved and published together in one UpdateEntities call.
						SolutionManagerHelpers.CRMForms.RemoveZalbeRio(entity);
						formsToUpdate.Add(entity);
					}
                }
            }

            // For example, if three listed forms still have content, this makes one worker run
            // that updates three forms and publishes them once. If the list is empty or none
            // qualify, the count is 0 and only the message box appears.
            if (formsToUpdate.Count > 0)
            {
                this.UpdateEntities(formsToUpdate);
            }
            else
			{
                MessageBox.Show("Evdenia Interactive content has not been added to any forms.", "Evdenia Interactive™ Solution Manager", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

		/// <summary>
		/// Confirmation is asked before the item is checked. A form that no longer has content is
		/// left untouched.
		/// </summary>
		private void DisconnectZalbeRioFromSelectedForm()
		{
            // Returning before the prompt means the user is never asked to confirm when nothing is
            // selected.
            if (this.lvEntities.SelectedItems.Count == 0)
			{
			    return;
			}
			
			DialogResult dlgResult = MessageBox.Show(string.Format("This will remove all Evdenia Interactive content from the currently selected form.{0}{0}Are you sure that you wish to continue?", Environment.NewLine), "Evdenia Interactive™ Solution Manager", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlgResult == DialogResult.No || dlgResult == DialogResult.Cancel)
            {
                return;
            }

            if (this.lvEntities.SelectedItems[0].Tag != null && this.lvEntities.SelectedItems[0].Tag is Entity)
            {
                Entity entity = (Entity)this.lvEntities.SelectedItems[0].Tag;
                CRMFormPlumbingState formPlumbingState = SolutionManagerHelpers.CRMForms.CheckForFormPlumbing(entity);
                // If the form's content is already gone, no save and no list refresh happen here.
                if (formPlumbingState == CRMFormPlumbingState.UCIContent || formPlumbingState == CRMFormPlumbingState.PartialContent || formPlumbingState == CRMFormPlumbingState.LegacyContent)
                {
                    SolutionManagerHelpers.CRMForms.RemoveZalbeRio(entity);
                    this.UpdateEntity(entity);
                }
            }
        }

        /// <summary>
        /// Wraps a single form so it goes through the same save-and-publish path as a batch.
        /// </summary>
        private void UpdateEntity(Entity updatedForm)
        {
            // A one-item list, so the worker, progress dialog and publish steps match the batch
            // path exactly.
            List<Entity> formsToUpdate = new List<Entity>();
            formsToUpdate.Add(updatedForm);
            this.UpdateEntities(formsToUpdate);
        }

        /// <summary>
        /// Order matters here. RunWorkerCompleted is posted back to the UI thread that called
        /// RunWorkerAsync, so it can only run once ShowDialog is pumping messages. The completed
        /// handler then hides the dialog, which lets ShowDialog return. The progress dialog is kept
        /// in a field and reused across runs.
        /// </summary>
        private void UpdateEntities(List<Entity> updatedForms)
        {
            // Cancellation is off, so once started the run goes through every form and the publish
            // step.
            BackgroundWorker bw = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };
            bw.DoWork += bw_DoWork;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            // The list is handed to the worker as e.Argument. The worker starts before the dialog
            // is shown, and its completion is posted back to this thread.
            bw.RunWorkerAsync(updatedForms);

            // The field is set at declaration, so a new dialog is built here only if the field was
            // cleared.
            if (this.formUpdateProgress == null)
            {
                this.formUpdateProgress = new DownloadProgress();
            }
            this.formUpdateProgress.Description = "Updating CRM Entity Forms...";
            // With this window as owner, it stays disabled until the completed handler hides the
            // dialog.
            this.formUpdateProgress.ShowDialog(this);
        }

        /// <summary>
        /// Hide the progress dialog first so the modal ShowDialog in UpdateEntities returns. Then
        /// reload the list so it shows the saved state.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.formUpdateProgress != null)
            {
                // Hide, not Close, keeps the dialog object so the next UpdateEntities call can
                // show it again.
                this.formUpdateProgress.Hide();
            }

            // Rebuilding the list touches controls, so it must run on the UI thread.
            if (this.InvokeRequired)
            {
                // This branch runs only if the completion arrives off the UI thread. Invoke waits
                // for the rebuild before returning.
                this.Invoke(new MethodInvoker(() => this.GetFormsXML()));
                return;
            }

            this.GetFormsXML();
        }

        /// <summary>
        /// Runs off the UI thread. A failure on one form is reported and the loop moves on to the
        /// next. Publishing is then attempted for the whole list, including forms whose update
        /// failed.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The same list instance that UpdateEntities passed to RunWorkerAsync.
            List<Entity> forms = (List<Entity>)e.Argument;
            foreach (Entity form in forms)
            {
                try
                {
                    // Forms are saved one at a time, in list order.
                    SolutionManagerHelpers.CRMForms.UpdateForm(form);
                }
                catch (Exception ex)
				{
                    if (form.Attributes["name"] != null)
					{
                        MessageBox.Show(string.Format("A problem was encountered when attempting to update the [{0}] form - [{1}]", form.Attributes["name"], ex.Message), "Error Updating Form", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
					else
					{
                        MessageBox.Show(string.Format("A problem was encountered when attempting to update a form - [{0}]", ex.Message), "Error Updating Form", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }

            try
            {
                // One publish call for the whole list, made after every update attempt has
                // finished.
                SolutionManagerHelpers.CRMForms.PublishCRMForms(forms);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("A problem was encountered when attempting to publish the updates to CRM - [{0}]", ex.Message), "Error Publishing Form", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit dispose, not from a finalizer.
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConnectToCRMForm));
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pnlHeaderBase = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.lblFormDescription = new System.Windows.Forms.Label();
            this.pnlBase = new System.Windows.Forms.Panel();
            this.pnlBaseHeader = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblConnectedCRMForms = new System.Windows.Forms.Label();
            this.btnDisconnectAll = new System.Windows.Forms.Button();
            this.btnAddForm = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnConnectToForm = new System.Windows.Forms.Button();
            this.btnLoadCRMForms = new System.Windows.Forms.Button();
            this.lvEntities = new System.Windows.Forms.ListView();
            this.chObjectTypeCode = new System.Windows.Forms.ColumnHeader();
            this.chFormName = new System.Windows.Forms.ColumnHeader();
            this.chPlumbingState = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.pnlBase.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.panel2.SuspendLayout();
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
            this.pnlHeader.Size = new System.Drawing.Size(775, 67);
            this.pnlHeader.TabIndex = 0;
            // 
            // pnlHeaderBase
            // 
            this.pnlHeaderBase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlHeaderBase.BackgroundImage")));
            this.pnlHeaderBase.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlHeaderBase.Location = new System.Drawing.Point(0, 61);
            this.pnlHeaderBase.Name = "pnlHeaderBase";
            this.pnlHeaderBase.Size = new System.Drawing.Size(775, 6);
            this.pnlHeaderBase.TabIndex = 22;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Verdana", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(184)))));
            this.lblTitle.Location = new System.Drawing.Point(60, 5);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(466, 32);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Evdenia Interactive Form Content";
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
            this.lblFormDescription.Location = new System.Drawing.Point(63, 40);
            this.lblFormDescription.Name = "lblFormDescription";
            this.lblFormDescription.Size = new System.Drawing.Size(349, 13);
            this.lblFormDescription.TabIndex = 1;
            this.lblFormDescription.Text = "Manage Evdenia Interactive content within CRM Entity forms";
            // 
            // pnlBase
            // 
            this.pnlBase.BackColor = System.Drawing.Color.AliceBlue;
            this.pnlBase.Controls.Add(this.pnlBaseHeader);
            this.pnlBase.Controls.Add(this.btnClose);
            this.pnlBase.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBase.Location = new System.Drawing.Point(0, 468);
            this.pnlBase.Name = "pnlBase";
            this.pnlBase.Size = new System.Drawing.Size(775, 38);
            this.pnlBase.TabIndex = 2;
            // 
            // pnlBaseHeader
            // 
            this.pnlBaseHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlBaseHeader.BackgroundImage")));
            this.pnlBaseHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBaseHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlBaseHeader.Name = "pnlBaseHeader";
            this.pnlBaseHeader.Size = new System.Drawing.Size(775, 5);
            this.pnlBaseHeader.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(667, 9);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 24);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.panel2);
            this.pnlMain.Controls.Add(this.panel1);
            this.pnlMain.Controls.Add(this.lblConnectedCRMForms);
            this.pnlMain.Controls.Add(this.btnDisconnectAll);
            this.pnlMain.Controls.Add(this.btnAddForm);
            this.pnlMain.Controls.Add(this.btnRemove);
            this.pnlMain.Controls.Add(this.btnConnectToForm);
            this.pnlMain.Controls.Add(this.btnLoadCRMForms);
            this.pnlMain.Controls.Add(this.lvEntities);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 67);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(775, 401);
            this.pnlMain.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(670, 234);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(46, 35);
            this.panel1.TabIndex = 7;
            // 
            // lblConnectedCRMForms
            // 
            this.lblConnectedCRMForms.AutoSize = true;
            this.lblConnectedCRMForms.Location = new System.Drawing.Point(13, 15);
            this.lblConnectedCRMForms.Name = "lblConnectedCRMForms";
            this.lblConnectedCRMForms.Size = new System.Drawing.Size(298, 13);
            this.lblConnectedCRMForms.TabIndex = 0;
            this.lblConnectedCRMForms.Text = "CRM Entity Forms with Evdenia Interactive content:";
            // 
            // btnDisconnectAll
            // 
            this.btnDisconnectAll.Location = new System.Drawing.Point(637, 159);
            this.btnDisconnectAll.Name = "btnDisconnectAll";
            this.btnDisconnectAll.Size = new System.Drawing.Size(123, 45);
            this.btnDisconnectAll.TabIndex = 6;
            this.btnDisconnectAll.Text = "Disconnect All Forms";
            this.btnDisconnectAll.UseVisualStyleBackColor = false;
            this.btnDisconnectAll.Click += new System.EventHandler(this.btnDisconnectAll_Click);
            // 
            // btnAddForm
            // 
            this.btnAddForm.Location = new System.Drawing.Point(637, 38);
            this.btnAddForm.Name = "btnAddForm";
            this.btnAddForm.Size = new System.Drawing.Size(123, 27);
            this.btnAddForm.TabIndex = 2;
            this.btnAddForm.Text = "Add...";
            this.btnAddForm.UseVisualStyleBackColor = false;
            this.btnAddForm.Click += new System.EventHandler(this.btnAddForm_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(637, 98);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(123, 27);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = false;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnConnectToForm
            // 
            this.btnConnectToForm.Location = new System.Drawing.Point(637, 68);
            this.btnConnectToForm.Name = "btnConnectToForm";
            this.btnConnectToForm.Size = new System.Drawing.Size(123, 27);
            this.btnConnectToForm.TabIndex = 3;
            this.btnConnectToForm.Text = "Update...";
            this.btnConnectToForm.UseVisualStyleBackColor = false;
            this.btnConnectToForm.Click += new System.EventHandler(this.btnConnectToForm_Click);
            // 
            // btnLoadCRMForms
            // 
            this.btnLoadCRMForms.Location = new System.Drawing.Point(637, 128);
            this.btnLoadCRMForms.Name = "btnLoadCRMForms";
            this.btnLoadCRMForms.Size = new System.Drawing.Size(123, 27);
            this.btnLoadCRMForms.TabIndex = 5;
            this.btnLoadCRMForms.Text = "Refresh List";
            this.btnLoadCRMForms.UseVisualStyleBackColor = false;
            this.btnLoadCRMForms.Click += new System.EventHandler(this.btnLoadCRMForms_Click);
            // 
            // lvEntities
            // 
            this.lvEntities.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvEntities.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chObjectTypeCode,
            this.chFormName,
            this.chPlumbingState});
            this.lvEntities.FullRowSelect = true;
            this.lvEntities.HideSelection = false;
            this.lvEntities.Location = new System.Drawing.Point(12, 38);
            this.lvEntities.MultiSelect = false;
            this.lvEntities.Name = "lvEntities";
            this.lvEntities.Size = new System.Drawing.Size(619, 350);
            this.lvEntities.TabIndex = 1;
            this.lvEntities.UseCompatibleStateImageBehavior = false;
            this.lvEntities.View = System.Windows.Forms.View.Details;
            this.lvEntities.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvEntities_MouseDoubleClick);
            // 
            // chObjectTypeCode
            // 
            this.chObjectTypeCode.Text = "CRM Object Type";
            this.chObjectTypeCode.Width = 200;
            // 
            // chFormName
            // 
            this.chFormName.Text = "CRM Form Name";
            this.chFormName.Width = 280;
            // 
            // chPlumbingState
            // 
            this.chPlumbingState.Text = "Content Status";
            this.chPlumbingState.Width = 110;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightCoral;
            this.panel2.Controls.Add(this.label1);
            this.panel2.Location = new System.Drawing.Point(221, 177);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(357, 91);
            this.panel2.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(279, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "THIS IS A LEGACY FORM - NO LONGER IN USE!";
            // 
            // ConnectToCRMForm
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(775, 506);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.pnlBase);
            this.Controls.Add(this.pnlHeader);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectToCRMForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Evdenia Interactive™ - Manage CRM Form Content";
            this.Activated += new System.EventHandler(this.ConnectToCRMForms_Activated);
            this.Load += new System.EventHandler(this.ConnectToCRMForms_Load);
            this.Shown += new System.EventHandler(this.ConnectToCRMForm_Shown);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.pnlBase.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

		}
	}
}
