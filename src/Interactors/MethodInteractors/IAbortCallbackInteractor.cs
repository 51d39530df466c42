using Cynorix.Communication;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// Delivers an abort callback on the invoke job thread.
    /// </summary>
    internal interface IAbortCallbackInteractor
    {
        /// <summary>
        /// Called on the invoke job thread with an abort that was queued earlier.
        /// </summary>
        void SignalAsyncAbort(AbortMessage abortMessage);
    }
}
