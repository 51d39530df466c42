using System;
using System.Threading;

namespace Cynorix.InteractionManagement.Tests.Fakes
{
    /// <summary>
    /// The IAsyncResult of a fake's asynchronous operation, which runs on a thread of its own.
    /// </summary>
    internal sealed class FakeAsyncResult : IAsyncResult
    {
        private readonly ManualResetEvent _done = new ManualResetEvent(false);

        public FakeAsyncResult(object asyncState)
        {
            AsyncState = asyncState;
        }

        public object AsyncState { get; }
        public WaitHandle AsyncWaitHandle => _done;
        /// <summary>
        /// This is always false, even when the fake completes before its Begin returns.
        /// </summary>
        public bool CompletedSynchronously => false;
        public bool IsCompleted { get; private set; }
        public object Result { get; set; }

        /// <summary>Runs <paramref name="work"/> on a new thread, then completes and calls <paramref name="callback"/>.</summary>
        public static FakeAsyncResult Run(AsyncCallback callback, object asyncState, Func<FakeAsyncResult, object> work)
        {
            var result = new FakeAsyncResult(asyncState);
            new Thread(() =>
            {
                // The order matters: result, IsCompleted, wait handle, then callback. An End
                // called inside the callback therefore never blocks.
                result.Result = work(result);
                result.IsCompleted = true;
                result._done.Set();
                callback?.Invoke(result);
            }) { IsBackground = true }.Start();
            return result;
        }

        public static T End<T>(IAsyncResult asyncResult)
        {
            // Any IAsyncResult not made here throws InvalidCastException.
            var result = (FakeAsyncResult)asyncResult;
            result._done.WaitOne();
            // Work reports a failure by returning the exception; End throws it instead of
            // returning it.
            if (result.Result is Exception exception)
            {
                throw exception;
            }
            return (T)result.Result;
        }
    }
}
