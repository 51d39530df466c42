using System;
using System.Threading;
using Cynorix.Dtm;
using Xunit;

namespace Cynorix.InteractionManagement.Tests.Fakes
{
    /// <summary>
    /// What the tests do often as a frame: load a FakeDtm, see where its callback runs, release what they loaded.
    /// </summary>
    internal static class Calls
    {
        public static IDtm LoadDtm(InteractionManager manager)
        {
            // The fake is loaded through IInteractionManager, as a frame would load it.
            return ((IInteractionManager)manager).LoadDtm(Loading.Info<FakeDtm>());
        }

        /// <summary>Runs the DTM's configuration and returns the thread its completion callback ran on.</summary>
        public static Thread CallbackThread(IDtm dtm)
        {
            Thread thread = null;
            var completed = new ManualResetEvent(false);
            IAsyncResult asyncResult = dtm.BeginConfiguration(null, result =>
            {
                // The thread is stored before Set, so it is visible once WaitOne returns.
                thread = Thread.CurrentThread;
                completed.Set();
            }, null);
            Assert.True(completed.WaitOne(5000), "The completion callback did not arrive.");
            // Ending the call finishes it before the thread is handed back.
            dtm.EndConfiguration(asyncResult);
            return thread;
        }

        /// <summary>Releases every loaded object (null where loading failed), even when one of them throws.</summary>
        public static void Release(params object[] loaded)
        {
            Exception error = null;
            foreach (object interactor in loaded)
            {
                try
                {
                    (interactor as IDisposable)?.Dispose();
                }
                catch (Exception exception)
                {
                    // Only the first error is kept, and the remaining objects are still released.
                    error = error ?? exception;
                }
            }
            if (error != null)
            {
                throw new InvalidOperationException("Releasing a loaded object failed.", error);
            }
        }
    }
}
