using System;
using System.Windows;
using Cynorix.Communication;
using Cynorix.Frame;
using Cynorix.Frame.AuditTrail;
using Cynorix.Frame.Storage;
using Cynorix.InteractionManagement.Interactors;
using Cynorix.InteractionManagement.Tests.Fakes;
using Xunit;

namespace Cynorix.InteractionManagement.Tests
{
    public class FrameCallbackTests
    {
        [Fact]
        public void DtmCallsTheFrameThroughInteractors()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                var frame = new FakeFrame();
                dtm.Init(Loading.TestFolder, null, Guid.Empty, null, frame);
                dtm.InitData(Guid.Empty, new FakeDataset(frame.Calls));
                dtm.EnableCommunication(new FakeChannelProxy(), ConnectMode.Exclusive);

                IFrame seen = Assert.IsType<FrameInteractor>(fake.Frame);
                ITrace trace = Assert.IsType<TraceInteractor>(seen.Trace);
                Assert.Same(trace, seen.Trace);
                trace.TraceEvent(TraceEventType.Information, "test", "traced");
                Assert.Equal(MessageBoxResult.OK, Assert.IsType<FrameUiInteractor>(seen.FrameUi).ShowMessageBox("asked"));
                Assert.IsType<AuditTrailInteractor>(seen.AuditTrail).Notify(new CynorixList<AuditTrailNotification>(), "audited", false);
                Assert.Equal(LockResult.Granted, Assert.IsType<DatasetInteractor>(fake.Dataset).StartTransaction());
                Assert.IsType<CommunicationInteractor>(Assert.IsType<CommunicationChannelProxyInteractor>(fake.Channel).Communication);
                Assert.IsType<SubscriptionInteractor>(fake.Channel.Subscription);

                Assert.Equal(new[] { "TraceEvent traced", "ShowMessageBox asked", "Notify audited", "StartTransaction" }, frame.Calls);
            });
        }
    }
}
