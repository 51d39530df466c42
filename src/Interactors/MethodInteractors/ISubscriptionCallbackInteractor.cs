using Cynorix.Communication;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// Delivers a subscription callback on the invoke job thread.
    /// </summary>
    internal interface ISubscriptionCallbackInteractor
    {
        /// <summary>
        /// Passes transactionInfo to the subscription callback unchanged and logs the call when
        /// logging is on.
        /// </summary>
        void SignalAsyncSubscription(TransactionResponse transactionInfo);
    }
}
