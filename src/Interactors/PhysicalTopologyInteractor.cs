/*
 * Forwards the four connection operations of IPhysicalTopology (add, move, remove and get) as
 * Begin/End pairs to the wrapped object. None of them takes a progress callback, so each Begin
 * creates its async interactor with null for progress and calls BeginXyzA. BeginXyzA receives only
 * callback and asyncState after the forwarded values. Each End recovers the interactor with
 * CheckAsyncResult, runs the wrapped End through EndXyz and disposes it.
 */
namespace Cynorix.InteractionManagement.Interactors
{
    internal class PhysicalTopologyInteractor : Interactor<Cynorix.Frame.IPhysicalTopology>, Cynorix.Frame.IPhysicalTopology
    {
        #region Methods of IPhysicalTopology

        #region Asynchronous methods

        #region BeginAddConnection/EndAddConnection

        public System.IAsyncResult BeginAddConnection(Cynorix.Frame.Connection newConnection, System.AsyncCallback callback, object asyncState)
        {
            // Here null takes the place of the progress callback that the BeginXyzPa calls in
            // other interactors pass.
            var interactor = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);
            interactor.BeginXyzA<
                Cynorix.Frame.Connection>(
                 WrappedObject.BeginAddConnection, newConnection, callback, asyncState);
            return interactor;
        }

        public void EndAddConnection(System.IAsyncResult asyncResult)
        {
            var interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndAddConnection);
            interactor.Dispose();
        }
        #endregion

        #region BeginMoveConnection/EndMoveConnection

        public System.IAsyncResult BeginMoveConnection(Cynorix.Frame.Connection oldConnection, Cynorix.Frame.Connection newConnection, System.AsyncCallback callback, object asyncState)
        {
            var interactor = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);
            // Both type arguments are Connection, for oldConnection and then newConnection.
            // Swapping the two values would still compile, so their order must be kept by hand.
            interactor.BeginXyzA<
                Cynorix.Frame.Connection,
                Cynorix.Frame.Connection>(
                 WrappedObject.BeginMoveConnection, oldConnection, newConnection, callback, asyncState);
            return interactor;
        }

        public void EndMoveConnection(System.IAsyncResult asyncResult)
        {
            var interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndMoveConnection);
            interactor.Dispose();
        }
        #endregion

        #region BeginRemoveConnection/EndRemoveConnection

        public System.IAsyncResult BeginRemoveConnection(Cynorix.Frame.Connection oldConnection, System.AsyncCallback callback, object asyncState)
        {
            var interactor = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);
            interactor.BeginXyzA<
                Cynorix.Frame.Connection>(
                 WrappedObject.BeginRemoveConnection, oldConnection, callback, asyncState);
            return interactor;
        }

        public void EndRemoveConnection(System.IAsyncResult asyncResult)
        {
            var interactor = CheckAsyncResult(asyncResult);
            // As in the other End methods, the interactor is disposed only after the wrapped End
            // has returned through EndXyz.
            interactor.EndXyz(WrappedObject.EndRemoveConnection);
            interactor.Dispose();
        }
        #endregion

        #region BeginGetConnections/EndGetConnections

        /// <summary>
        /// This takes a TopologyNode rather than a Connection; the matching connections come back
        /// from EndGetConnections.
        /// </summary>
        public System.IAsyncResult BeginGetConnections(Cynorix.Frame.TopologyNode device, System.AsyncCallback callback, object asyncState)
        {
            var interactor = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);
            interactor.BeginXyzA<
                Cynorix.Frame.TopologyNode>(
                 WrappedObject.BeginGetConnections, device, callback, asyncState);
            return interactor;
        }

        public CynorixList<Cynorix.Frame.Connection> EndGetConnections(System.IAsyncResult asyncResult)
        {
            var interactor = CheckAsyncResult(asyncResult);
            // The list returned by EndXyz is captured before Dispose and then handed to the
            // caller.
            var returnValue = interactor.EndXyz(WrappedObject.EndGetConnections);
            interactor.Dispose();
            return returnValue;
        }
        #endregion

        #endregion




        #endregion




        /// <summary>
        /// No events are relayed, so both hook overrides stay empty.
        /// </summary>
        protected override void AddEventHandlers()
        {
        }

        protected override void RemoveEventHandlers()
        {
        }
    }
}
