/*
 * Delivers subscription responses to a stored callback in two steps. SubscriptionCallback only
 * queues this interactor and the response on the infrastructure's invoke job handler as an async
 * subscription job. SignalAsyncSubscription then logs a Subscribe entry around running the
 * callback.
 */
using Cynorix.Communication;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    class SubscriptionCallbackInteractor : InvokeInteractorBase, ISubscriptionCallbackInteractor
    {
        readonly IInfrastructureService _infrastructureService;

        /// <summary>
        /// Readonly, so the same callback can run once for every response signalled.
        /// </summary>
        readonly SubscriptionCallback _subscriptionCallback;

        internal SubscriptionCallbackInteractor(IInfrastructureService infrastructureService, uint interactorId, string interfaceName, SubscriptionCallback subscriptionCallback)
            : base(infrastructureService, interactorId, interfaceName)
        {
            _infrastructureService = infrastructureService;
            _subscriptionCallback = subscriptionCallback;
        }

        public void SignalAsyncSubscription(TransactionResponse transactionInfo)
        {
            IAsyncMethodLogger asyncLogger = GetAsyncMethodLogger();
            IMethodEnder methodLogEnder = null;
            if (asyncLogger != null)
            {
                methodLogEnder = asyncLogger.BeginMethod(AsyncLogEntryType.Subscribe, string.Empty, transactionInfo);
            }

            // A null callback is skipped, but the Subscribe log entry is still opened and ended.
            _subscriptionCallback?.Invoke(transactionInfo);

            methodLogEnder?.EndMethod();
        }

        /// <summary>
        /// Does not run the callback itself; the response goes to the job handler instead.
        /// </summary>
        internal void SubscriptionCallback(TransactionResponse transactionInfo)
        {
            _infrastructureService.InvokeJobHandler.AddAsyncSubscriptionJob(this, transactionInfo);
        }
    }
}
