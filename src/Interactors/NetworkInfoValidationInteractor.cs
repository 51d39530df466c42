/*
 * Forwards the Begin, Cancel and End validate-network-info calls to the wrapped
 * INetworkInfoValidation, using the async call interactor as the IAsyncResult; no events are
 * relayed.
 */
namespace Cynorix.InteractionManagement.Interactors
{
    internal class NetworkInfoValidationInteractor : Interactor<Cynorix.Dtm.INetworkInfoValidation>, Cynorix.Dtm.INetworkInfoValidation
    {
        #region Methods of INetworkInfoValidation

        #region Asynchronous methods

        #region BeginValidateNetworkInfo/EndValidateNetworkInfo

        public System.IAsyncResult BeginValidateNetworkInfo(Cynorix.Dtm.Network.NetworkDataInfo networkInfo, ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            var interactor = this.InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // The single type argument, NetworkDataInfo, describes the one forwarded value that
            // comes before progress, callback and asyncState.
            interactor.BeginXyzPa<
                Cynorix.Dtm.Network.NetworkDataInfo>(
                 WrappedObject.BeginValidateNetworkInfo, networkInfo, progress, callback, asyncState);
            return interactor;
        }

        public void CancelValidateNetworkInfo(System.IAsyncResult asyncResult)
        {
            // Cancel does not dispose the interactor; EndValidateNetworkInfo must still be called
            // with the same result to release it.
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelValidateNetworkInfo);
        }

        public bool EndValidateNetworkInfo(System.IAsyncResult asyncResult)
        {
            var interactor = CheckAsyncResult(asyncResult);
            // The wrapped bool result is stored before Dispose and then returned.
            var returnValue = interactor.EndXyz(WrappedObject.EndValidateNetworkInfo);
            interactor.Dispose();
            return returnValue;
        }
        #endregion

        #endregion


        #endregion




        protected override void AddEventHandlers()
        {
        }

        protected override void RemoveEventHandlers()
        {
        }
    }
}
