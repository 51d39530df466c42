/*
 * Checks that when an event handler blocks the invoke thread, the next queued job still runs on
 * another thread. The first handler waits up to ten seconds for released, and only the second
 * handler sets it. If the second job waited behind the first, the wait would time out and leave
 * wasReleased false.
 */
using System.Threading;
using Cynorix.Dtm;
using Cynorix.InteractionManagement.Tests.Fakes;
using Xunit;

namespace Cynorix.InteractionManagement.Tests
{
    public class WatchdogTests
    {
        [Fact]
        public void BlockedInvokeThreadIsRelievedByRunningTheNextJobElsewhere()
        {
            using (InteractionManager manager = Loading.CreateManager())
            {
                IDtm dtm = Calls.LoadDtm(manager);
                try
                {
                    var released = new ManualResetEvent(false);
                    var firstDone = new ManualResetEvent(false);
                    bool wasReleased = false;
                    Thread firstThread = null;
                    Thread secondThread = null;
                    dtm.CommunicationInProgressChanged += (tag, isCommunicating) =>
                    {
                        firstThread = Thread.CurrentThread;
                        wasReleased = released.WaitOne(10000);
                        firstDone.Set();
                    };
                    dtm.ActiveTypeChanged += (tag, newType) =>
                    {
                        secondThread = Thread.CurrentThread;
                        released.Set();
                    };

                    // The communication event is raised first, so its blocking handler holds the
                    // thread before the second job is queued.
                    FakeDtm.LastCreated.RaiseCommunicationInProgressChanged(true);
                    FakeDtm.LastCreated.RaiseActiveTypeChanged(new TypeInfo());

                    // The 15-second outer wait exceeds the 10-second inner one, so the first
                    // handler has finished before wasReleased is read.
                    Assert.True(firstDone.WaitOne(15000));
                    Assert.True(wasReleased, "The job queued behind the blocked one never ran.");
                    Assert.NotSame(firstThread, secondThread);
                }
                finally
                {
                    Calls.Release(dtm);
                }
            }
        }
    }
}
