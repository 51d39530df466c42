/*
 * Tests that asynchronous Begin/End calls passing through the interaction manager deliver their
 * progress, abort, subscription and completion callbacks on the thread named "Interaction Manager
 * Event Invoker", and that each callback gets the IAsyncResult the Begin call returned. They also
 * check that End hands back the results or errors of the other side. Each test runs inside
 * LoadedDtm.Run, which supplies the object under test and the fake behind it. A CallbackProbe is
 * built with the number of hits the test expects, and its AssertArrivedOnInvoker waits for that
 * count, so it must come before Names or Values are read, because those only copy what has arrived
 * so far.
 */
using System;
using Cynorix.Communication;
using Cynorix.Frame;
using Cynorix.InteractionManagement.Interactors;
using Cynorix.InteractionManagement.Tests.Fakes;
using Xunit;

namespace Cynorix.InteractionManagement.Tests
{
    public class AsyncCallTests
    {
        [Fact]
        public void ProgressAndCompletionReachTheFrameOnTheInvokerThread()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                // Three hits are expected, two progress reports and one completion; the probe's
                // wait ends only when the third arrives.
                var probe = new CallbackProbe(3);

                // The lambdas only record the call, so nothing can throw on the invoker thread and
                // hide a failure.
                IAsyncResult asyncResult = dtm.BeginConfiguration(
                    (result, progress) => probe.Hit("progress", result), result => probe.Hit("completed", result), "state");

                probe.AssertArrivedOnInvoker();
                Assert.Equal(new[] { "progress", "progress", "completed" }, probe.Names);
                // Progress and completion both carry the IAsyncResult this Begin returned, not one
                // made by the fake.
                Assert.All(probe.Values, value => Assert.Same(asyncResult, value));
                // The state object given to Begin must come back unchanged as AsyncState.
                Assert.Equal("state", asyncResult.AsyncState);
                Assert.True(asyncResult.IsCompleted);
                dtm.EndConfiguration(asyncResult);
            });
        }

        [Fact]
        public void EndReturnsAnInterfaceResultWrapped()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                // Here the call runs the other way: after Init with a FakeFrame, the fake reaches
                // the frame's topology through fake.Frame, so BeginGetDtm goes from the object's
                // side through the manager.
                dtm.Init(Loading.TestFolder, null, Guid.Empty, null, new FakeFrame());
                ITopology topology = fake.Frame.Topology;
                var probe = new CallbackProbe(1);

                IAsyncResult asyncResult = topology.BeginGetDtm(Guid.Empty, result => probe.Hit("completed", result), null);

                probe.AssertArrivedOnInvoker();
                Assert.Same(asyncResult, probe.Values[0]);
                // EndGetDtm must return the proxy wrapped in a DtmProxyInteractor, not the frame's
                // own object; the label check shows the wrapper still reports what the frame's
                // child gave.
                IDtmProxy proxy = Assert.IsType<DtmProxyInteractor>(topology.EndGetDtm(asyncResult));
                Assert.Equal("Child device", proxy.DtmSystemGuiLabel);
            });
        }

        [Fact]
        public void AbortProgressAndCompletionOfAConnectArriveOnTheInvokerThread()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                var channel = new FakeChannelProxy();
                // fake.Channel below is the channel the fake received after this call, so it
                // stands between the fake and this FakeChannelProxy.
                dtm.EnableCommunication(channel, ConnectMode.Shared);
                ICommunication communication = fake.Channel.Communication;
                var probe = new CallbackProbe(3);

                IAsyncResult asyncResult = communication.BeginConnect(new ConnectRequest(), message => probe.Hit("abort", message),
                    (result, progress) => probe.Hit("progress", result), result => probe.Hit("completed", result), null);

                probe.AssertArrivedOnInvoker();
                // The fake reports progress, then an abort, then completion; the abort callback
                // gets an AbortMessage, not an IAsyncResult.
                Assert.Equal(new[] { "progress", "abort", "completed" }, probe.Names);
                Assert.IsType<AbortMessage>(probe.Values[1]);
                Assert.Same(asyncResult, probe.Values[2]);
                communication.CancelConnect(asyncResult);
                // Cancelled being the same object as Started shows that CancelConnect passed the
                // frame side's own async result on, not the manager's wrapper.
                Assert.Same(channel.FakeCommunication.Started, channel.FakeCommunication.Cancelled);
                // EndConnect returns the response object of the frame's fake itself, not a copy.
                Assert.Same(channel.FakeCommunication.Response, communication.EndConnect(asyncResult));
            });
        }

        [Fact]
        public void SubscriptionCallbackAndTypedProgressArriveOnTheInvokerThread()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                var frameChannel = new FakeChannelProxy();
                dtm.EnableCommunication(frameChannel, ConnectMode.Shared);
                ICommunicationChannelProxy channel = fake.Channel;
                // Two probes, because the subscription and the request complete independently and
                // their order relative to each other is not checked.
                var subscribed = new CallbackProbe(2);
                var requested = new CallbackProbe(2);

                IAsyncResult subscription = channel.Subscription.BeginSubscriptionInitialization(new SubscribeRequest(), null,
                    response => subscribed.Hit("subscription", response), result => subscribed.Hit("completed", result), null);
                IAsyncResult request = channel.Communication.BeginCommunicationRequest(new CynorixList<TransactionRequest>(), Guid.Empty,
                    (result, progress) => requested.Hit("progress", result), result => requested.Hit("completed", result), null);

                subscribed.AssertArrivedOnInvoker();
                Assert.Equal(new[] { "subscription", "completed" }, subscribed.Names);
                // The subscription callback gets the TransactionResponse, not an IAsyncResult.
                Assert.IsType<TransactionResponse>(subscribed.Values[0]);
                Assert.Same(frameChannel.FakeSubscription.Response, channel.Subscription.EndSubscriptionInitialization(subscription));
                requested.AssertArrivedOnInvoker();
                Assert.Equal(new[] { "progress", "completed" }, requested.Names);
                Assert.All(requested.Values, value => Assert.Same(request, value));
                Assert.Same(frameChannel.FakeCommunication.Responses, channel.Communication.EndCommunicationRequest(request));
            });
        }

        [Fact]
        public void EndRefusesAnAsyncResultTheManagerDidNotMake()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                // An IAsyncResult that did not come from the manager gives ArgumentException; null
                // gives ArgumentNullException.
                Assert.Throws<ArgumentException>(() => dtm.EndConfiguration(new FakeAsyncResult(null)));
                Assert.Throws<ArgumentNullException>(() => dtm.EndConfiguration(null));
            });
        }

        [Fact]
        public void ErrorOfTheDtmsEndReachesTheCaller()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                // The fake's End will throw this instance; Assert.Same below requires that the
                // manager rethrows it unwrapped.
                fake.EndError = new InvalidOperationException("Configuration failed.");
                var probe = new CallbackProbe(1);

                // A null progress callback is allowed; only the completion is awaited.
                IAsyncResult asyncResult = dtm.BeginConfiguration(null, result => probe.Hit("completed", result), null);

                probe.AssertArrivedOnInvoker();
                Assert.Same(fake.EndError, Assert.Throws<InvalidOperationException>(() => dtm.EndConfiguration(asyncResult)));
            });
        }

        /// <summary>
        /// The DTM signals its IAsyncResult before it calls back, and the frame ends the call at once.
        /// </summary>
        [Fact]
        public void CallbackOfTheDtmAfterTheFramesEndStillReachesTheFrame()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                var probe = new CallbackProbe(1);
                IAsyncResult asyncResult = dtm.BeginRelease(false, null, result => probe.Hit("completed", result), null);
                // The frame ends the call before the fake has called back.
                dtm.EndRelease(asyncResult);

                // The fake fires its completion only now, after EndRelease.
                fake.CallBackRelease();

                probe.AssertArrivedOnInvoker();
                Assert.Same(asyncResult, probe.Values[0]);
            });
        }

        /// <summary>
        /// The DTM completes before its Begin… returns, and the frame ends the call in its callback: End must use the IAsyncResult
        /// that came with the DTM's completion.
        /// </summary>
        [Fact]
        public void EndInTheCallbackWorksBeforeTheDtmsBeginHasReturned()
        {
            LoadedDtm.Run((dtm, fake) =>
            {
                // The fake calls its completion from inside its own Begin.
                fake.CompletesBeforeBeginReturns = true;
                var probe = new CallbackProbe(1);

                dtm.BeginStopCommunication(null, result =>
                {
                    // Record.Exception gives null when End succeeded, and that null is what the
                    // probe stores.
                    probe.Hit("ended", Record.Exception(() => dtm.EndStopCommunication(result)));
                }, null);

                probe.AssertArrivedOnInvoker();
                Assert.Null(probe.Values[0]);
                // The fake's End ran while its Begin was still running, with the fake's own
                // FakeAsyncResult, so the manager took it from the completion and not from Begin's
                // return value.
                Assert.True(fake.StopEndedBeforeBeginReturned);
                Assert.IsType<FakeAsyncResult>(fake.StopEndResult);
            });
        }
    }
}
