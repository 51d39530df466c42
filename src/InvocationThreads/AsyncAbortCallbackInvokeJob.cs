using Cynorix.Communication;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	internal class AsyncAbortCallbackInvokeJob : IInvokeJob
	{
		readonly IAbortCallbackInteractor _asyncCallInteractor;
		readonly AbortMessage _abortMessage;

		public AsyncAbortCallbackInvokeJob(IAbortCallbackInteractor asyncCallInteractor, AbortMessage abortMessage)
		{
			_asyncCallInteractor = asyncCallInteractor;
			_abortMessage = abortMessage;
		}

		public void DoExecute()
		{
			_asyncCallInteractor.SignalAsyncAbort(_abortMessage);
		}
	}
}
