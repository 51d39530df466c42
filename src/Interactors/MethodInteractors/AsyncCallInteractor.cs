/*
 * Wraps one asynchronous Begin/End call of a wrapped object and stands in as its IAsyncResult. A
 * BeginXyz… overload checks each argument, swaps the caller's progress, abort and subscription
 * callbacks for its own, and calls the wrapped Begin… through the private Begin, which logs the
 * call and keeps the wrapped result. The wrapped object's completion callback, OnCompleted,
 * records that result if Begin has not yet done so. It then marks completion and signals the wait
 * handle under the same lock, and queues the caller's callback job. EndXyz and CancelXyz hand the
 * kept wrapped result to the wrapped End… or Cancel… method, logging and rethrowing any exception.
 */
using System;
using System.Threading;

using Cynorix.Communication;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// Carries out an asynchronous call of a wrapped object and is the <see cref="IAsyncResult"/> that the caller gets.
    /// </summary>
    /// <remarks>
    /// The wrapped object gets this interactor's own progress and completion callbacks; they only queue jobs on the invoke job handler,
    /// whose thread then calls <see cref="SignalAsyncProgress"/> and <see cref="SignalAsyncCallback"/>, which call the caller's delegates
    /// with this interactor as the <see cref="IAsyncResult"/>. The wrapped object's <see cref="IAsyncResult"/> is kept for its End… and
    /// Cancel… methods.
    /// </remarks>
    internal class AsyncCallInteractor : InvokeInteractorBase, IAsyncCallInteractor
    {
        /// <summary>
        /// Kept so that OnProgress and OnCompleted can reach InvokeJobHandler from the wrapped
        /// object's threads, and so that abort and subscription callback interactors can be built.
        /// </summary>
        private readonly IInfrastructureService _infrastructureService;
        /// <summary>
        /// Every use goes through ?., so a null logger means the call runs without log entries.
        /// </summary>
        private readonly IAsyncMethodLogger _logger;
        /// <summary>
        /// Held as Delegate so one field serves both untyped and typed progress; the Signal methods
        /// cast it with as, so a progress of the other kind is not delivered.
        /// </summary>
        private readonly Delegate _progress;
        private readonly AsyncCallback _callback;
        private readonly object _asyncState;
        /// <summary>
        /// Guards _wrappedAsyncResult, _isDisposed and the Set and Close of _completedEvent,
        /// because Begin and End run on the caller's thread, OnCompleted runs on the wrapped
        /// object's thread, and Dispose may run on either.
        /// </summary>
        private readonly object _asyncResultLock = new object();
        private readonly ManualResetEvent _completedEvent = new ManualResetEvent(false);
        /// <summary>
        /// Set once, by whichever comes first: Begin's return value or OnCompleted's argument;
        /// later values never overwrite it.
        /// </summary>
        private IAsyncResult _wrappedAsyncResult;
        /// <summary>
        /// Volatile because IsCompleted reads it without taking the lock.
        /// </summary>
        private volatile bool _isCompleted;
        private bool _isDisposed;

        /// <summary>
        /// The cast to Delegate selects the protected constructor, which both this class and
        /// AsyncCallInteractor&lt;T&gt; share.
        /// </summary>
        internal AsyncCallInteractor(IInfrastructureService infrastructureService, InteractorBase caller, ProgressCallback progress, AsyncCallback callback, object asyncState)
            : this(infrastructureService, caller, (Delegate)progress, callback, asyncState)
        {
        }

        protected AsyncCallInteractor(IInfrastructureService infrastructureService, InteractorBase caller, Delegate progress, AsyncCallback callback, object asyncState)
            : base(infrastructureService, caller)
        {
            _infrastructureService = infrastructureService;
            _logger = GetAsyncMethodLogger();
            _progress = progress;
            _callback = callback;
            _asyncState = asyncState;
        }

        #region IAsyncResult

        public object AsyncState => _asyncState;

        /// <summary>
        /// The caller waits on this event; OnCompleted sets it and Dispose closes it.
        /// </summary>
        public WaitHandle AsyncWaitHandle => _completedEvent;

        /// <summary>
        /// Always <see langword="false"/>: the caller's callback runs on the invoke job thread.
        /// </summary>
        public bool CompletedSynchronously => false;

        /// <summary>
        /// True from OnCompleted onward, which can be before the caller's callback has run on the
        /// invoke job thread.
        /// </summary>
        public bool IsCompleted => _isCompleted;

        #endregion

        /// <summary>
        /// The flag and the Close happen under the lock, so a completion arriving later skips Set
        /// and never touches the closed event.
        /// </summary>
        public void Dispose()
        {
            lock (_asyncResultLock)
            {
                _isDisposed = true;
                _completedEvent.Close();
            }
        }

        #region Signals (invoke job thread)

        public void SignalAsyncCallback()
        {
            // The log entry closes only if the caller's callback returns; if the callback throws,
            // the exception passes on to whoever runs the job.
            IMethodEnder methodLogEnder = _logger?.BeginMethod(AsyncLogEntryType.Callback, string.Empty);
            // Passes this interactor, not the wrapped result, so the caller hands it back to
            // EndXyz.
            _callback?.Invoke(this);
            methodLogEnder?.EndMethod();
        }

        public void SignalAsyncProgress(ProgressInfo progressInfo)
        {
            IMethodEnder methodLogEnder = _logger?.BeginMethod(AsyncLogEntryType.Progress, string.Empty, progressInfo);
            (_progress as ProgressCallback)?.Invoke(this, progressInfo);
            methodLogEnder?.EndMethod();
        }

        public void SignalAsyncProgress<T>(ProgressInfo<T> progressInfo)
        {
            IMethodEnder methodLogEnder = _logger?.BeginMethod(AsyncLogEntryType.Progress, string.Empty, progressInfo);
            (_progress as ProgressCallback<T>)?.Invoke(this, progressInfo);
            methodLogEnder?.EndMethod();
        }

        #endregion

        #region Begin

        public void BeginXyzA(Func<AsyncCallback, object, IAsyncResult> begin, AsyncCallback callback, object asyncState)
        {
            // The wrapped Begin… always gets OnCompleted as its callback, so completion passes
            // through this interactor first. Begin receives the delegate itself so that the log
            // can show its method name.
            Begin(begin, () => begin(OnCompleted, asyncState));
        }

        public void BeginXyzA<T1>(Func<T1, AsyncCallback, object, IAsyncResult> begin, T1 arg1, AsyncCallback callback, object asyncState)
        {
            // The result of CheckArgument replaces the argument before both the wrapped call and
            // the log entry.
            arg1 = CheckArgument(arg1);
            // Arguments after the lambda go into Begin's params array for the log entry only.
            Begin(begin, () => begin(arg1, OnCompleted, asyncState), arg1);
        }

        public void BeginXyzA<T1, T2>(Func<T1, T2, AsyncCallback, object, IAsyncResult> begin, T1 arg1, T2 arg2, AsyncCallback callback, object asyncState)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            Begin(begin, () => begin(arg1, arg2, OnCompleted, asyncState), arg1, arg2);
        }

        public void BeginXyzA<T1, T2, T3>(Func<T1, T2, T3, AsyncCallback, object, IAsyncResult> begin, T1 arg1, T2 arg2, T3 arg3, AsyncCallback callback, object asyncState)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            Begin(begin, () => begin(arg1, arg2, arg3, OnCompleted, asyncState), arg1, arg2, arg3);
        }

        public void BeginXyzA<T1, T2, T3, T4>(Func<T1, T2, T3, T4, AsyncCallback, object, IAsyncResult> begin, T1 arg1, T2 arg2, T3 arg3, T4 arg4, AsyncCallback callback, object asyncState)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            arg4 = CheckArgument(arg4);
            Begin(begin, () => begin(arg1, arg2, arg3, arg4, OnCompleted, asyncState), arg1, arg2, arg3, arg4);
        }

        public void BeginXyzPa(Func<ProgressCallback, AsyncCallback, object, IAsyncResult> begin, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // OwnProgress returns null when the caller gave none, so the wrapped object also sees
            // no progress callback.
            Begin(begin, () => begin(OwnProgress(progress), OnCompleted, asyncState));
        }

        public void BeginXyzPa<T1>(Func<T1, ProgressCallback, AsyncCallback, object, IAsyncResult> begin, T1 arg1, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            arg1 = CheckArgument(arg1);
            Begin(begin, () => begin(arg1, OwnProgress(progress), OnCompleted, asyncState), arg1);
        }

        public void BeginXyzPa<T1, T2>(Func<T1, T2, ProgressCallback, AsyncCallback, object, IAsyncResult> begin, T1 arg1, T2 arg2, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            Begin(begin, () => begin(arg1, arg2, OwnProgress(progress), OnCompleted, asyncState), arg1, arg2);
        }

        public void BeginXyzPa<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(Func<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, ProgressCallback, AsyncCallback, object, IAsyncResult> begin,
            T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8, T9 arg9, T10 arg10, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            arg4 = CheckArgument(arg4);
            arg5 = CheckArgument(arg5);
            arg6 = CheckArgument(arg6);
            arg7 = CheckArgument(arg7);
            arg8 = CheckArgument(arg8);
            arg9 = CheckArgument(arg9);
            arg10 = CheckArgument(arg10);
            // Same pattern as the shorter overloads, spread over ten checked arguments.
            Begin(begin, () => begin(arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, OwnProgress(progress), OnCompleted, asyncState),
                arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10);
        }

        public void BeginXyzPga<T1, TProgress>(Func<T1, ProgressCallback<TProgress>, AsyncCallback, object, IAsyncResult> begin, T1 arg1, ProgressCallback<TProgress> progress, AsyncCallback callback, object asyncState)
        {
            arg1 = CheckArgument(arg1);
            Begin(begin, () => begin(arg1, OwnProgress(progress), OnCompleted, asyncState), arg1);
        }

        public void BeginXyzPga<T1, T2, TProgress>(Func<T1, T2, ProgressCallback<TProgress>, AsyncCallback, object, IAsyncResult> begin, T1 arg1, T2 arg2, ProgressCallback<TProgress> progress, AsyncCallback callback, object asyncState)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            Begin(begin, () => begin(arg1, arg2, OwnProgress(progress), OnCompleted, asyncState), arg1, arg2);
        }

        public void BeginXyzApa<T1>(Func<T1, AbortCallback, ProgressCallback, AsyncCallback, object, IAsyncResult> begin, T1 arg1, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            arg1 = CheckArgument(arg1);
            // The caller's abort callback is wrapped together with this interactor's ID and
            // interface name; a null callback stays null.
            AbortCallback ownAbortCallback = abortCallback == null
                ? null
                : new AbortCallback(new AbortCallbackInteractor(_infrastructureService, InteractorId, InterfaceName, abortCallback).AbortCallback);
            Begin(begin, () => begin(arg1, ownAbortCallback, OwnProgress(progress), OnCompleted, asyncState), arg1);
        }

        public void BeginXyzPsa<T1>(Func<T1, ProgressCallback, SubscriptionCallback, AsyncCallback, object, IAsyncResult> begin, T1 arg1, ProgressCallback progress, SubscriptionCallback subscriptionCallback, AsyncCallback callback, object asyncState)
        {
            arg1 = CheckArgument(arg1);
            // Same wrapping as the abort callback, applied to the subscription callback.
            SubscriptionCallback ownSubscriptionCallback = subscriptionCallback == null
                ? null
                : new SubscriptionCallback(new SubscriptionCallbackInteractor(_infrastructureService, InteractorId, InterfaceName, subscriptionCallback).SubscriptionCallback);
            Begin(begin, () => begin(arg1, OwnProgress(progress), ownSubscriptionCallback, OnCompleted, asyncState), arg1);
        }

        #endregion

        #region End and Cancel

        public void EndXyz(Action<IAsyncResult> end)
        {
            // Adapts a void End… to the shared End<object>; hasResult false makes the log entry
            // carry no return value.
            End<object>(end, asyncResult => { end(asyncResult); return null; }, false);
        }

        public TResult EndXyz<TResult>(Func<IAsyncResult, TResult> end)
        {
            // hasResult true makes the returned value part of the log entry.
            return End(end, end, true);
        }

        public void CancelXyz(Action<IAsyncResult> cancel)
        {
            IMethodEnder methodLogEnder = _logger?.BeginMethod(AsyncLogEntryType.AsyncMethodExternal, cancel.Method.Name);
            try
            {
                // Cancel… gets the wrapped object's result, not this interactor.
                cancel(WrappedAsyncResult);
            }
            catch (Exception exception)
            {
                methodLogEnder?.ReportException(exception);
                // Rethrown with the original stack; EndMethod is not reached on this path.
                throw;
            }
            methodLogEnder?.EndMethod();
        }

        #endregion

        /// <summary>
        /// Read under the lock so that a value stored by OnCompleted on another thread is seen
        /// here.
        /// </summary>
        private IAsyncResult WrappedAsyncResult
        {
            get
            {
                lock (_asyncResultLock)
                {
                    return _wrappedAsyncResult;
                }
            }
        }

        /// <summary>
        /// Logs the begin, calls the wrapped Begin… method and keeps its <see cref="IAsyncResult"/>, unless the completion callback
        /// has already brought it.
        /// </summary>
        private void Begin(Delegate begin, Func<IAsyncResult> call, params object[] arguments)
        {
            // Logged before the call, with the already checked arguments.
            IMethodEnder methodLogEnder = _logger?.BeginMethod(AsyncLogEntryType.AsyncMethodExternal, begin.Method.Name, arguments);

            IAsyncResult wrappedAsyncResult;
            try
            {
                // The wrapped object may complete synchronously and run OnCompleted before this
                // returns.
                wrappedAsyncResult = call();
            }
            catch (Exception exception)
            {
                methodLogEnder?.ReportException(exception);
                throw;
            }

            lock (_asyncResultLock)
            {
                // Keeps the first value. For example, if OnCompleted already stored result R
                // during call(), R stays, whatever call() returned.
                if (_wrappedAsyncResult == null)
                {
                    _wrappedAsyncResult = wrappedAsyncResult;
                }
            }

            // Reached only when call() succeeded, after the wrapped result has been stored.
            methodLogEnder?.EndMethod();
        }

        private TResult End<TResult>(Delegate end, Func<IAsyncResult, TResult> call, bool hasResult)
        {
            IMethodEnder methodLogEnder = _logger?.BeginMethod(AsyncLogEntryType.AsyncMethodInternal, end.Method.Name);

            TResult result;
            try
            {
                // CheckResult is applied before the value is logged and returned.
                result = CheckResult(call(WrappedAsyncResult));
            }
            catch (Exception exception)
            {
                methodLogEnder?.ReportException(exception);
                throw;
            }

            if (hasResult)
            {
                methodLogEnder?.EndMethod(result);
            }
            else
            {
                methodLogEnder?.EndMethod();
            }

            return result;
        }

        private ProgressCallback OwnProgress(ProgressCallback progress)
        {
            // The new delegate is bound to this interactor's OnProgress; the caller's delegate is
            // reached only through _progress.
            return progress == null ? null : new ProgressCallback(OnProgress);
        }

        private ProgressCallback<TProgress> OwnProgress<TProgress>(ProgressCallback<TProgress> progress)
        {
            return progress == null ? null : new ProgressCallback<TProgress>(OnProgress<TProgress>);
        }

        #region Callbacks of the wrapped object (its own thread)

        private void OnProgress(IAsyncResult asyncResult, ProgressInfo progressInfo)
        {
            // Only queues a job; the caller's progress runs later on the invoke job thread via
            // SignalAsyncProgress.
            _infrastructureService.InvokeJobHandler.AddAsyncProgressJob(this, progressInfo);
        }

        private void OnProgress<TProgress>(IAsyncResult asyncResult, ProgressInfo<TProgress> progressInfo)
        {
            _infrastructureService.InvokeJobHandler.AddAsyncProgressJob(this, progressInfo);
        }

        /// <summary>
        /// Stores the result, marks completion and sets the event under one lock. A thread woken by
        /// the event can therefore call EndXyz before the caller's callback runs.
        /// </summary>
        private void OnCompleted(IAsyncResult asyncResult)
        {
            lock (_asyncResultLock)
            {
                if (_wrappedAsyncResult == null)
                {
                    _wrappedAsyncResult = asyncResult;
                }

                _isCompleted = true;
                if (!_isDisposed)
                {
                    _completedEvent.Set();
                }
            }

            // Queued outside the lock, so the job handler is never called while the lock is held.
            _infrastructureService.InvokeJobHandler.AddAsyncCallbackJob(this);
        }

        #endregion
    }

    /// <summary>
    /// An <see cref="AsyncCallInteractor"/> whose caller gets typed progress.
    /// </summary>
    internal class AsyncCallInteractor<T> : AsyncCallInteractor where T : class
    {
        /// <summary>
        /// Differs from the base only in accepting a ProgressCallback&lt;T&gt;, which reaches the
        /// shared constructor as a Delegate.
        /// </summary>
        internal AsyncCallInteractor(IInfrastructureService infrastructureService, InteractorBase caller, ProgressCallback<T> progress, AsyncCallback callback, object asyncState)
            : base(infrastructureService, caller, progress, callback, asyncState)
        {
        }
    }
}
