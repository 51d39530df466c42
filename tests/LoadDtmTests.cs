using System;
using System.Threading;
using Cynorix.Dtm;
using Cynorix.InteractionManagement.Tests.Fakes;
using Xunit;

namespace Cynorix.InteractionManagement.Tests
{
    public class LoadDtmTests
    {
        [Fact]
        public void LoadedDtmAnswersThroughItsInteractors()
        {
            using (InteractionManager manager = Loading.CreateManager())
            {
                IDtm dtm = ((IInteractionManager)manager).LoadDtm(Loading.Info<FakeDtm>());
                try
                {
                    Assert.IsNotType<FakeDtm>(dtm);
                    Assert.Equal("Fake device", dtm.DtmSystemGuiLabel);

                    var completed = new ManualResetEvent(false);
                    string callbackThread = null;
                    IAsyncResult callbackResult = null;
                    IAsyncResult asyncResult = dtm.BeginConfiguration(null, result =>
                    {
                        callbackThread = Thread.CurrentThread.Name;
                        callbackResult = result;
                        completed.Set();
                    }, "state");

                    Assert.True(completed.WaitOne(5000));
                    dtm.EndConfiguration(asyncResult);
                    Assert.Same(asyncResult, callbackResult);
                    Assert.Equal("state", asyncResult.AsyncState);
                    Assert.Equal("Interaction Manager Event Invoker", callbackThread);
                }
                finally
                {
                    ((IDisposable)dtm).Dispose();
                }
            }
        }
    }
}
