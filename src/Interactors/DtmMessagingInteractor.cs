/*
 * Forwards IDtmMessaging to WrappedObject through per-call interactors from InfrastructureService.
 * BeginSendMessages starts the wrapped send through an async call interactor and returns that
 * interactor as the IAsyncResult, and CancelSendMessages and EndSendMessages both take that same
 * object back. Only EndSendMessages disposes it, after the responses have been read.
 */
using System;

using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Cynorix.Dtm;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class DtmMessagingInteractor:
	      Interactor<IDtmMessaging>
		, IDtmMessaging
	{
		public DtmMessageTypes PrivateMessageTypes
		{
			get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("PrivateMessageTypes", () => { return WrappedObject.PrivateMessageTypes; }); }
		}

		public IAsyncResult BeginSendMessages(CynorixList<DtmRequestMessage> requests, ProgressCallback<CynorixList<DtmResponseMessage>> progress, System.AsyncCallback callback, object asyncState)
		{
			IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
			// BeginXyzPga is used here, where the progress callback is typed with the response
			// list, instead of BeginXyzPa.
			asyncCallInteractor.BeginXyzPga(WrappedObject.BeginSendMessages, requests, progress, callback, asyncState);
			return asyncCallInteractor;
		}

		public void CancelSendMessages(IAsyncResult asyncResult)
		{
            // The interactor is not disposed on cancel; that happens only in EndSendMessages.
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelSendMessages);
		}

		public CynorixList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
		{
            IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult);
            CynorixList<DtmResponseMessage> dtmResponseMessages = asyncCallInteractor.EndXyz(WrappedObject.EndSendMessages);
            asyncCallInteractor.Dispose();
            return dtmResponseMessages;
		}

		protected override void AddEventHandlers()
		{
		}

		protected override void RemoveEventHandlers()
		{
		}
	}
}
