/*
 * Relays progress updates and disposal to a wrapped IProgressUi, each through a synchronous call
 * interactor made for each call.
 */
using Cynorix.Frame.Ui;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
    //--------------------------------------------------------------------
    /// <summary>
    /// Main Interactor class for IProgressUi
    /// </summary>
    internal class ProgressUiInteractor : Interactor<IProgressUi>, IProgressUi
    {
        #region IProgressUi Members

        public void UpdateProgress(ProgressInfo progressInfo)
        {
            InfrastructureService.CreateSynchronousCallInteractor(
                this).MethodCall<ProgressInfo>(WrappedObject.UpdateProgress, progressInfo);
        }

        public void Dispose()
        {
            // This does not release the interactor. It forwards the wrapped object's own Dispose
            // as a parameterless MethodCall, so the call takes the same path as UpdateProgress.
            InfrastructureService.CreateSynchronousCallInteractor(
                this).MethodCall(WrappedObject.Dispose);
        }

        #endregion

        #region Interactor Overrides

        protected override void AddEventHandlers()
        {
            // no events
        }

        protected override void RemoveEventHandlers()
        {
            // no events
        }

        #endregion
    }
}
