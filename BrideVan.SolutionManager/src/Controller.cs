/*
 * Acts as a hub between the main MDI window and the toolbar buttons and forms. It holds the app's
 * connectivity, solution installation status and modal mode, and raises an event when one of them
 * is set. When the state is Connected, SetConnectivity first asks ComponentSolutionInstalled
 * whether the component solution is installed, so listeners that read SolutionInstallationStatus
 * inside the connectivity event see the fresh value. PublishVerb is a loose broadcast: any object
 * can send a verb with data, and every VerbPublished subscriber, the sender included, receives it.
 * InfoPanelNavigate and ShowContentForm only forward to the parent form.
 */
using System;
using System.Windows.Forms;

using Microsoft.Xrm.Sdk;

namespace BrideVan.SolutionManager
{
    public class Controller
    {
        /// <summary>
        /// The MDI window that hosts content forms and the browser panel; it is set once in the
        /// constructor and receives all display requests.
        /// </summary>
        private MDIMain parentForm;
        /// <summary>
        /// Stays at the enum's default value until SetConnectivity is first called.
        /// </summary>
        private AppConnectivity connectivity;

        /// <summary>
        /// Written by SetConnectivity on connect and by SetSolutionInstallationStatus; a disconnect
        /// leaves the last value in place.
        /// </summary>
        private SolutionManagerSolutionInstallationStatus solutionInstallationStatus;
        private Boolean modalMode;

        /// <summary>
        /// Only the parent form is stored; the state fields start at their defaults and no event
        /// fires until a setter is called.
        /// </summary>
        internal Controller(MDIMain parentForm)
        {
            this.parentForm = parentForm;
        }

        #region Private Events

        /// <summary>
        /// Raised by SetConnectivity on every call, even when the state is unchanged.
        /// </summary>
        internal event EventHandler<ConnectivityUpdateEventArgs> ConnectivityUpdate;
        internal event EventHandler<SolutionInstallationUpdateEventArgs> SolutionInstallationUpdate;
        internal event EventHandler<ModalModeChangedEventArgs> ModalModeChanged;
        internal event EventHandler<VerbPublishedEventArgs> VerbPublished;

        #endregion

        #region Properties

        internal AppConnectivity AppConnectivity
        {
            get { return this.connectivity; }
        }

        internal SolutionManagerSolutionInstallationStatus SolutionInstallationStatus
        {
            get { return this.solutionInstallationStatus; }
        }

        internal Boolean ModalMode
        {
            get { return this.modalMode; }
            set
            {
                // Because of this guard, assigning the current value raises nothing; setting true
                // twice in a row notifies listeners once.
                if(this.modalMode != value)
                {
                    this.modalMode = value;
                    ModalModeChangedEventArgs args = new ModalModeChangedEventArgs(this.modalMode);
                    OnModalModeChanged(args);
                }
            }
        }

        #endregion

        #region Internal Methods

        internal void InfoPanelNavigate(string uri)
        {
            parentForm.DisplayURLInBrowser(uri, false);
        }

        /// <summary>
        /// Update the connectivity state, and notify any listeners of the same.
        /// </summary>
        /// <param name="state"></param>
        internal void SetConnectivity(AppConnectivity state)
        {
            // Stored before the event is raised so that handlers reading AppConnectivity see the
            // new state.
            this.connectivity = state;

            // Only a Connected state queries ComponentSolutionInstalled; any other state keeps the
            // previous installation status, so a disconnect does not reset it to NotInstalled.
            if (state == AppConnectivity.Connected)
            {
                if (SolutionManagerHelpers.CRMSolutions.ComponentSolutionInstalled() == true)
                {
                    this.solutionInstallationStatus = SolutionManagerSolutionInstallationStatus.Installed;
                }
                else
                {
                    this.solutionInstallationStatus = SolutionManagerSolutionInstallationStatus.NotInstalled;
                }
            }

            // Only ConnectivityUpdate fires here; a status change made in the branch above raises
            // no SolutionInstallationUpdate, so listeners must read SolutionInstallationStatus in
            // their connectivity handler.
            ConnectivityUpdateEventArgs args = new ConnectivityUpdateEventArgs(state);
            OnConnectivityUpdate(args);
        }

        /// <summary>
        /// Stores the status and raises SolutionInstallationUpdate on every call, whether or not
        /// the value changed.
        /// </summary>
        internal void SetSolutionInstallationStatus(SolutionManagerSolutionInstallationStatus status)
        {
            this.solutionInstallationStatus = status;
            SolutionInstallationUpdateEventArgs args = new SolutionInstallationUpdateEventArgs(status);
            OnSolutionInstallationUpdate(args);
        }

        /// <summary>
        /// Wraps the arguments and raises VerbPublished synchronously; each handler decides by the
        /// verb string whether it cares.
        /// </summary>
        internal void PublishVerb(object publisher, object data, String verb)
        {
            VerbPublishedEventArgs args = new VerbPublishedEventArgs(publisher, data, verb);
            OnVerbPublished(args);
        }

        internal void ShowContentForm(Form ContentForm)
        {
            parentForm.ShowSubForm(ContentForm);
        }



        #endregion

        #region Private Event Handlers

        /// <summary>
        /// Each On method invokes its event synchronously on the caller's thread, in subscription
        /// order, and does nothing when there are no subscribers.
        /// </summary>
        private void OnModalModeChanged(ModalModeChangedEventArgs args)
        {
            if (this.ModalModeChanged != null)
            {
                this.ModalModeChanged(this, args);
            }
        }

        private void OnConnectivityUpdate(ConnectivityUpdateEventArgs args)
        {
            if (this.ConnectivityUpdate != null)
            {
                this.ConnectivityUpdate(this, args);
            }
        }

        private void OnSolutionInstallationUpdate(SolutionInstallationUpdateEventArgs args)
        {
            if (this.SolutionInstallationUpdate != null)
            {
                this.SolutionInstallationUpdate(this, args);
            }
        }

        private void OnVerbPublished(VerbPublishedEventArgs args)
        {
            if (this.VerbPublished != null)
            {
                this.VerbPublished(this, args);
            }
        }
        #endregion
    }

    /// <summary>
    /// Internal class declaration for ModalModeChangedEventArgs.
    /// Inherited from EventArgs class.
    /// </summary>
    class ModalModeChangedEventArgs : EventArgs
    {
        private Boolean modalMode;

        internal ModalModeChangedEventArgs(Boolean modalMode)
        {
            this.modalMode = modalMode;
        }

        internal Boolean ModalMode
        {
            get { return this.modalMode; }
        }
    }

    /// <summary>
    /// Internal class declaration for SolutionInstallationUpdateEventArgs.
    /// Inherited from EventArgs class.
    /// </summary>
    class SolutionInstallationUpdateEventArgs : EventArgs
    {
        private SolutionManagerSolutionInstallationStatus solutionInstallationStatus;

        internal SolutionInstallationUpdateEventArgs(SolutionManagerSolutionInstallationStatus status)
        {
            this.solutionInstallationStatus = status;
        }

        internal SolutionManagerSolutionInstallationStatus SolutionInstallationStatus
        {
            get { return this.solutionInstallationStatus; }
        }
    }

    /// <summary>
    /// Internal class declaration for VerbPublishedEventArgs.
    /// Inherited from EventArgs class.
    /// </summary>
    class VerbPublishedEventArgs : EventArgs
    {
        /// <summary>
        /// Publisher and data are untyped, so the receiver must know which types go with each verb;
        /// a button click, for example, sends the button's Text as data.
        /// </summary>
        private Object publisher;
        private Object data;
        private String verb;

        internal VerbPublishedEventArgs(object publisher, Object data, String verb)
        {
            this.publisher = publisher;
            this.data = data;
            this.verb = verb;
        }

        internal Object Publisher
        {
            get { return this.publisher; }
        }

        internal Object Data
        {
            get { return this.data; }
        }

        internal String Verb
        {
            get { return this.verb; }
        }
    }
}
