using System;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	/// <summary>
	/// Queues the events and callbacks that its invoke job thread delivers.
	/// </summary>
	internal interface IInvokeJobHandler
	{
		/// <summary>
		/// Every Add… method only enqueues and wakes the worker. None of them waits for the job to
		/// run.
		/// </summary>
		void AddEventRaiseJob(IEventLogger eventLogger, Delegate[] invocationList, params object[] objects);

		/// <summary>
		/// Jobs normally run one at a time, in the order they were added.
		/// </summary>
		void AddAsyncCallbackJob(IAsyncCallInteractor asyncCallInteractor);

		void AddAsyncProgressJob(IAsyncCallInteractor asyncCallInteractor, ProgressInfo progressInfo);

		void AddAsyncProgressJob<T>(IAsyncCallInteractor asyncCallInteractor, ProgressInfo<T> progressInfo);

		void AddAsyncAbortJob(IAbortCallbackInteractor abortCallbackInteractor, Communication.AbortMessage abortMessage);

		void AddAsyncSubscriptionJob(ISubscriptionCallbackInteractor subscriptionCallbackInteractor, Communication.TransactionResponse transactionInfo);

		/// <summary>
		/// Releases one loaded object; the last one stops the invoke job thread.
		/// </summary>
		void DecrementReferenceCounter();
	}
}
