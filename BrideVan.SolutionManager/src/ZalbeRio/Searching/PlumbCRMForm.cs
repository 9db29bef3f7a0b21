using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BrideVan.SolutionManager.Support;
using Microsoft.Xrm.Sdk;
using System.Xml.Linq;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    public partial class PlumbCRMForm : BaseModelessForm
    {
        #region Private Local Variables

        private XDocument entityXML = new XDocument();

        private Entity crmEntity;
        private XDocument originalEntityXML;
        /// <summary>
        /// entityName and formName are set only by the Edit constructor and are otherwise empty.
        /// </summary>
        private readonly string entityName = string.Empty;
        private readonly string formName = string.Empty;

        private SearchProfiles inlineSearchProfiles = new SearchProfiles();
        private CRMFormPlumbingState plumbingState;
        private ActionType type;
        private DownloadProgress formUpdateProgress = new DownloadProgress();

        List<Microsoft.Xrm.Sdk.Entity> unplumbedForms = new System.Collections.Generic.List<Microsoft.Xrm.Sdk.Entity>();

        #endregion

        /// <summary>
        /// The constructor is called when launching the Connect to CRM Forms dialog in Edit mode
        /// </summary>
        /// <param name="parentForm"></param>
        /// <param name="controller"></param>
        /// <param name="inlineSearchProfiles"></param>
        /// <param name="crmForm"></param>
        public PlumbCRMForm(Form parentForm, Controller controller, SearchProfiles inlineSearchProfiles, Entity crmForm)
            : base(parentForm, controller, SolutionManagerHelpers.GetWebResourcesURL(string.Format("{0}/{1}/{2}", "SearchEngine", "ConnectToCRM", "PlumbCRMForm")))
        {
            InitializeComponent();

            //Set form mode to an existing form is to be updated
            this.type = ActionType.Edit;

            //Cache passed in form
            this.entityXML = SolutionManagerHelpers.CRMForms.GetFormXML(crmForm);
            // The XDocument copy constructor makes a separate deep copy, so later changes to
            // entityXML do not alter this snapshot.
            this.originalEntityXML = new XDocument(this.entityXML);
            this.entityName = crmForm.Attributes["objecttypecode"].ToString();
            this.formName = crmForm.Attributes["name"].ToString();

            //Cache form data
            this.inlineSearchProfiles = inlineSearchProfiles.DeepClone();
            // The edited form is kept for PopulateForm and for the save in bw_DoWork. The profiles
            // were deep-cloned above, so nothing done in this dialog changes the caller's copy.
            this.crmEntity = crmForm;
        }

        /// <summary>
        /// The constructor is called when launching the Connect to CRM Forms dialog in Add mode
        /// </summary>
        /// <param name="parentForm"></param>
        /// <param name="controller"></param>
        /// <param name="inlineSearchProfiles"></param>
        /// <param name="unplumbedForms"></param>
        public PlumbCRMForm(Form parentForm, Controller controller, SearchProfiles inlineSearchProfiles, List<Entity> unplumbedForms)
            : base(parentForm, controller, SolutionManagerHelpers.GetWebResourcesURL(string.Format("{0}/{1}/{2}", "SearchEngine", "ConnectToCRM", "PlumbCRMForm")))
        {
            InitializeComponent();

            //Set form mode to add to a new form
            this.type = ActionType.Add;

            //Cache unplumbed forms
            this.unplumbedForms = unplumbedForms;
            // unplumbedForms is the only source for the entity and form lists in Add mode; in Edit
            // mode it stays empty.
            this.inlineSearchProfiles = inlineSearchProfiles.DeepClone();
        }

        private void ConnectToCRMForms_Load(object sender, EventArgs e)
        {
            // The info panel is re-pointed on every activation so it shows this dialog's page
            // again when focus returns from another window.
            Controller.InfoPanelNavigate(URL);
            PopulateForm();
        }

        private void ConnectToCRMForms_Activated(object sender, EventArgs e)
        {
            Controller.InfoPanelNavigate(URL);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The steps run in a fixed order: validate, reload the form XML, check plumbing, confirm,
        /// add the add-in if it is absent, write the rule parameters, then save and publish. The
        /// parameters are written only after AddZalbeRio, because UpdateSearchRuleParameters writes them
        /// only when the reloaded XML reads as fully plumbed.
        /// </summary>
        private void btnUpdateForm_Click(object sender, EventArgs e)
        {
            //1. Validate
            if (cmbFormName.SelectedItem == null)
            {
                MessageBox.Show("You must select a CRM Entity Form to be updated.", "Paribus Interactive™ Solution Manager", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The XML is reloaded from the selected form's stored entity, so any earlier in-memory
            // change to entityXML is dropped before plumbing is checked or changed.
            CRMFormInfo selectedForm = (CRMFormInfo)cmbFormName.SelectedItem;

            //Reset the Entity XML just in case a rule is set to none and we need to ensure that the plumbing will work
            entityXML = SolutionManagerHelpers.CRMForms.GetFormXML(selectedForm.Entity);

            //Prevent editing of the form if no rules are selected
            if ((cmbAddRule.SelectedItem == null || cmbAddRule.SelectedItem is SearchProfile == false) &&
                (cmbEditRule.SelectedItem == null || cmbEditRule.SelectedItem is SearchProfile == false))
            {
                MessageBox.Show("You must select at least one Search Rule when updating the form. If you wish to clear Paribus Interactive™ from this form then you can do so by using the Remove button.", "Paribus Interactive™ Solution Manager", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            //Get this specific CRM Entity Form
            plumbingState = SolutionManagerHelpers.CRMForms.CheckForFormPlumbing(entityXML);

            //A partially plumbed form must be cleared before it can be updated
            if (plumbingState == CRMFormPlumbingState.PartialContent)
            {
                MessageBox.Show("Paribus Interactive™ has been partially added to this form. In order to avoid creating unexpected errors, you must remove Paribus Interactive™ from this form before attempting to update.", "Paribus Interactive™ Solution Manager", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            //2. Ask the user for confirmation
            DialogResult result = MessageBox.Show("This will update the specified form in Dynamics CRM. Are you sure that you wish to continue?", "Paribus Interactive™ Solution Manager", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Only Yes lets the update go on; any other answer returns with nothing changed.
            if ((result == DialogResult.No) || (result == DialogResult.Cancel))
            {
                return;
            }

            //3. Add ZalbeRio to Form (if not already done so)
            if (plumbingState == CRMFormPlumbingState.NoContent)
            {
                //3.1 Show wait cursor
                Cursor.Current = Cursors.WaitCursor;

                //3.2 Update form
                SolutionManagerHelpers.CRMForms.AddZalbeRio(entityXML);

                //3.3 Restore cursor
                Cursor.Current = Cursors.Default;
            }

            //4. Update Rule Selections
            UpdateSearchRuleParameters();

            //5. Update CRM Entity
            UpdateCurrentEntity();
        }

        private void btnClearForm_Click(object sender, EventArgs e)
        {
            //1. Validate
            if (cmbFormName.SelectedItem == null)
            {
                MessageBox.Show("You must select a CRM Entity Form to be removed.", "Paribus Interactive™ Solution Manager", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Removal also starts from the stored XML of the selected form, not from whatever
            // entityXML held before.
            CRMFormInfo selectedForm = (CRMFormInfo)cmbFormName.SelectedItem;

            //2. Reset the Entity XML just in case a rule is set to none and we need to ensure that the plumbing will work
            entityXML = SolutionManagerHelpers.CRMForms.GetFormXML(selectedForm.Entity);

            //3. Get this specific CRM Entity Form
            plumbingState = SolutionManagerHelpers.CRMForms.CheckForFormPlumbing(entityXML);

            //4. No other feedback is required if already removed
            if (plumbingState == CRMFormPlumbingState.NoContent)
            {
                MessageBox.Show("Paribus Interactive™ has already been removed from this form.", "Paribus Interactive™ Solution Manager", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //5. Ask the user for confirmation
            DialogResult result = MessageBox.Show("This will remove Paribus Interactive™ from the specified form in Dynamics CRM. Are you sure that you wish to continue?", "Paribus Interactive™ Solution Manager", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if ((result == DialogResult.No) || (result == DialogResult.Cancel))
            {
                return;
            }

            //6. Remove ZalbeRio from Form
            //6.1 Update form
            SolutionManagerHelpers.CRMForms.RemoveZalbeRio(entityXML);

            //6.2 Update CRM entity
            UpdateCurrentEntity();
        }

        private void cmbEntityName_SelectedIndexChanged(object sender, EventArgs e)
        {
            PopulateAvailableForms();
        }

        /// <summary>
        /// Picking a form before an entity sets the entity from the form. The first call passes
        /// true so the entity picker is updated; the second passes false and only caches the form.
        /// </summary>
        private void cmbFormName_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Select entity type from form instead of the other way around when adding
            if (cmbEntityName.SelectedItem == null)
            {
                SelectEntityRelatedToFormSelection(true);
            }

            if (cmbFormName.SelectedItem != null)
            {
                //Select entity type from form
                SelectEntityRelatedToFormSelection(false);

                //Set the state of the GUI
                if (crmEntity != null)
                {
                    cmbAddRule.Enabled = true;
                    cmbEditRule.Enabled = true;
                    btnUpdateForm.Enabled = true;
                }

            }
        }

        #region Helper Methods

        /// <summary>
        /// Called on load and again after each save. Edit mode shows only the one form, with both
        /// pickers locked. Add mode lists the entities and forms from the unplumbed list. The
        /// plumbing state of entityXML then sets the status label, the rule selections and which
        /// buttons are enabled.
        /// </summary>
        private void PopulateForm()
        {
            if (this.type == ActionType.Edit)
            {
                //Make the forms selection fields readonly i.e. previously clicked form
                cmbEntityName.Enabled = false;
                cmbFormName.Enabled = false;

                cmbEntityName.Items.Clear();
                cmbFormName.Items.Clear();

                if (crmEntity.Attributes["objecttypecode"] != null)
                {
                    cmbEntityName.Items.Add(crmEntity.Attributes["objecttypecode"].ToString());
                }

                if (crmEntity.Attributes["name"] != null)
                {
                    cmbFormName.Items.Add(new CRMFormInfo(crmEntity));
                }

                btnUpdateForm.Enabled = true;
            }
            else if (this.type == ActionType.Add)
            {
                btnUpdateForm.Enabled = false;

                PopulateAvailableEntities();
                PopulateAvailableForms();
            }

            SelectCurrentEntityAndForm();

            //Get this specific CRM Entity Form
            plumbingState = SolutionManagerHelpers.CRMForms.CheckForFormPlumbing(entityXML);

            // The rule lists must be filled before the switch below, because SelectedIndex = 0
            // needs the "None" entry to exist and SelectCurrentSearchRules searches these items.
            PopulateAvailableSearchRules();
            switch (plumbingState)
            {
                case CRMFormPlumbingState.NoContent:

                    //Update status label
                    lblZalbeRioAddedToForm.Text = "Paribus Interactive™ Not Added to Form";

                    //Set the search rules
                    cmbAddRule.SelectedIndex = 0;
                    cmbEditRule.SelectedIndex = 0;

                    btnClearForm.Enabled = false;
                    break;

                case CRMFormPlumbingState.PartialContent:

                    lblZalbeRioAddedToForm.Text = "Warning: Paribus Interactive™ has been partially added to this form. It is possible that this will result in errors within CRM.";

                    //Set the search rules
                    cmbAddRule.SelectedIndex = 0;
                    cmbEditRule.SelectedIndex = 0;

                    btnClearForm.Enabled = true;
                    // Update stays disabled for a partially plumbed form, matching the check in
                    // btnUpdateForm_Click that refuses to update one.
                    btnUpdateForm.Enabled = false;
                    break;

                case CRMFormPlumbingState.UCIContent:
                    lblZalbeRioAddedToForm.Text = "Paribus Interactive™ Added to Form";

                    //Select the search rules
                    SelectCurrentSearchRules();

                    btnClearForm.Enabled = true;
                    btnUpdateForm.Enabled = true;
                    break;
            }



        }

        /// <summary>
        /// Edit mode keeps its single fixed form. In Add mode the form list is rebuilt from the
        /// unplumbed forms of the selected entity, and the previous choice is kept if it is still
        /// listed.
        /// </summary>
        private void PopulateAvailableForms()
        {
            if (this.type == ActionType.Edit)
            {
                return;
            }
            else
            {
                //Enable CRM Entity Form selection if CRM Entity Type has been selected
                if (cmbEntityName.SelectedItem != null)
                {
                    cmbFormName.Enabled = true;
                }
                else
                {
                    cmbFormName.Enabled = false;
                }

                //Retrieve current CRM Entity Form selection
                CRMFormInfo currentFormSelection = null;
                if (cmbFormName.SelectedItem != null)
                {
                    currentFormSelection = (CRMFormInfo)cmbFormName.SelectedItem;
                }

                //Remove all existing options
                cmbFormName.Items.Clear();

                //Ensure that a form type has been selected before retrieving forms
                if (cmbEntityName.SelectedItem != null)
                {

                    //Convert the combo box item into a String object
                    string selectedEntityType = cmbEntityName.SelectedItem.ToString();

                    foreach (Entity crmForm in unplumbedForms)
                    {
                        //Get the name of the form and check that it relates to the selected form type
                        string formEntityType = crmForm.Attributes["objecttypecode"].ToString();
                        // Forms are matched to the chosen entity by objecttypecode, the same text
                        // shown in the entity picker.
                        if (formEntityType == selectedEntityType)
                        {
                            cmbFormName.Items.Add(new CRMFormInfo(crmForm));
                        }
                    }
                }

                //Re-select current entity-form type if possible
                bool reselectedFormType = false;
                foreach (Object crmFormObject in cmbFormName.Items)
                {
                    CRMFormInfo crmForm = (CRMFormInfo)crmFormObject;
                    if (currentFormSelection != null)
                    {
                        // Matching is by Id, not by reference, because each rebuild creates new
                        // CRMFormInfo items.
                        if (currentFormSelection.Id.Equals(crmForm.Id))
                        {
                            //Select
                            cmbFormName.SelectedItem = crmFormObject;
                            reselectedFormType = true;
                            break;
                        }
                    }
                }

                //Disable rule selections if nothing is currently selected
                if (reselectedFormType == false)
                {
                    cmbAddRule.Enabled = false;
                    cmbEditRule.Enabled = false;
                    btnUpdateForm.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Lists each objecttypecode once, in the order it first appears in the unplumbed forms.
        /// </summary>
        private void PopulateAvailableEntities()
        {
            //Intitialise
            cmbEntityName.Items.Clear();

            List<String> entityTypes = new List<string>();
            foreach (Entity form in unplumbedForms)
            {
                string entityType = form.Attributes["objecttypecode"].ToString();

                //Only add a single copy of each entity type to the combo box
                if (!entityTypes.Contains(entityType))
                {
                    entityTypes.Add(entityType);
                }
            }

            foreach (String entityType in entityTypes)
            {
                cmbEntityName.Items.Add(entityType);
            }
        }

        /// <summary>
        /// Besides syncing the entity picker, this makes the chosen form the current crmEntity and
        /// reloads its XML. Later plumbing checks and saves act on that form.
        /// </summary>
        private void SelectEntityRelatedToFormSelection(bool updateEntityNameCombobox)
        {
            if (cmbFormName.SelectedItem != null)
            {
                CRMFormInfo selectedCrmForm = (CRMFormInfo)cmbFormName.SelectedItem;
                if (updateEntityNameCombobox)
                {
                    // Setting the entity picker fires cmbEntityName_SelectedIndexChanged, which
                    // rebuilds the form list and tries to keep this form selected.
                    cmbEntityName.SelectedItem = selectedCrmForm.Entity.Attributes["objecttypecode"].ToString();
                }

                //Update the field for caching the CRM form that has been selected
                crmEntity = selectedCrmForm.Entity;
                entityXML = SolutionManagerHelpers.CRMForms.GetFormXML(crmEntity);
            }
        }

        /// <summary>
        /// The form is matched by Id, because each CRMFormInfo item wraps its own copy of the
        /// entity data. Nothing is selected when crmEntity is still null, as in Add mode before any
        /// choice.
        /// </summary>
        private void SelectCurrentEntityAndForm()
        {
            //Try to set the entity name if given
            if (crmEntity != null)
            {
                cmbEntityName.SelectedItem = crmEntity.Attributes["objecttypecode"].ToString();

                //Try to set the form name, if provided
                foreach (Object form in cmbFormName.Items)
                {
                    CRMFormInfo formInfo = (CRMFormInfo)form;
                    if (formInfo.Id == crmEntity.Id)
                    {
                        cmbFormName.SelectedItem = form;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The worker is started before ShowDialog, so the save runs while the progress dialog
        /// blocks this form modally. ShowDialog returns once bw_RunWorkerCompleted hides that
        /// dialog.
        /// </summary>
        private void UpdateCurrentEntity()
        {
            var bw = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };

            //Set up background worker 
            bw.DoWork += bw_DoWork;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;

            //Launch worker and wait for it to complete
            bw.RunWorkerAsync();

            if (formUpdateProgress == null)
            {
                formUpdateProgress = new DownloadProgress();
            }
            formUpdateProgress.Description = "Updating CRM Entity Form...";
            formUpdateProgress.ShowDialog(this);
        }

        /// <summary>
        /// After any save, success or failure, the dialog switches to Edit mode and repopulates.
        /// The form just saved is then shown on its own, with its new plumbing state and rules.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //Hide progress form
            if (formUpdateProgress != null)
            {
                formUpdateProgress.Hide();
            }

            // Repopulating touches controls, so it must run on the UI thread. Both branches do the
            // same work.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate
                {
                    //Track the state that we are now in 
                    this.type = ActionType.Edit;

                    //Repopulate
                    PopulateForm();
                });
            }
            else
            {
                //Track the state that we are now in 
                this.type = ActionType.Edit;

                //Repopulate
                PopulateForm();
            }
        }

        /// <summary>
        /// Runs on the worker thread. The form is updated before it is published, so the publish
        /// applies the XML just sent. Any exception is caught here, so the completed handler still
        /// runs and the progress dialog is still hidden.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                //Update the form
                crmEntity.Attributes["formxml"] = entityXML.ToString();

                //Update CRM
                SolutionManagerHelpers.CRMForms.UpdateForm(crmEntity);

                //Publish the updated form
                SolutionManagerHelpers.CRMForms.PublishCRMForm(crmEntity);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("A problem was encountered when attempting to update the [{0}] form - [{1}]", crmEntity.Attributes["name"].ToString(), ex.Message), "Error Updating Entity", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void UpdateSearchRuleParameters()
        {
            //Get this specific CRM Entity Form
            this.plumbingState = SolutionManagerHelpers.CRMForms.CheckForFormPlumbing(entityXML);

            if (plumbingState == CRMFormPlumbingState.UCIContent)
            {
                string newValue = GetSearchRulesParameterString();
                SolutionManagerHelpers.CRMForms.ZalbeRioDetail.SetSearchRulesParameters(entityXML, newValue);
                SolutionManagerHelpers.CRMForms.ZalbeRioFormAgent.SetSearchRulesParameters(entityXML, newValue);
            }
        }

        /// <summary>
        /// Builds the parameter value from the two pickers, for example "ADD=abc,EDIT=def", or just
        /// "EDIT=def" when Add is "None". If both are "None", the result is an empty string.
        /// </summary>
        private string GetSearchRulesParameterString()
        {
            //Parameters will accept comma seperated values
            List<string> rules = new List<string>();

            //Get ADD rule
            if (cmbAddRule.SelectedItem != null && cmbAddRule.SelectedItem is SearchProfile)
            {
                SearchProfile selectedRule = (SearchProfile)cmbAddRule.SelectedItem;
                rules.Add(string.Format("ADD={0}", selectedRule.code));
            }

            //Get EDIT rule
            if (cmbEditRule.SelectedItem != null && cmbEditRule.SelectedItem is SearchProfile)
            {
                SearchProfile selectedRule = (SearchProfile)cmbEditRule.SelectedItem;
                rules.Add(string.Format("EDIT={0}", selectedRule.code));
            }

            //Return parameter value pair as comma separated conditions
            return string.Join(",", rules);
        }

        /// <summary>
        /// Reads stored parameters such as "ADD=abc,EDIT=def" back into the rule pickers. A part
        /// with no '=', or with more than one (for example "ADD=a=b" splits into three pieces), is
        /// skipped. If a key appears twice, the later one wins. A key that is missing leaves its
        /// picker on "None".
        /// </summary>
        private void SelectCurrentSearchRules()
        {
            //Check existing rules
            String existingRuleParameters = SolutionManagerHelpers.CRMForms.GetZalbeRioFormParameters(entityXML);

            if (!string.IsNullOrEmpty(existingRuleParameters))
            {
                bool addRuleFound = false;
                bool editRuleFound = false;

                //Split parameters
                List<string> parameters = existingRuleParameters.Split(',').ToList();
                foreach (String parameter in parameters)
                {
                    //Look for all "=" statements
                    if (parameter.Contains("="))
                    {
                        //Check each "=" statment is valid
                        List<string> parameterPair = parameter.Split('=').ToList();
                        if (parameterPair.Count == 2)
                        {
                            switch (parameterPair[0])
                            {
                                case "ADD":
                                    SelectSearchRule(cmbAddRule, parameterPair[1]);
                                    addRuleFound = true;
                                    break;

                                case "EDIT":
                                    SelectSearchRule(cmbEditRule, parameterPair[1]);
                                    editRuleFound = true;
                                    break;
                            }
                        }
                    }
                }

                //Reset rules if required
                if (addRuleFound == false)
                {
                    cmbAddRule.SelectedIndex = 0;
                }

                if (editRuleFound == false)
                {
                    cmbEditRule.SelectedIndex = 0;
                }
            }
            else
            {
                cmbAddRule.SelectedIndex = 0;
                cmbEditRule.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The code must match exactly, using case-sensitive string equality. A null, empty or
        /// unmatched code falls back to "None" at index 0.
        /// </summary>
        private void SelectSearchRule(ComboBox combo, string code)
        {
            if (code != null && code.Length > 0)
            {
                //Go through each item to try to find the correct search rule
                foreach (Object item in combo.Items)
                {
                    if (item != null && item is SearchProfile)
                    {
                        if (((SearchProfile)item).code == code)
                        {
                            combo.SelectedItem = item;
                            return;
                        }
                    }
                }

                //Default to no rules selected
                combo.SelectedIndex = 0;
            }
            else
            {
                combo.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// The "None" string sits at index 0 of both lists, ahead of the profiles. The code treats
        /// any non-SearchProfile item as "no rule selected". Both lists hold the same profile
        /// objects from the cloned profiles.
        /// </summary>
        private void PopulateAvailableSearchRules()
        {
            cmbAddRule.Items.Clear();
            cmbEditRule.Items.Clear();

            //Indicate that no rules are to be set by the default
            cmbAddRule.Items.Add("None");
            cmbEditRule.Items.Add("None");

            foreach (SearchProfile rule in inlineSearchProfiles.searchProfiles)
            {
                cmbAddRule.Items.Add(rule);
                cmbEditRule.Items.Add(rule);
            }
        }

        #endregion
    }
}
