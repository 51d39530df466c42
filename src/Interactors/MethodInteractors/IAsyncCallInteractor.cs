using System;

using Cynorix.Communication;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// Carries out an asynchronous call of a wrapped object. It is the <see cref="IAsyncResult"/> that the caller gets: the
    /// wrapped object's callbacks are queued on the invoke job handler, whose thread hands them on to the caller's delegates.
    /// </summary>
    internal interface IAsyncCallInteractor : IAsyncResult, IDisposable
    {
        /// <summary>
        /// Calls the caller's completion callback (on the invoke job thread).
        /// </summary>
        void SignalAsyncCallback();

        /// <summary>
        /// Calls the caller's progress callback (on the invoke job thread).
        /// </summary>
        void SignalAsyncProgress(ProgressInfo progressInfo);

        /// <summary>
        /// Calls the caller's typed progress callback (on the invoke job thread).
        /// </summary>
        void SignalAsyncProgress<T>(ProgressInfo<T> progressInfo);

        /// <summary>
        /// Calls begin with the checked arguments and this interactor's own completion callback.
        /// The overloads differ only in how many leading arguments they take.
        /// </summary>
        void BeginXyzA(Func<AsyncCallback, object, IAsyncResult> begin, AsyncCallback callback, object asyncState);

        void BeginXyzA<T1>(Func<T1, AsyncCallback, object, IAsyncResult> begin, T1 arg1, AsyncCallback callback, object asyncState);

        void BeginXyzA<T1, T2>(Func<T1, T2, AsyncCallback, object, IAsyncResult> begin, T1 arg1, T2 arg2, AsyncCallback callback, object asyncState);

        void BeginXyzA<T1, T2, T3>(Func<T1, T2, T3, AsyncCallback, object, IAsyncResult> begin, T1 arg1, T2 arg2, T3 arg3, AsyncCallback callback, object asyncState);

        void BeginXyzA<T1, T2, T3, T4>(Func<T1, T2, T3, T4, AsyncCallback, object, IAsyncResult> begin, T1 arg1, T2 arg2, T3 arg3, T4 arg4, AsyncCallback callback, object asyncState);

        /// <summary>
        /// These also pass this interactor's progress callback, or null when progress is null.
        /// </summary>
        void BeginXyzPa(Func<ProgressCallback, AsyncCallback, object, IAsyncResult> begin, ProgressCallback progress, AsyncCallback callback, object asyncState);

        void BeginXyzPa<T1>(Func<T1, ProgressCallback, AsyncCallback, object, IAsyncResult> begin, T1 arg1, ProgressCallback progress, AsyncCallback callback, object asyncState);

        void BeginXyzPa<T1, T2>(Func<T1, T2, ProgressCallback, AsyncCallback, object, IAsyncResult> begin, T1 arg1, T2 arg2, ProgressCallback progress, AsyncCallback callback, object asyncState);

        void BeginXyzPa<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(Func<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, ProgressCallback, AsyncCallback, object, IAsyncResult> begin,
            T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8, T9 arg9, T10 arg10, ProgressCallback progress, AsyncCallback callback, object asyncState);

        /// <summary>
        /// Same as above, but the progress is typed as ProgressCallback&lt;TProgress&gt;.
        /// </summary>
        void BeginXyzPga<T1, TProgress>(Func<T1, ProgressCallback<TProgress>, AsyncCallback, object, IAsyncResult> begin, T1 arg1, ProgressCallback<TProgress> progress, AsyncCallback callback, object asyncState);

        void BeginXyzPga<T1, T2, TProgress>(Func<T1, T2, ProgressCallback<TProgress>, AsyncCallback, object, IAsyncResult> begin, T1 arg1, T2 arg2, ProgressCallback<TProgress> progress, AsyncCallback callback, object asyncState);

        /// <summary>
        /// A non-null abort callback reaches the wrapped object wrapped in an
        /// AbortCallbackInteractor.
        /// </summary>
        void BeginXyzApa<T1>(Func<T1, AbortCallback, ProgressCallback, AsyncCallback, object, IAsyncResult> begin, T1 arg1, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState);

        /// <summary>
        /// A non-null subscription callback reaches the wrapped object wrapped in a
        /// SubscriptionCallbackInteractor.
        /// </summary>
        void BeginXyzPsa<T1>(Func<T1, ProgressCallback, SubscriptionCallback, AsyncCallback, object, IAsyncResult> begin, T1 arg1, ProgressCallback progress, SubscriptionCallback subscriptionCallback, AsyncCallback callback, object asyncState);

        /// <summary>
        /// Calls end with the wrapped object's IAsyncResult, not this one. Exceptions are logged
        /// and rethrown.
        /// </summary>
        void EndXyz(Action<IAsyncResult> end);

        TResult EndXyz<TResult>(Func<IAsyncResult, TResult> end);

        /// <summary>
        /// Calls cancel with the wrapped object's IAsyncResult. Exceptions are logged and rethrown.
        /// </summary>
        void CancelXyz(Action<IAsyncResult> cancel);
    }
}
