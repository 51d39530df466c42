/*
 * Fakes the frame side that a DTM talks to: the frame with its user interface, trace, audit trail
 * and topology, plus a dataset, a communication channel and its communication and subscription
 * services. FakeFrame creates one list and hands it to its UI, trace and audit-trail parts, which
 * append a short entry per recorded call, so a test reads a single ordered log of what the DTM
 * asked the frame to do. The asynchronous members that matter run through FakeAsyncResult.Run on a
 * new thread and report progress or data from that thread before completing; the rest return null
 * or default and do nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Frame;
using Cynorix.Frame.AuditTrail;
using Cynorix.Frame.Storage;
using Cynorix.Frame.Ui;

namespace Cynorix.InteractionManagement.Tests.Fakes
{
    /// <summary>
    /// The frame that a test hands to a DTM; its parts write the calls they get into <see cref="Calls"/>.
    /// </summary>
    public sealed class FakeFrame : IFrame
    {
        /// <summary>
        /// Shared by reference with the three parts built in the constructor. Each entry is the
        /// method name, a space and the text or description; for example, ShowMessageBox("Done")
        /// adds "ShowMessageBox Done".
        /// </summary>
        public readonly List<string> Calls = new List<string>();

        public FakeFrame()
        {
            FrameUi = new FakeFrameUi(Calls);
            Trace = new FakeTrace(Calls);
            AuditTrail = new FakeAuditTrail(Calls);
        }

        public IFrameUi FrameUi { get; }
        /// <summary>
        /// Not connected to Calls, so topology calls leave no entry.
        /// </summary>
        public ITopology Topology { get; } = new FakeTopology();
        public ITrace Trace { get; }
        public IAuditTrail AuditTrail { get; }
        public IPhysicalTopology PhysicalTopology => null;
        public Version CynorixVersion => null;
        public IProcessImageValidation ProcessImageValidation => null;
    }

    public sealed class FakeTrace : ITrace
    {
        private readonly List<string> _calls;

        public FakeTrace(List<string> calls) => _calls = calls;

        /// <summary>
        /// Both overloads log only the message, so entries with and without data look the same; the
        /// event type and classification are not kept.
        /// </summary>
        public void TraceEvent(TraceEventType eventType, string classification, string message) => _calls.Add("TraceEvent " + message);
        public void TraceEvent(TraceEventType eventType, string classification, string message, params ISerializable[] data) => _calls.Add("TraceEvent " + message);
    }

    public sealed class FakeAuditTrail : IAuditTrail
    {
        private readonly List<string> _calls;

        public FakeAuditTrail(List<string> calls) => _calls = calls;

        /// <summary>
        /// Logs only the description; the notifications and the online flag are dropped.
        /// </summary>
        public void Notify(CynorixList<AuditTrailNotification> auditTrailNotifications, string description, bool isOnlineNotification)
            => _calls.Add("Notify " + description);
    }

    public sealed class FakeFrameUi : IFrameUi
    {
        private readonly List<string> _calls;

        public FakeFrameUi(List<string> calls) => _calls = calls;

        /// <summary>
        /// The only UI call that is logged, and it always answers OK.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            _calls.Add("ShowMessageBox " + messageBoxText);
            return MessageBoxResult.OK;
        }

        /// <summary>
        /// The other overloads log nothing and return default, which for MessageBoxResult is None.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption) => default;
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button) => default;
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon) => default;
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult) => default;
        /// <summary>
        /// These return null without starting anything and never call the given callback.
        /// </summary>
        public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback) => null;
        public IAsyncResult BeginOpenDtmUi(UiFunction function, AsyncCallback callback, object asyncState) => null;
        public void EndOpenDtmUi(IAsyncResult asyncResult) { }
        public IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, object asyncState) => null;
        public void EndCloseDtmUi(IAsyncResult asyncResult) { }
        public IAsyncResult BeginOpenDtmUiModal(UiFunction function, AsyncCallback callback, object asyncState) => null;
        public FunctionResult EndOpenDtmUiModal(IAsyncResult asyncResult) => null;
    }

    /// <summary>Answers BeginGetDtm with a <see cref="FakeDtmProxy"/>, on a thread of its own.</summary>
    public sealed class FakeTopology : ITopology
    {
        /// <summary>
        /// Each call completes on its own thread with a new FakeDtmProxy, so two calls give two
        /// distinct proxies; the callback runs after the result is complete.
        /// </summary>
        public IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, object asyncState)
            => FakeAsyncResult.Run(callback, asyncState, result => new FakeDtmProxy());

        /// <summary>
        /// Blocks until the worker thread has stored the proxy, then casts it.
        /// </summary>
        public IDtmProxy EndGetDtm(IAsyncResult asyncResult) => FakeAsyncResult.End<IDtmProxy>(asyncResult);

        /// <summary>
        /// Topology queries and child operations return null, Guid.Empty or nothing, without
        /// invoking callbacks.
        /// </summary>
        public ParentTopologyNodes GetParentNodes() => null;
        public ChildTopologyNodes GetChildNodes(ChannelReference channelReference) => null;
        public SiblingTopologyNodes GetSiblingNodes(SiblingFilter filter) => null;
        public CynorixList<DtmInfo> GetDtmInfoList() => null;
        public CynorixList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory) => null;
        public IAsyncResult BeginGetSupportedTypes(DtmInfo dtmInfo, ProgressCallback progress, AsyncCallback callback, object asyncState) => null;
        public CynorixList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult) => null;
        public IAsyncResult BeginAddChild(TypeInfo dtmTypeInfo, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState) => null;
        public Guid EndAddChild(IAsyncResult asyncResult) => Guid.Empty;
        public IAsyncResult BeginRepositionChild(Guid dtmSystemTagOfChildtoReposition, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState) => null;
        public void EndRepositionChild(IAsyncResult asyncResult) { }
        public IAsyncResult BeginRemoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, AsyncCallback callback, object asyncState) => null;
        public void EndRemoveChild(IAsyncResult asyncResult) { }
        public IAsyncResult BeginMoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState) => null;
        public void EndMoveChild(IAsyncResult asyncResult) { }
    }

    /// <summary>
    /// A child-DTM proxy with an empty system tag, a fixed label and no data views; Dispose does
    /// nothing.
    /// </summary>
    public sealed class FakeDtmProxy : IDtmProxy
    {
        public Guid DtmSystemTag => Guid.Empty;
        public string DtmSystemGuiLabel => "Child device";
        public TypeInfo DtmType => null;
        public IInstanceData InstanceData => null;
        public IDeviceData DeviceData => null;
        public INetworkData NetworkData => null;
        public IProcessData ProcessData => null;
        public IHardwareInformation HardwareInformation => null;
        public IComparison Comparison => null;
        public IReporting Reporting => null;
        public IPorts Ports => null;
        public IDtmMessaging DtmMessaging => null;
        public IDtmProxyRoleAccess GetDtmProxyRoleAccess(Guid roleId) => null;
        public void Dispose() { }
    }

    /// <summary>
    /// A dataset that logs StartTransaction into the list it is given, and grants every lock.
    /// Passing a FakeFrame's Calls puts dataset and frame calls into one order.
    /// </summary>
    public sealed class FakeDataset : IDataset
    {
        private readonly List<string> _calls;

        public FakeDataset(List<string> calls) => _calls = calls;

        public event TransactionStartedEventHandler TransactionStarted;
        /// <summary>
        /// Empty accessors drop every handler, so only TransactionStarted keeps subscribers.
        /// </summary>
        public event TransactionCommittedEventHandler TransactionCommitted { add { } remove { } }
        public event TransactionClosedEventHandler TransactionClosed { add { } remove { } }

        /// <summary>
        /// Number of subscribed TransactionStarted handlers, 0 when there are none; for example,
        /// two subscriptions and one removal give 1.
        /// </summary>
        public int StartedHandlers => TransactionStarted?.GetInvocationList().Length ?? 0;
        public IDataSubsetDictionary BulkData => null;
        public IDataSubsetDictionary InstanceData => null;
        public Guid FormatId { get; set; }

        public LockResult StartTransaction()
        {
            _calls.Add("StartTransaction");
            // Always grants the lock, so callers go on as if the transaction started.
            return LockResult.Granted;
        }

        /// <summary>
        /// Commit and close change nothing and are not logged.
        /// </summary>
        public void CommitTransaction() { }
        public void CloseTransaction(bool commitData) { }
    }

    /// <summary>The communication channel a frame hands to a DTM in EnableCommunication.</summary>
    public sealed class FakeChannelProxy : ICommunicationChannelProxy
    {
        /// <summary>
        /// Kept as concrete types so a test can read Started, Cancelled and the responses; the
        /// interface properties below hand out the same instances.
        /// </summary>
        public readonly FakeCommunication FakeCommunication = new FakeCommunication();
        public readonly FakeSubscription FakeSubscription = new FakeSubscription();

        public ICommunication Communication => FakeCommunication;
        public ISubscription Subscription => FakeSubscription;
        public IScanning Scanning => null;
        public CynorixList<BusCategory> SupportedProtocols => null;
    }

    /// <summary>Runs connects and communication requests on threads of its own, reporting progress (and an abort) before completion.</summary>
    public sealed class FakeCommunication : ICommunication
    {
        /// <summary>
        /// Returned from every connect, so a test can compare it by reference with what EndConnect
        /// gave.
        /// </summary>
        public readonly ConnectResponse Response = new ConnectResponse();
        /// <summary>
        /// The same list instance is returned by every communication request, so items a test adds
        /// show up in the result.
        /// </summary>
        public readonly CynorixList<TransactionResponse> Responses = new CynorixList<TransactionResponse>();
        /// <summary>
        /// The result of the latest BeginConnect, for a test to match against the one passed to
        /// CancelConnect.
        /// </summary>
        public IAsyncResult Started;
        public IAsyncResult Cancelled;

        public IAsyncResult BeginConnect(ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // On the worker thread, one progress report comes first, then one abort message, then
            // completion with Response. The assignment to Started happens when Run returns, which
            // can be after the worker has already finished.
            return Started = FakeAsyncResult.Run(callback, asyncState, result =>
            {
                progress?.Invoke(result, new ProgressInfo());
                abortCallback?.Invoke(new AbortMessage());
                return Response;
            });
        }

        /// <summary>
        /// Only records which result was cancelled; the connect still completes normally.
        /// </summary>
        public void CancelConnect(IAsyncResult asyncResult) => Cancelled = asyncResult;

        public ConnectResponse EndConnect(IAsyncResult asyncResult) => FakeAsyncResult.End<ConnectResponse>(asyncResult);

        public IAsyncResult BeginCommunicationRequest(CynorixList<TransactionRequest> request, Guid communicationReference,
            ProgressCallback<CynorixList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            // One empty progress report, then completion with Responses.
            return FakeAsyncResult.Run(callback, asyncState, result =>
            {
                progress?.Invoke(result, new ProgressInfo<CynorixList<TransactionResponse>>());
                return Responses;
            });
        }

        public void CancelCommunicationRequest(IAsyncResult asyncResult) { }

        public CynorixList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
            => FakeAsyncResult.End<CynorixList<TransactionResponse>>(asyncResult);

        /// <summary>
        /// Disconnect returns null and never calls back.
        /// </summary>
        public IAsyncResult BeginDisconnect(DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState) => null;
        public DisconnectResponse EndDisconnect(IAsyncResult asyncResult) => null;
    }

    /// <summary>Runs a subscription on a thread of its own, sending one transaction response before completion.</summary>
    public sealed class FakeSubscription : ISubscription
    {
        public readonly SubscribeResponse Response = new SubscribeResponse();

        public IAsyncResult BeginSubscriptionInitialization(SubscribeRequest request, ProgressCallback progress, SubscriptionCallback subscriptionCallback,
            AsyncCallback callback, object asyncState)
        {
            // The subscription callback gets one new TransactionResponse on the worker thread
            // before the result completes, so it always comes before the AsyncCallback.
            return FakeAsyncResult.Run(callback, asyncState, result =>
            {
                subscriptionCallback?.Invoke(new TransactionResponse());
                return Response;
            });
        }

        /// <summary>
        /// Blocks until completion and returns the shared Response.
        /// </summary>
        public SubscribeResponse EndSubscriptionInitialization(IAsyncResult asyncResult) => FakeAsyncResult.End<SubscribeResponse>(asyncResult);

        /// <summary>
        /// Termination returns null without calling back.
        /// </summary>
        public IAsyncResult BeginSubscriptionTermination(UnsubscribeRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState) => null;
        public UnsubscribeResponse EndSubscriptionTermination(IAsyncResult asyncResult) => null;
    }
}
