/*
 * Queued jobs that pass a stored progress report to SignalAsyncProgress on an async call
 * interactor when the job handler executes them. The generic class does the same for
 * ProgressInfo<T>, so a typed report keeps its type when it is passed on.
 */
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	internal class AsyncProgressCallbackInvokeJob : IInvokeJob
	{
		readonly IAsyncCallInteractor _asyncCallInteractor;
		readonly ProgressInfo _progressInfo;

		internal AsyncProgressCallbackInvokeJob(IAsyncCallInteractor asyncCallInteractor, ProgressInfo progressInfo)
		{
			_asyncCallInteractor = asyncCallInteractor;
			_progressInfo = progressInfo;
		}

		public void DoExecute()
		{
			_asyncCallInteractor.SignalAsyncProgress(_progressInfo);
		}
	}

	internal class AsyncProgressCallbackInvokeJob<T> : IInvokeJob
	{
		readonly IAsyncCallInteractor _asyncCallInteractor;
		readonly ProgressInfo<T> _progressInfo;

		internal AsyncProgressCallbackInvokeJob(IAsyncCallInteractor asyncCallInteractor, ProgressInfo<T> progressInfo)
		{
			_asyncCallInteractor = asyncCallInteractor;
			_progressInfo = progressInfo;
		}

		public void DoExecute()
		{
			_asyncCallInteractor.SignalAsyncProgress(_progressInfo);
		}
	}
}
