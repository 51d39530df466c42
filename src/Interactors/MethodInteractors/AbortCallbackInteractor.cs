/*
 * Delivers an abort to a stored callback in two steps. AbortCallback only queues this interactor
 * and the message on the infrastructure's invoke job handler as an async abort job.
 * SignalAsyncAbort then logs an Abort entry around running the stored callback.
 */
using Cynorix.Communication;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    class AbortCallbackInteractor : InvokeInteractorBase, IAbortCallbackInteractor
    {
        private readonly IInfrastructureService _infrastructureService;

        /// <summary>
        /// Not readonly because SignalAsyncAbort clears it, so the callback runs at most once;
        /// later signals only log.
        /// </summary>
        private AbortCallback _abortCallback;

        internal AbortCallbackInteractor(IInfrastructureService infrastructureService, uint interactorId, string interfaceName, AbortCallback abortCallback)
            : base(infrastructureService, interactorId, interfaceName)
        {
            _infrastructureService = infrastructureService;
            _abortCallback = abortCallback;
        }

        public void SignalAsyncAbort(AbortMessage abortMessage)
        {
            IAsyncMethodLogger asyncLogger = GetAsyncMethodLogger();
            IMethodEnder methodLogEnder = null;
            if (asyncLogger != null)
            {
                methodLogEnder = asyncLogger.BeginMethod(AsyncLogEntryType.Abort, string.Empty, abortMessage);
            }

            _abortCallback?.Invoke(abortMessage);
            // If the callback throws, this line and EndMethod are skipped and the callback stays
            // set.
            _abortCallback = null;

            methodLogEnder?.EndMethod();
        }

        /// <summary>
        /// Does not run the callback itself; the message goes to the job handler instead.
        /// </summary>
        internal void AbortCallback(AbortMessage abortMessage)
        {
            _infrastructureService.InvokeJobHandler.AddAsyncAbortJob(this, abortMessage);
        }
    }
}
