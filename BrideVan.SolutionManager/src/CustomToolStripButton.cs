/*
 * A toolbar button bound to one app section: it takes its image, label and tooltip from the
 * section, opens the section's content form when clicked, and keeps its Enabled state in step with
 * the controller. It subscribes to all four controller events. Modal mode, connectivity and
 * installation changes rerun UpdateEnabledStatus, while the verb event lets buttons share a
 * highlight so that the most recently clicked button stays light gray. For the profiles manager
 * section, a connectivity change also retrieves search profile and support content JSON and runs
 * version checks on it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BrideVan.SolutionManager
{
    /// <summary>
    /// Public class declaration for CustomToolStripButton.
    /// Derived from ToolStripButton class.
    /// </summary>
    public class CustomToolStripButton : ToolStripButton
    {
        private Controller controller;
        /// <summary>
        /// Supplies the icon, label, tooltip and content form, and the dependency flags that
        /// UpdateEnabledStatus tests.
        /// </summary>
        private AppSection section;

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal CustomToolStripButton(AppSection section, Controller controller)
        {
            this.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.TextImageRelation = TextImageRelation.ImageAboveText;

            this.section = section;
            this.Image = this.section.Icon;
            this.Text = this.section.Label;
            this.ToolTipText = this.section.ToolTip;
            // With no scaling, the icon is drawn at its own size above the bottom-centred text.
            this.ImageScaling = ToolStripItemImageScaling.None;

            this.controller = controller;
            // Subscribing needs a non-null controller; the handlers below read the controller's
            // current state rather than only their event arguments.
            this.controller.ConnectivityUpdate += new EventHandler<ConnectivityUpdateEventArgs>(controller_ConnectivityUpdate);
            this.controller.ModalModeChanged += new EventHandler<ModalModeChangedEventArgs>(controller_ModalModeChanged);
            this.controller.VerbPublished += new EventHandler<VerbPublishedEventArgs>(controller_VerbPublished);
            this.controller.SolutionInstallationUpdate += new EventHandler<SolutionInstallationUpdateEventArgs>(controller_SolutionInstallationUpdate);

            // The button starts in the state the controller's events would give it: modal mode,
            // connectivity and the installed package all apply at construction.
            UpdateEnabledStatus();

        }

        /// <summary>
        /// Override the OnClick event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // The form is shown first, then this button is marked and its Text broadcast so that
            // the other buttons clear their highlight; base.OnClick raises Click last for any
            // outside handlers.
            this.controller.ShowContentForm(this.section.ContentForm);
            this.BackColor = Color.LightGray;
            this.controller.PublishVerb(this, this.Text, "CustomToolStripButtonClicked");
            base.OnClick(e);
        }

        #region Private Event Handlers

        private void controller_ModalModeChanged(object sender, ModalModeChangedEventArgs e)
        {
            UpdateEnabledStatus();
        }

        private void controller_ConnectivityUpdate(object sender, ConnectivityUpdateEventArgs e)
        {
            this.UpdateEnabledStatus();

            // Only a section whose content form is a ProfilesManagerForm refreshes JSON, and it
            // does so on every connectivity update, disconnects included.
            if (this.section.ContentForm is BrideVan.SolutionManager.ZalbeRio.Searching.ProfilesManagerForm)
            {
                // Any exception from the retrievals or the version checks is discarded; the
                // Enabled state has already been set above and is not affected.
                try
                {
                    var searchProfiles = SolutionManagerHelpers.RetrieveSearchProfilesJson(SearchProfileType.InlineSearch);
                    var generalProfiles = SolutionManagerHelpers.RetrieveSearchProfilesJson(SearchProfileType.GeneralSearch);
                    var newSupportContent = SolutionManagerHelpers.RetrieveSupportContentJson();

                    // All three payloads are fetched before any is checked, so a failed retrieval
                    // skips every check.
                    SolutionManagerHelpers.JSON.CheckJsonVersion(searchProfiles);
                    SolutionManagerHelpers.JSON.CheckJsonVersion(generalProfiles);
                    SolutionManagerHelpers.JSON.CheckJsonVersion(newSupportContent);
                }
                catch (Exception)
                {
                }
            }
        }

        private void controller_VerbPublished(object sender, VerbPublishedEventArgs e)
        {
            // Every button receives every click broadcast, its own included; clicking one button
            // reaches each other button, whose Text differs, so it turns transparent, while the
            // clicked one keeps its light gray.
            if (e.Verb == "CustomToolStripButtonClicked")
            {
                // The match is made by Text, so two buttons with the same label would both keep
                // their colour.
                if (e.Data.ToString() != this.Text)
                {
                    this.BackColor = Color.Transparent;
                }
            }
        }

        private void controller_SolutionInstallationUpdate(object sender, SolutionInstallationUpdateEventArgs e)
        {
            UpdateEnabledStatus();
        }

        #endregion

        #region Private Methods

        private void SetAccessOnSolutionInstallationUpdate(SolutionManagerSolutionInstallationStatus status)
        {
            if (this.section.ModalLockDependent == true && this.controller.ModalMode == true)
            {
                this.Enabled = false;
            }
            else
            {
                if (this.section.SolutionManagerSolutionInstalledDependent == true)
                {
                    if (status == SolutionManagerSolutionInstallationStatus.Installed)
                    {
                        this.Enabled = true;
                    }
                    else
                    {
                        this.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Rules are tested in priority order: a modal lock disables first, then a lost connection,
        /// then a missing solution, and otherwise the button is enabled. A section that needs both
        /// connectivity and the solution, while connected with status NotInstalled, is disabled by
        /// the third test. Only NotInstalled disables; any other status value counts as available.
        /// </summary>
        private void UpdateEnabledStatus()
        {
            if (this.section.ModalLockDependent == true && this.controller.ModalMode == true)
            {
                this.Enabled = false;
            }
            else
            {
                if (this.section.AppConnectivityDependent == true &&
                    this.controller.AppConnectivity == AppConnectivity.Disconnected)
                {
                    this.Enabled = false;
                }
                else if (this.section.SolutionManagerSolutionInstalledDependent == true &&
                        this.controller.SolutionInstallationStatus == SolutionManagerSolutionInstallationStatus.NotInstalled)
                {
                    this.Enabled = false;
                }
                else
                {
                    this.Enabled = true;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Internal class declaration for ConnectivityUpdateEventArgs.
    /// Inherited from EventArgs class.
    /// </summary>
    class ConnectivityUpdateEventArgs : EventArgs
    {
        private AppConnectivity connectivityState;

        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="state"></param>
        internal ConnectivityUpdateEventArgs(AppConnectivity state)
        {
            this.connectivityState = state;
        }

        /// <summary>
        /// Internal readonly AppConnectivity property.
        /// </summary>
        internal AppConnectivity ConnectivityState
        {
            get { return this.connectivityState; }
        }
    }
}
