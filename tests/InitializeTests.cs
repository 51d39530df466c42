/*
 * Checks that IInteractionManager.Initialize records the managed thread id of its caller as the
 * user-interface thread only when told the caller is one, and that this id reaches the interactors
 * of both the DTM and the frame it is given.
 */
using System;
using System.Threading;
using Cynorix.Dtm;
using Cynorix.InteractionManagement.Interactors;
using Cynorix.InteractionManagement.Tests.Fakes;
using Xunit;

namespace Cynorix.InteractionManagement.Tests
{
    public class InitializeTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void InitializeRecordsTheCallingUiThreadForTheInteractors(bool uiThread)
        {
            using (InteractionManager manager = Loading.CreateManager())
            {
                int callerId = 0;
                // Initialize runs on a separate thread, so the recorded id can be told apart from
                // the test thread's.
                var caller = new Thread(() =>
                {
                    ((IInteractionManager)manager).Initialize(uiThread);
                    callerId = Thread.CurrentThread.ManagedThreadId;
                });
                caller.Start();
                Assert.True(caller.Join(5000));

                IDtm dtm = ((IInteractionManager)manager).LoadDtm(Loading.Info<FakeDtm>());
                try
                {
                    dtm.Init(Loading.TestFolder, null, Guid.Empty, null, new FakeFrame());
                    // With false the expected id is null, not the caller's.
                    int? expected = uiThread ? callerId : (int?)null;

                    Assert.Equal(expected, ((InteractorBase)dtm).InfrastructureService.UserInterfaceThreadId);
                    Assert.Equal(expected, ((InteractorBase)FakeDtm.LastCreated.Frame).InfrastructureService.UserInterfaceThreadId);
                }
                finally
                {
                    ((IDisposable)dtm).Dispose();
                }
            }
        }
    }
}
