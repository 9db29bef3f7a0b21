/*
 * Declares the contract for a client snap-in: a SnapinDefinition exposed as a property, an update
 * event carrying SnapinDefinitionUpdateEventArgs, and lifecycle methods.
 */
namespace BrideVan.SolutionCenter.Client.Snapins
{
    using System;


    public interface IClientSnapin
    {
        #region Events
        event EventHandler<SnapinDefinitionUpdateEventArgs> SnapinDefinitionUpdate;
        #endregion

        #region Properties
        SnapinDefinition Definition { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Of the lifecycle calls, only Initialize receives the SnapinManager; Show and Activated
        /// also take Arguments.
        /// </summary>
        void Initialize(SnapinManager Manager, Arguments Params);
        void Show(Arguments Params);
        void Hide();
        void Activated(Arguments Params);
        void Deactivated();
        void Terminate();
        void PublishDefinitionUpdate(SnapinDefinition Definition);
        #endregion
    }
}
