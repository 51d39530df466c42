/*
 * Checks the calls a loaded DTM makes back into its frame. Each frame object the DTM is given, and
 * each object reachable from it, arrives wrapped in its own interactor type, and calls through
 * those wrappers reach the frame objects in their order. A second test checks that a dataset
 * handed in twice is wrapped once, and that releasing the DTM removes the handler it had
 * registered on that dataset.
 */
using System;
using System.Collections.Generic;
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
                // The frame goes in through Init, the dataset through InitData and the channel
                // through EnableCommunication; only after all three calls does the DTM hold every
                // wrapped object the asserts below read.
                dtm.Init(Loading.TestFolder, null, Guid.Empty, null, frame);
                // The dataset shares the frame's Calls list, so its StartTransaction lands in the
                // same ordered record as the frame's own calls.
                dtm.InitData(Guid.Empty, new FakeDataset(frame.Calls));
                dtm.EnableCommunication(new FakeChannelProxy(), ConnectMode.Exclusive);

                IFrame seen = Assert.IsType<FrameInteractor>(fake.Frame);
                ITrace trace = Assert.IsType<TraceInteractor>(seen.Trace);
                // Reading Trace a second time must give the same interactor, not a fresh wrapper.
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

        [Fact]
        public void ReleasedDtmNoLongerHearsTheFramesDataset()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                var dataset = new FakeDataset(new List<string>());
                dtm.InitData(Guid.Empty, dataset);
                IDataset seen = fake.Dataset;
                dtm.InitData(Guid.Empty, dataset);

                Assert.Same(seen, fake.Dataset);
                // Handing in the same dataset twice must leave one wrapper and one handler
                // registration on it; Dispose then removes that registration.
                Assert.Equal(1, dataset.StartedHandlers);
                ((IDisposable)dtm).Dispose();
                Assert.Equal(0, dataset.StartedHandlers);
            });
        }
    }
}
