/*
 * Forwards the start and end of a subscription through the interaction layer as two Begin and End
 * pairs. Each Begin method creates an IAsyncCallInteractor with the progress delegate, completion
 * callback and state, starts the wrapped Begin method through it and returns it as the
 * IAsyncResult. The End methods recover it with CheckAsyncResult, fetch the response and dispose
 * it.
 */
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Cynorix;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

namespace Cynorix.InteractionManagement.Interactors
{	
	internal class SubscriptionInteractor: Interactor<Cynorix.Communication.ISubscription>, Cynorix.Communication.ISubscription
	{		
	#region Methods
		
		public IAsyncResult BeginSubscriptionInitialization
			(SubscribeRequest request,
			ProgressCallback progress,
			SubscriptionCallback subscriptionCallback,
			AsyncCallback callback,
			object asyncState)
		{
            // The subscriptionCallback is not given to CreateAsyncCallInteractor. It reaches the
            // wrapped BeginSubscriptionInitialization only through BeginXyzPsa, which takes it
            // alongside progress.
            IAsyncCallInteractor asyncCallInteractor = this.InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);

            asyncCallInteractor.BeginXyzPsa<SubscribeRequest>
                (WrappedObject.BeginSubscriptionInitialization,
                request,
                progress,
                subscriptionCallback,
                callback,
                asyncState);

			return asyncCallInteractor;	
		}

        public SubscribeResponse EndSubscriptionInitialization(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult); 
                 
            SubscribeResponse returnValue = asyncCallInteractor.EndXyz<SubscribeResponse>(WrappedObject.EndSubscriptionInitialization);

            asyncCallInteractor.Dispose();

            return returnValue;
        }
        
		public IAsyncResult BeginSubscriptionTermination
			(UnsubscribeRequest request,
			ProgressCallback progress,
			AsyncCallback callback,
			object asyncState)
		{
            IAsyncCallInteractor asyncCallInteractor = this.InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);

            // Termination has no subscription callback, so BeginXyzPa is used with the unsubscribe
            // request alone.
            asyncCallInteractor.BeginXyzPa<UnsubscribeRequest>
                (WrappedObject.BeginSubscriptionTermination,
                request,
                progress,
                callback,
                asyncState);

			return asyncCallInteractor;	
		}

        public UnsubscribeResponse EndSubscriptionTermination(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult); 
                 
            // The response is read before Dispose, so the call interactor is still usable while
            // EndXyz runs.
            UnsubscribeResponse returnValue = asyncCallInteractor.EndXyz<UnsubscribeResponse>(WrappedObject.EndSubscriptionTermination);

            asyncCallInteractor.Dispose();

            return returnValue;
        }

	#endregion
    #region Inherited from InteractorBase
        	
		/// <summary>
		/// No events are forwarded, so both hooks stay empty.
		/// </summary>
		protected override void AddEventHandlers()
		{
		}
		
		protected override void RemoveEventHandlers()
		{		
		}
		
		#endregion Inherited from InteractorBase	
	}
}
