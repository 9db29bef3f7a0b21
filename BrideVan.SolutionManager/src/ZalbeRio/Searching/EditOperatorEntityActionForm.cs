/*
 * Edits one search entity action through a form, working on a deep-cloned copy of the action while
 * a second clone serves as the unchanged baseline. The two constructors choose Entity mode (a bare
 * action) or EntityLink mode (an action plus its link, with layout controls shown). On Load,
 * PopulateForm fills the combos and the version list from the working copy, and
 * DisplayRelevantFormParts enables fields and swaps default texts to suit the chosen type. OK
 * validates the inputs, captures them into the working copy and closes with DialogResult.OK, after
 * which the closing handler raises OperatorEntityActionUpdated. A cancel instead captures the
 * values, compares them with the baseline and asks before discarding changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BrideVan.SolutionManager.ZalbeRio.Searching
{
    internal partial class EditOperatorEntityActionForm : BaseModelessForm
    {
        /// <summary>
        /// Baseline copy of the action. HandleFormClosing compares the working copy against it to
        /// detect unsaved changes, and it is passed as the "before" value in the update event. In
        /// EntityLink Add mode it keeps the instance created by this initializer.
        /// </summary>
        OperatorEntityAction originalEntityAction = new OperatorEntityAction();
        /// <summary>
        /// Working copy that CaptureValuesOnForm writes control values into. It is a separate clone
        /// from the baseline, so edits never reach the caller's object until the update event hands
        /// it over.
        /// </summary>
        OperatorEntityAction operatorEntityAction = new OperatorEntityAction();

        /// <summary>
        /// Parent entity. In EntityLink Edit mode the action being edited is looked up on it by the
        /// link's id.
        /// </summary>
        private OperatorEntity entity = new OperatorEntity();
        /// <summary>
        /// Selects which event-args overload is raised, whether the action id is copied from the
        /// link, and whether the layout controls and Base-group locking apply.
        /// </summary>
        private EntityEditType editType = EntityEditType.Entity;
        /// <summary>
        /// Add or Edit. In Edit mode PopulateForm writes the stored label and tooltip into the
        /// controls. In Add mode it copies the type defaults into both action copies. Only
        /// Entity-mode Add shows the include-against-all-instances prompt.
        /// </summary>
        private ActionType actionType;
        private SearchProfileType profileType = SearchProfileType.Unknown;
        /// <summary>
        /// The versions offered in the checked list. The objects themselves are added as items, so
        /// CaptureValuesOnForm can cast checked items back to CompatibilityVersion.
        /// </summary>
        List<CompatibilityVersion> availableVersions = new List<CompatibilityVersion>();

        /// <summary>
        /// Link pair used only in EntityLink mode. The Entity constructor never sets them, and
        /// every use is guarded by an editType check.
        /// </summary>
        OperatorEntityActionLink originalEntityActionLink;
        OperatorEntityActionLink operatorEntityActionLink;

        /// <summary>
        /// Raised only from HandleFormClosing, and only when the form closes with DialogResult.OK.
        /// </summary>
        internal event EventHandler<OperatorEntityActionUpdatedEventArgs> OperatorEntityActionUpdated;

        /// <summary>Constructor used for Entities</summary>
        /// <param name="parentForm">The Parent Form</param>
        /// <param name="controller">The ControllerClass</param>
        public EditOperatorEntityActionForm(Form parentForm, Controller controller, OperatorEntity parentEntity, ActionType actionType, List<CompatibilityVersion> availableVersions, OperatorEntityAction action) : base( parentForm, controller, SolutionManagerHelpers.GetWebResourcesURL("SearchEngine/EntityManagement/EditEntityAction"))
        {
            // Must run before anything else so the controls exist before PopulateForm and the
            // handlers touch them.
            this.InitializeComponent();

            //Add the event listeners
            this.Controller.ConnectivityUpdate += new EventHandler<ConnectivityUpdateEventArgs>(this.Controller_ConnectivityUpdate);
            this.Controller.ModalModeChanged += new EventHandler<ModalModeChangedEventArgs>(this.Controller_ModalModeChanged);
            this.Controller.VerbPublished += new EventHandler<VerbPublishedEventArgs>(this.Controller_VerbPublished);

            // The caller's list is stored by reference and read each time
            // PopulateCRMVersionOptions runs.
            this.availableVersions = availableVersions;

            // Two independent clones: the first stays as the baseline, and the second receives
            // edits. In this mode the link fields stay null.
            this.originalEntityAction = action.DeepClone(true);
            this.operatorEntityAction = action.DeepClone(true);
            this.entity = parentEntity;
            this.actionType = actionType;
            // Entity mode leaves the layout label, combo and tooltip icon hidden, because only
            // SetFormControlsEnabledState in EntityLink mode makes them visible.
            this.editType = EntityEditType.Entity;

        }

        /// <summary>Constructor used for EntityLink Entities</summary>
        public EditOperatorEntityActionForm(Form parentForm, Controller controller, OperatorEntity parentEntity, ActionType actionType, List<CompatibilityVersion> availableVersions, OperatorEntityActionLink actionLink, SearchProfileType profileType) : base(parentForm, controller, SolutionManagerHelpers.GetWebResourcesURL("SearchEngine/SearchRuleEditor/SearchOperator/EntityManagement/EditEntityAction"))
        {
            // Must run first so that the early-exit paths below can still set DialogResult and
            // close a fully built form.
            this.InitializeComponent();

            //Add the event listeners
            this.Controller.ConnectivityUpdate += new EventHandler<ConnectivityUpdateEventArgs>(this.Controller_ConnectivityUpdate);
            this.Controller.ModalModeChanged += new EventHandler<ModalModeChangedEventArgs>(this.Controller_ModalModeChanged);
            this.Controller.VerbPublished += new EventHandler<VerbPublishedEventArgs>(this.Controller_VerbPublished);

            this.availableVersions = availableVersions;

            //If we cannot find the action link, exit.
            if (actionLink == null || parentEntity == null)
            {
                // Shows the error, marks the result as Cancel and returns before editType is
                // assigned, so editType keeps its Entity default.
                MessageBox.Show("Error: Unable to find the Action - exiting form.", "Paribus Interactive™ Solution Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }

            if (actionLink != null)
            {
                // One clone is edited and the other is kept as the baseline; both go into the
                // update event.
                this.operatorEntityActionLink = actionLink.DeepClone();
                this.originalEntityActionLink = actionLink.DeepClone();
            }

            if (actionType == ActionType.Edit)
            {
                // In Edit mode the action data comes from the parent entity, matched by the link's
                // id. A missing action exits the same way as a missing link.
                OperatorEntityAction entityAction = parentEntity.GetAction(actionLink.id);
                if (entityAction == null)
                {
                    MessageBox.Show("Error: Unable to find the Action - exiting form.", "Paribus Interactive™ Solution Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    return;
                }

                // The action is cloned twice, as in the Entity constructor, so the baseline and
                // the working copy are independent.
                this.originalEntityAction = entityAction.DeepClone(true);
                this.operatorEntityAction = entityAction.DeepClone(true);
            }
            else if (actionType == ActionType.Add)
            {
                // In Add mode the working action is the new instance from the field initializer.
                // Its id is copied onto the link so that both refer to the same action.
                this.operatorEntityActionLink.id = this.operatorEntityAction.id;
                // Both copies are marked Custom. SetFormControlsEnabledState only locks fields for
                // Base-group actions, so a new action stays fully editable.
                this.operatorEntityAction.groupType = ActionGroupType.Custom;
                this.originalEntityAction.groupType = ActionGroupType.Custom;

                // A link created here starts out included.
                this.operatorEntityActionLink.include = true;
            }

            this.entity = parentEntity;
            this.actionType = actionType;
            this.profileType = profileType;
            this.editType = EntityEditType.EntityLink;
        }

        #region Event Listeners

        private void Controller_VerbPublished(object sender, VerbPublishedEventArgs e)
        {

        }

        private void Controller_ModalModeChanged(object sender, ModalModeChangedEventArgs e)
        {

        }

        private void Controller_ConnectivityUpdate(object sender, ConnectivityUpdateEventArgs e)
        {

        }

        #endregion

        #region Form Control Event Listeners

        /// <summary>
        /// Points the info panel at the URL passed to the base constructor, then fills the
        /// controls. PopulateForm needs the controls from InitializeComponent and the fields set by
        /// the constructor.
        /// </summary>
        private void EditOperatorEntityActionForm_Load(object sender, EventArgs e)
        {
            this.Controller.InfoPanelNavigate(this.URL);

            this.PopulateForm();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // All validation and closing are done in OKTheForm. The OK button has no DialogResult
            // of its own, so the form closes only when OKTheForm calls Close.
            this.OKTheForm();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting Cancel routes HandleFormClosing into its unsaved-changes check.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The designer also wires cmbActionLayout's SelectedValueChanged to this handler, so
        /// changing either combo reruns DisplayRelevantFormParts.
        /// </summary>
        private void cmbType_SelectedValueChanged(object sender, EventArgs e)
        {
            this.DisplayRelevantFormParts();
        }

        private void EditOperatorEntityActionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.HandleFormClosing(e);
        }

        /// <summary>
        /// Renavigates on every activation, so the info panel follows whichever form currently has
        /// focus.
        /// </summary>
        private void EditOperatorEntityActionForm_Activated(object sender, EventArgs e)
        {
            this.Controller.InfoPanelNavigate(this.URL);
        }

        private void clbCompatibleCRMVersions_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the item's state changes, so this count still holds the old
            // states and is adjusted by e.NewValue below. For example, with one version checked,
            // ticking a second gives 1 + 1 = 2.
            int numberOfCRMVersionsChecked = GetCountOfCRMVersionsChecked();

            if (e.NewValue == CheckState.Checked)
            {
                numberOfCRMVersionsChecked++;
            }
            else if (e.NewValue == CheckState.Unchecked)
            {
                numberOfCRMVersionsChecked--;
            }

            //If we are now multi-select, uncheck the 'And Above' checkbox.
            if (numberOfCRMVersionsChecked > 1)
            {
                // Any count above one clears And Above. For example, ticking a second version
                // while And Above is set turns it off.
                UncheckTheAndAboveCheckbox();
            }

            if (numberOfCRMVersionsChecked == 0)
            {
                // Unchecking the only checked version gives 1 - 1 = 0, which also clears And
                // Above. A count of exactly one leaves it unchanged.
                UncheckTheAndAboveCheckbox();
            }
        }

        private void clbCompatibleCRMVersions_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Lets the keyboard toggle the highlighted item; mouse clicks toggle through
                // CheckOnClick.
                CheckOrUncheckSelectedActionItem();
            }
        }

        private void chkAllCRMVersions_CheckedChanged(object sender, EventArgs e)
        {
            //When we check the All CRM Versions checkbox, uncheck all the CRM versions + the 'And Above' checkbox and disable them.
            if (chkAllCRMVersions.Checked)
            {
                // And Above is cleared before the list is emptied. Each item unchecked in the next
                // call raises ItemCheck, which can only clear And Above again.
                chkAndAbove.Checked = false;
                UncheckAllItemsInList();
                chkAndAbove.Enabled = false;
                // Both controls are disabled while All CRM Versions is checked. Unchecking it
                // re-enables them, but earlier version ticks are not restored.
                clbCompatibleCRMVersions.Enabled = false;
            }
            else //When we uncheck it, re-enable those values.
            {
                chkAndAbove.Enabled = true;
                clbCompatibleCRMVersions.Enabled = true;
            }
        }

        private void chkAndAbove_CheckedChanged(object sender, EventArgs e)
        {
            //Check for a single selection - in either the Enabled state, or the Disabled state where the single selection is the All CRM Versions chkbox.
            if (chkAndAbove.Checked == true)
            {
                if (chkAllCRMVersions.Checked == true)
                {
                    // Clearing Checked re-raises this handler, but the outer Checked test stops
                    // the second pass. All CRM Versions and And Above are therefore never both
                    // set.
                    chkAndAbove.Checked = false;
                    return;
                }

                int numOfCRMVersionsChecked = GetCountOfCRMVersionsChecked();

                // And Above stays only with exactly one version ticked. For example, with two
                // versions checked the count is 2, so the tick is undone at once.
                if (numOfCRMVersionsChecked != 1)
                {
                    chkAndAbove.Checked = false;
                    return;
                }
            }
        }

        #endregion

        /// <summary>Uncheck all CRM versions in the checked list</summary>
        private void UncheckAllItemsInList()
        {
            for (int itemIndex = 0; itemIndex < this.clbCompatibleCRMVersions.Items.Count; itemIndex++)
            {
                // SetItemCheckState raises ItemCheck for each item whose state changes.
                this.clbCompatibleCRMVersions.SetItemCheckState(itemIndex, CheckState.Unchecked);
            }
        }

        private void CheckOrUncheckSelectedActionItem()
        {
            // Does nothing when no item is highlighted. An Indeterminate item is left as it is.
            if (this.clbCompatibleCRMVersions.SelectedItems.Count > 0)
            {
                int itemIndex = this.clbCompatibleCRMVersions.SelectedIndex;
                CheckState checkedState = this.clbCompatibleCRMVersions.GetItemCheckState(itemIndex);

                if (checkedState == CheckState.Checked)
                {
                    this.clbCompatibleCRMVersions.SetItemCheckState(itemIndex, CheckState.Unchecked);
                    return;
                }
                else if (checkedState == CheckState.Unchecked)
                {
                    this.clbCompatibleCRMVersions.SetItemCheckState(itemIndex, CheckState.Checked);
                }
            }
        }

        /// <summary>Get the number of CRM versions that are checked in the checked list - we need to know if a user has checked any or multiple.</summary>
        private int GetCountOfCRMVersionsChecked()
        {
            // Counts committed states only. When called from the ItemCheck handler, the change
            // being made is not yet included.
            int numberChecked = 0;

            for (int itemIndex = 0; itemIndex < this.clbCompatibleCRMVersions.Items.Count; itemIndex++)
            {
                bool isChecked = this.clbCompatibleCRMVersions.GetItemChecked(itemIndex);

                if (isChecked == true)
                {
                    numberChecked++;
                }
            }

            return numberChecked;
        }

        /// <summary>If we are multi-select, we need to uncheck the ' And Above' checkbox - this simplifies this check.</summary>
        private void UncheckTheAndAboveCheckbox()
        {
            // Raises CheckedChanged only if the box was checked, and that handler takes no action
            // for an unchecked box.
            this.chkAndAbove.Checked = false;
            return;
        }

        /// <summary>Raise an update event to tell the parent form to update the base operator entity.</summary>
        /// <param name="includeNewAction"></param>
        private void RaiseOperatorEntityActionUpdated(bool includeNewAction)
        {
            if (this.editType == EntityEditType.Entity)
            {
                // Entity mode sends the action pair plus the include flag from the Add prompt.
                OperatorEntityActionUpdatedEventArgs args = new OperatorEntityActionUpdatedEventArgs(
                        this.originalEntityAction,
                        this.operatorEntityAction,
                        actionType,
                        includeNewAction);
                this.OnOperatorEntityActionUpdated(args);
            }
            //If this is an EntityLink we need to include both items
            else if (this.editType == EntityEditType.EntityLink)
            {
                // EntityLink mode sends both the action pair and the link pair. This overload
                // takes no include flag.
                OperatorEntityActionUpdatedEventArgs args = new OperatorEntityActionUpdatedEventArgs(
                        this.originalEntityAction,
                        this.operatorEntityAction,
                        actionType,
                        originalEntityActionLink,
                        operatorEntityActionLink);
                this.OnOperatorEntityActionUpdated(args);
            }
        }

        /// <summary>Fire the Event that the user has made changes to the operator entity</summary>
        /// <param name="args">The args (operator entity)</param>
        private void OnOperatorEntityActionUpdated(OperatorEntityActionUpdatedEventArgs args)
        {
            // Reading the delegate once into a local means a handler that unsubscribes between the
            // null test and the call cannot leave a null to invoke.
            EventHandler<OperatorEntityActionUpdatedEventArgs> handler = this.OperatorEntityActionUpdated;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private void HandleFormClosing(FormClosingEventArgs e)
        {
            // Close() called from code also reports UserClosing. The DialogResult test keeps the
            // OK set by OKTheForm, while a close from the title bar becomes a Cancel and gets the
            // unsaved-changes check.
            if (e.CloseReason == CloseReason.UserClosing && this.DialogResult != DialogResult.OK)
            {
                this.DialogResult = DialogResult.Cancel;
            }

            if (this.DialogResult == DialogResult.OK)
            {
                bool includeNewAction = false;

                // The prompt appears only when adding in Entity mode. EntityLink adds and all
                // edits raise the event without asking.
                if (this.editType == EntityEditType.Entity && this.actionType == ActionType.Add)
                {
                    DialogResult result = MessageBox.Show("Do you wish to include the new action against all instances of this entity?", "Paribus Interactive™ Solution Manager",
                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == DialogResult.Yes)
                    {
                        includeNewAction = true;
                    }
                    else
                    {
                        includeNewAction = false;
                    }
                }

                this.RaiseOperatorEntityActionUpdated(includeNewAction);
            }
            else if (this.DialogResult == DialogResult.Cancel)
            {
                // Values are captured first so that the comparison sees what is on screen,
                // including edits never confirmed with OK.
                this.CaptureValuesOnForm();

                // Uses OperatorEntityAction.Equals against the baseline. In Add mode the baseline
                // already holds the default label and tooltip that PopulateForm wrote, so an
                // untouched new action is not reported as changed.
                if (!this.operatorEntityAction.Equals(this.originalEntityAction))
                {
                    DialogResult result = MessageBox.Show("There are unsaved changes on this form. Do you wish to continue?", "Paribus Interactive™ Solution Manager",
                                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.No)
                    {
                        // Cancelling the close keeps the form open with its edits; DialogResult
                        // stays Cancel.
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        private void OKTheForm()
        {
            // A label of spaces passes this test, since it is not empty; CaptureValuesOnForm later
            // trims it.
            if (string.IsNullOrEmpty(this.txtLabel.Text))
            {
                DialogResult result = MessageBox.Show("No label has been specified. Do you wish to continue without a label for this action?", "Paribus Interactive™ Solution Manager",
                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    // None keeps the form open and focus moves to the label box so it can be
                    // filled in.
                    this.DialogResult = DialogResult.None;
                    this.txtLabel.Focus();
                    return;
                }
            }

            // The checks run in order: label, version, custom verb, lookup field. Each failing
            // check returns without closing, so at most one warning shows per click.
            bool crmVersionSpecified = CheckWhetherCRMVersionSpecified();

            if (!crmVersionSpecified)
            {
                MessageBox.Show("No compatible CRM version has been specified on this form. Please indicate which version(s) of CRM this action is compatible with by putting a check in the relevant box.", "Paribus Interactive™ Solution Manager",
                                                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                clbCompatibleCRMVersions.Focus();
                return;
            }

            // These type checks compare the combo's display text, so they depend on the strings
            // produced by GetActionTypeFriendlyName.
            if (this.cmbType.Text == "Custom" && string.IsNullOrEmpty(this.txtCustomActionVerb.Text))
            {
                MessageBox.Show("No custom action verb has been specified for this custom Paribus Entity Action. Please specify a verb in the relevant field before okaying the form.", "Paribus Interactive™ Solution Manager",
                                                                         MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.txtCustomActionVerb.Focus();
                return;
            }

            if (this.cmbType.Text == "Select Entity" && string.IsNullOrEmpty(this.txtRelatedLookupFieldID.Text))
            {
                MessageBox.Show("No related lookup field ID has been specified for this Paribus Entity Action. Please enter the ID of the lookup field that relates to the Entity Action into the relevant field before okaying the form.", "Paribus Interactive™ Solution Manager",
                                                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.txtRelatedLookupFieldID.Focus();
                return;
            }

            // Values must be captured before closing, because HandleFormClosing sends the working
            // copy in the update event.
            this.CaptureValuesOnForm();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>Check whether the user has specified which CRM version this action is compatible with.</summary>
        /// <returns>True if they have chosen at least one option.</returns>
        private bool CheckWhetherCRMVersionSpecified()
        {
            if (this.chkAllCRMVersions.Checked)
            {
                // All CRM Versions alone is enough; the list is empty whenever it is set.
                return true;
            }

            for (int itemIndex = 0; itemIndex < this.clbCompatibleCRMVersions.Items.Count; itemIndex++)
            {
                // Returns true at the first checked item. An empty or all-unchecked list gives
                // false.
                CheckState crmVersionState = this.clbCompatibleCRMVersions.GetItemCheckState(itemIndex);
                if (crmVersionState == CheckState.Checked)
                {
                    return true;
                }
            }

            return false;
        }

        private void DisplayRelevantFormParts()
        {
            // The response controls are disabled first and turned back on only in the Select
            // Entity branch, so any other type leaves them disabled.
            this.rbSelectActionResponseFocus.Enabled = false;
            this.rbSelectActionResponseAlert.Enabled = false;
            this.txtAlertMessage.Enabled = false;

            // Each branch replaces the label and tooltip only when they are empty or hold another
            // type's default, so text the user typed survives a type change. For example, label
            // "Go To" becomes "Select" on switching to Select Entity, but "Open record" stays.
            if (this.cmbType.Text == "Custom")
            {
                this.txtCustomActionVerb.Enabled = true;
                this.txtRelatedLookupFieldID.Enabled = false;

                // Custom has no default texts, so another type's defaults are cleared rather than
                // replaced.
                if (this.txtLabel.Text == "Go To" || this.txtLabel.Text == "Review" ||
                    this.txtLabel.Text == "Select")
                {
                    this.txtLabel.Text = string.Empty;
                }

                if (this.txtToolTip.Text == "Navigate to this entity" ||
                    this.txtToolTip.Text == "Open this entity in a new window" ||
                    this.txtToolTip.Text == "Select this entity for lookup")
                {
                    this.txtToolTip.Text = string.Empty;
                }
            }
            else if (this.cmbType.Text == "Review Entity")
            {
                this.txtRelatedLookupFieldID.Enabled = false;
                this.txtCustomActionVerb.Enabled = false;

                if (this.txtLabel.Text == "Go To" || this.txtLabel.Text == string.Empty ||
                    this.txtLabel.Text == "Select")
                {
                    this.txtLabel.Text = "Review";
                }

                if (this.txtToolTip.Text == "Navigate to this entity" ||
                    this.txtToolTip.Text == string.Empty ||
                    this.txtToolTip.Text == "Select this entity for lookup")
                {
                    this.txtToolTip.Text = "Open this entity in a new window";
                }
            }
            else if (this.cmbType.Text == "Go To Entity")
            {
                this.txtCustomActionVerb.Enabled = false;
                this.txtRelatedLookupFieldID.Enabled = false;

                if (this.txtLabel.Text == "Review" || this.txtLabel.Text == string.Empty ||
                    this.txtLabel.Text == "Select")
                {
                    this.txtLabel.Text = "Go To";
                }

                if (this.txtToolTip.Text == "Open this entity in a new window" ||
                    this.txtToolTip.Text == string.Empty ||
                    this.txtToolTip.Text == "Select this entity for lookup")
                {
                    this.txtToolTip.Text = "Navigate to this entity";
                }
            }
            else if (this.cmbType.Text == "Select Entity")
            {
                this.txtCustomActionVerb.Enabled = false;
                this.txtRelatedLookupFieldID.Enabled = true;

                if (this.txtLabel.Text == "Review" || this.txtLabel.Text == string.Empty ||
                    this.txtLabel.Text == "Go To")
                {
                    this.txtLabel.Text = "Select";
                }

                if (this.txtToolTip.Text == "Open this entity in a new window" ||
                    this.txtToolTip.Text == string.Empty ||
                    this.txtToolTip.Text == "Navigate to this entity")
                {
                    this.txtToolTip.Text = "Select this entity for lookup";
                }

                this.rbSelectActionResponseFocus.Enabled = true;
                this.rbSelectActionResponseAlert.Enabled = true;
                this.txtAlertMessage.Enabled = true;
            }
            else
            {
                // Any other type text disables both type-specific text boxes.
                this.txtCustomActionVerb.Enabled = false;
                this.txtRelatedLookupFieldID.Enabled = false;
            }
        }

        private void CaptureValuesOnForm()
        {
            // Text fields are trimmed before being stored.
            this.operatorEntityAction.customVerb = this.txtCustomActionVerb.Text.Trim();
            this.operatorEntityAction.relatedLookupFieldID = this.txtRelatedLookupFieldID.Text.Trim();
            this.operatorEntityAction.label = this.txtLabel.Text.Trim();
            this.operatorEntityAction.alertMessage = this.txtAlertMessage.Text.Trim();
            this.operatorEntityAction.toolTip = this.txtToolTip.Text.Trim();
            // Reads SelectedItem, so the type combo must have a selection; PopulateTypeOptions
            // sets index 0 when it loads the items.
            this.operatorEntityAction.actionTypeCode = SolutionManagerHelpers.GetActionTypeCodeFromFriendlyName(this.cmbType.SelectedItem.ToString());
            this.operatorEntityAction.description = this.txtDescription.Text.Trim();

            // The version list is rebuilt from scratch, so versions unticked on the form are
            // removed from the action.
            this.operatorEntityAction.compatibility.ClearVersionList();

            //If this is an EntityLink we need to include both items
            if (this.editType == EntityEditType.EntityLink)
            {
                // In EntityLink mode the action takes its id from the link. In Add mode both ids
                // already match, because the constructor copied the id onto the link.
                this.operatorEntityAction.id = this.operatorEntityActionLink.id;
            }

            for (int itemIndex = 0; itemIndex < this.clbCompatibleCRMVersions.Items.Count; itemIndex++)
            {
                CheckState crmVersionState = this.clbCompatibleCRMVersions.GetItemCheckState(itemIndex);
                // Only checked items that are CompatibilityVersion objects are stored.
                if (crmVersionState == CheckState.Checked && this.clbCompatibleCRMVersions.Items[itemIndex] is CompatibilityVersion)
                {
                    this.operatorEntityAction.compatibility.AddOrReplaceVersion((CompatibilityVersion)this.clbCompatibleCRMVersions.Items[itemIndex]);
                }
            }

            // If neither radio button is checked, selectActionResponse keeps its previous value.
            if (rbSelectActionResponseFocus.Checked)
            {
                this.operatorEntityAction.selectActionResponse = SelectActionResponse.NavigateToLookup;
            }
            if (rbSelectActionResponseAlert.Checked)
            {
                this.operatorEntityAction.selectActionResponse = SelectActionResponse.ShowAlert;
            }
            this.operatorEntityAction.alertMessage = this.txtAlertMessage.Text;

            // The flags are stored next to the list. When All is set the list is empty, because
            // checking All unchecked every item.
            this.operatorEntityAction.compatibility.allVersions = this.chkAllCRMVersions.Checked;
            this.operatorEntityAction.compatibility.andAbove = this.chkAndAbove.Checked;

            if (this.editType == EntityEditType.EntityLink)
            {
                // Layout belongs to the link, so it is captured only in EntityLink mode.
                this.operatorEntityActionLink.layout = SolutionManagerHelpers.GetActionLayoutCodeFromFriendlyName(this.cmbActionLayout.SelectedItem.ToString());
            }
        }

        private void PopulateForm()
        {
            switch (this.profileType)
            {
                case SearchProfileType.Unknown:
                    break;
                case SearchProfileType.GeneralSearch:
                    break;
                case SearchProfileType.InlineSearch:
                    break;
            }

            //Populate the 'Entity Action Type' combodown and display the available options.
            this.PopulateTypeOptions();

            int comboIndex = 0;
            for (int itemIndex = 0; itemIndex < this.cmbType.Items.Count; itemIndex++)
            {
                // Each item's friendly name is turned back into a code, and its upper-cased string
                // is compared with the stored actionType. The last match wins, and index 0 stays
                // when nothing matches. Setting SelectedIndex raises SelectedValueChanged, which
                // runs DisplayRelevantFormParts.
                if (SolutionManagerHelpers.GetActionTypeCodeFromFriendlyName(this.cmbType.Items[itemIndex].ToString()).ToString().ToUpper() == this.operatorEntityAction.actionType)
                {
                    comboIndex = itemIndex;
                }
            }
            this.cmbType.SelectedIndex = comboIndex;

            //Populate the 'Entity Action Layout' combodown and display the available options.
            this.PopulateActionLayoutOptions();

            // In Entity mode the layout combo is left at index 0 and stays hidden.
            comboIndex = 0;
            if (this.editType == EntityEditType.EntityLink)
            {
                for (int itemIndex = 0; itemIndex < this.cmbActionLayout.Items.Count; itemIndex++)
                {
                    if (SolutionManagerHelpers.GetActionLayoutCodeFromFriendlyName(this.cmbActionLayout.Items[itemIndex].ToString()) == this.operatorEntityActionLink.layout)
                    {
                        comboIndex = itemIndex;
                    }
                }
            }

            this.cmbActionLayout.SelectedIndex = comboIndex;

            //Populate the 'Compatible CRM Versions' checked list and display the available options.
            this.PopulateCRMVersionOptions();

            //Only display the data inputs that are relevant to the action type selected.
            this.DisplayRelevantFormParts();

            if (actionType == ActionType.Edit)
            {
                // In Edit mode the stored label and tooltip overwrite the defaults that
                // DisplayRelevantFormParts has just written.
                this.txtLabel.Text = this.operatorEntityAction.label;
                this.txtToolTip.Text = this.operatorEntityAction.toolTip;
            }
            else if (actionType == ActionType.Add)
            {
                // In Add mode the type defaults written by DisplayRelevantFormParts are copied
                // into both copies, so they count as the starting values rather than as unsaved
                // edits.
                this.operatorEntityAction.label = this.txtLabel.Text;
                this.operatorEntityAction.toolTip = this.txtToolTip.Text;
                this.originalEntityAction.label = this.txtLabel.Text;
                this.originalEntityAction.toolTip = this.txtToolTip.Text;
            }

            this.txtRelatedLookupFieldID.Text = this.operatorEntityAction.relatedLookupFieldID;
            this.txtAlertMessage.Text = this.operatorEntityAction.alertMessage;
            this.txtCustomActionVerb.Text = this.operatorEntityAction.customVerb;
            this.txtDescription.Text = this.operatorEntityAction.description;
            // Shown in a hidden, read-only box.
            this.txtGroupType.Text = this.operatorEntityAction.groupType.ToString();

            // Any other response value leaves both radio buttons unchecked.
            switch (this.operatorEntityAction.selectActionResponse)
            {
                case SelectActionResponse.NavigateToLookup:
                    this.rbSelectActionResponseFocus.Checked = true;
                    break;
                case SelectActionResponse.ShowAlert:
                    this.rbSelectActionResponseAlert.Checked = true;
                    break;
            }

            this.txtAlertMessage.Text = this.operatorEntityAction.alertMessage;


            //Capture the values object to look through the list for the current CRM version.
            for (int itemIndex = 0; itemIndex < this.clbCompatibleCRMVersions.Items.Count; itemIndex++)
            {
                // Each SetItemChecked raises ItemCheck, which may clear And Above. That does not
                // matter here, since And Above is set afterwards.
                if (this.clbCompatibleCRMVersions.Items[itemIndex] is CompatibilityVersion)
                {
                    if (this.operatorEntityAction.compatibility.ContainsVersion((CompatibilityVersion)this.clbCompatibleCRMVersions.Items[itemIndex]))
                    {
                        this.clbCompatibleCRMVersions.SetItemChecked(itemIndex, true);
                    }
                    else
                    {
                        this.clbCompatibleCRMVersions.SetItemChecked(itemIndex, false);
                    }
                }
                else
                {
                    this.clbCompatibleCRMVersions.SetItemChecked(itemIndex, false);
                }
            }

            //Check the And Above box if appropriate.
            if (this.operatorEntityAction.compatibility.andAbove)
            {
                // And Above is set after the versions are ticked, so its handler's one-version
                // check sees the restored list. A stored andAbove with zero or several versions
                // reverts to unchecked.
                this.chkAndAbove.Checked = true;
            }
            else
            {
                this.chkAndAbove.Checked = false;
            }

            //Check the All CRM Versions box if appropriate.
            if (this.operatorEntityAction.compatibility.allVersions)
            {
                // Set last: checking All runs its handler, which clears And Above, unchecks every
                // version and disables them both. A stored allVersions therefore takes precedence
                // over the stored list.
                this.chkAllCRMVersions.Checked = true;
            }
            else
            {
                this.chkAllCRMVersions.Checked = false;
            }

            // Runs last because the handlers above re-enable controls. For a Base-group action
            // in EntityLink mode, the fields are then locked against editing.
            this.SetFormControlsEnabledState();

        }

        /// <summary>Set the form controls to be disabled when they are not permitted to be edited.</summary>
        private void SetFormControlsEnabledState()
        {
            // Entity mode changes nothing here. In EntityLink mode the layout controls are shown,
            // and a Base-group action has every field except layout, response and alert message
            // disabled.
            if (this.editType == EntityEditType.EntityLink)
            {
                if (this.operatorEntityAction.groupType == ActionGroupType.Base)
                {
                    this.txtDescription.Enabled = false;
                    this.cmbType.Enabled = false;
                    this.txtLabel.Enabled = false;
                    this.txtToolTip.Enabled = false;
                    this.clbCompatibleCRMVersions.Enabled = false;
                    this.txtRelatedLookupFieldID.Enabled = false;
                    this.txtCustomActionVerb.Enabled = false;
                    this.chkAndAbove.Enabled = false;
                    this.chkAllCRMVersions.Enabled = false;
                }

                this.lblActionLayout.Visible = true;
                this.cmbActionLayout.Visible = true;
                this.picActionLayoutTooltip.Visible = true;

            }
        }

        private void PopulateCRMVersionOptions()
        {
            // Cleared first so repeated calls do not duplicate items. The items are the
            // CompatibilityVersion objects themselves.
            this.clbCompatibleCRMVersions.Items.Clear();

            foreach(CompatibilityVersion compatibilityVersion in this.availableVersions)
            {
                this.clbCompatibleCRMVersions.Items.Add(compatibilityVersion);
            }
        }

        private void PopulateTypeOptions()
        {
            this.cmbType.Items.Clear();
            // Enum.GetValues returns the members in value order, so index 0 is the first
            // OperatorEntityActionType value.
            System.Array actionTypes = System.Enum.GetValues(typeof(OperatorEntityActionType));

            //As the ENUM cannot contain values that are not valid c# identifiers, we need to get the friendly names.
            foreach (OperatorEntityActionType action in actionTypes)
            {
                string friendlyName = SolutionManagerHelpers.GetActionTypeFriendlyName(action);
                // The combo holds friendly strings only. Other methods map them back to codes with
                // GetActionTypeCodeFromFriendlyName.
                this.cmbType.Items.Add(friendlyName);
            }

            // Triggers DisplayRelevantFormParts for the first type before PopulateForm selects the
            // stored one.
            this.cmbType.SelectedIndex = 0;

        }

        private void PopulateActionLayoutOptions()
        {
            this.cmbActionLayout.Items.Clear();
            // Same approach as PopulateTypeOptions: layouts appear as friendly names in enum value
            // order and are mapped back with GetActionLayoutCodeFromFriendlyName.
            System.Array actionLayouts = System.Enum.GetValues(typeof(ActionLayout));

            foreach (ActionLayout layout in actionLayouts)
            {
                string friendlyName = SolutionManagerHelpers.GetActionLayoutFriendlyName(layout);
                this.cmbActionLayout.Items.Add(friendlyName);
            }

            // Because the designer routes this combo to the type handler, setting the index also
            // reruns DisplayRelevantFormParts.
            this.cmbActionLayout.SelectedIndex = 0;

        }

    }
}
