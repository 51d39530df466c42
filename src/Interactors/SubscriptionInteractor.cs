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
            IAsyncCallInteractor iad = this.InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);

            iad.BeginXyzPsa<SubscribeRequest>
                (WrappedObject.BeginSubscriptionInitialization,
                request,
                progress,
                subscriptionCallback,
                callback,
                asyncState);

			return iad;	
		}

        public SubscribeResponse EndSubscriptionInitialization(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor iad = CheckAsyncResult(asyncResult); 
                 
            SubscribeResponse returnValue = iad.EndXyz<SubscribeResponse>(WrappedObject.EndSubscriptionInitialization);

            iad.Dispose();

            return returnValue;
        }
        
		public IAsyncResult BeginSubscriptionTermination
			(UnsubscribeRequest request,
			ProgressCallback progress,
			AsyncCallback callback,
			object asyncState)
		{
            IAsyncCallInteractor iad = this.InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);

            iad.BeginXyzPa<UnsubscribeRequest>
                (WrappedObject.BeginSubscriptionTermination,
                request,
                progress,
                callback,
                asyncState);

			return iad;	
		}

        public UnsubscribeResponse EndSubscriptionTermination(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor iad = CheckAsyncResult(asyncResult); 
                 
            UnsubscribeResponse returnValue = iad.EndXyz<UnsubscribeResponse>(WrappedObject.EndSubscriptionTermination);

            iad.Dispose();

            return returnValue;
        }

	#endregion
    #region Inherited from InteractorBase
        	
		protected override void AddEventHandlers()
		{
		}
		
		protected override void RemoveEventHandlers()
		{		
		}
		
		#endregion Inherited from InteractorBase	
	}
}
