/*
 * A queued job that stores a transaction response and hands it to SignalAsyncSubscription on the
 * subscription callback interactor when executed. This way the callback runs from the job queue,
 * not in the code that received the response.
 */
using Cynorix.Communication;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	internal class AsyncSubscriptionCallbackInvokeJob : IInvokeJob
	{
		readonly ISubscriptionCallbackInteractor _subscriptionCallbackInteractor;
		readonly TransactionResponse _transactionInfo;

		public AsyncSubscriptionCallbackInvokeJob(ISubscriptionCallbackInteractor subscriptionCallbackInteractor, TransactionResponse transactionInfo)
		{
			_subscriptionCallbackInteractor = subscriptionCallbackInteractor;
			_transactionInfo = transactionInfo;
		}

		public void DoExecute()
		{
			_subscriptionCallbackInteractor.SignalAsyncSubscription(_transactionInfo);
		}
	}
}
