/*
 * Tests that events raised by the fake reach every handler the frame attached, in the order they
 * were attached, on the thread named "Interaction Manager Event Invoker", with event data cloned
 * rather than shared. They also check that one handler throwing does not stop the handlers after
 * it or later events.
 */
using System;
using Cynorix.Dtm;
using Cynorix.InteractionManagement.Tests.Fakes;
using Xunit;

namespace Cynorix.InteractionManagement.Tests
{
    public class EventTests
    {
        [Fact]
        public void DtmEventReachesEveryFrameHandlerOnTheInvokerThreadWithDataCloned()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                var probe = new CallbackProbe(2);
                // Two handlers, so the probe expects two hits from one event.
                dtm.ActiveTypeChanged += (tag, newType) => probe.Hit("first", newType);
                dtm.ActiveTypeChanged += (tag, newType) => probe.Hit("second", newType);
                var sent = new NamedTypeInfo { Name = "Type 2" };

                fake.RaiseActiveTypeChanged(sent);

                probe.AssertArrivedOnInvoker();
                Assert.Equal(new[] { "first", "second" }, probe.Names);
                Assert.All(probe.Values, value =>
                {
                    // Each handler gets its own copy: not the sent object, yet with equal
                    // contents.
                    Assert.NotSame(sent, value);
                    Assert.Equal("Type 2", Assert.IsType<NamedTypeInfo>(value).Name);
                });
            });
        }

        [Fact]
        public void HandlerThatThrowsDoesNotStopTheOthers()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                var probe = new CallbackProbe(2);
                // The throwing handler is attached first, so the second handler runs only if the
                // manager goes on past the exception.
                dtm.CommunicationInProgressChanged += (tag, isCommunicating) => throw new InvalidOperationException("Handler fails.");
                dtm.CommunicationInProgressChanged += (tag, isCommunicating) => probe.Hit("handled", isCommunicating);

                fake.RaiseCommunicationInProgressChanged(true);
                fake.RaiseCommunicationInProgressChanged(false);

                probe.AssertArrivedOnInvoker();
                // Both events arrive in the order raised, so the exception in the first one did
                // not stop the second.
                Assert.Equal(new object[] { true, false }, probe.Values);
            });
        }
    }
}
