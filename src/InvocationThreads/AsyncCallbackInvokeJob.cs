/*
 * A queued job that calls SignalAsyncCallback on the stored async call interactor when the job
 * handler executes it.
 */
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	internal class AsyncCallbackInvokeJob : IInvokeJob
	{
		readonly IAsyncCallInteractor _asyncCallInteractor;

		internal AsyncCallbackInvokeJob(IAsyncCallInteractor asyncCallInteractor)
		{
			_asyncCallInteractor = asyncCallInteractor;
		}

		public void DoExecute()
		{
			_asyncCallInteractor.SignalAsyncCallback();
		}
	}
}
