/*
 * A queued job that stores an abort message. When the job handler executes the job, it passes the
 * message to SignalAsyncAbort on the stored abort callback interactor.
 */
using Cynorix.Communication;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	internal class AsyncAbortCallbackInvokeJob : IInvokeJob
	{
		readonly IAbortCallbackInteractor _abortCallbackInteractor;
		readonly AbortMessage _abortMessage;

		public AsyncAbortCallbackInvokeJob(IAbortCallbackInteractor abortCallbackInteractor, AbortMessage abortMessage)
		{
			_abortCallbackInteractor = abortCallbackInteractor;
			_abortMessage = abortMessage;
		}

		public void DoExecute()
		{
			_abortCallbackInteractor.SignalAsyncAbort(_abortMessage);
		}
	}
}
