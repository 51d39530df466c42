/*
 * Stands in for a DTM so tests can load it through the interaction manager and inspect what it was
 * handed. Init, InitData, EnableCommunication and Run store their arguments or a count in public
 * fields. The Begin methods run on threads started by FakeAsyncResult.Run, and the End methods
 * block on that result and rethrow an exception stored as its result. A test sets Fault, EndError
 * or CompletesBeforeBeginReturns before the call to steer how ActiveType, configuration and
 * stopping communication behave.
 */
using System;
using System.Runtime.Serialization;
using System.Threading;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Frame;
using Cynorix.Frame.Storage;

namespace Cynorix.InteractionManagement.Tests.Fakes
{
    /// <summary>
    /// A DTM that the tests load through the interaction manager; what it is handed is kept for the tests to see.
    /// </summary>
    public class FakeDtm : IDtm
    {
        /// <summary>
        /// Set by every constructor call, so after a load the test reaches the instance the manager
        /// created; a later construction overwrites it.
        /// </summary>
        public static FakeDtm LastCreated;

        public FakeDtm()
        {
            LastCreated = this;
        }

        public event ActiveTypeChangedEventHandler ActiveTypeChanged;
        public event CommunicationInProgressChangedEventHandler CommunicationInProgressChanged;
        public event OnlineStateChangedEventHandler OnlineStateChanged;
        public event DeviceTypeCheckFinishedEventHandler DeviceTypeCheckFinished;

        public string RootPath;
        public IFrame Frame;
        public ICommunicationChannelProxy Channel;
        public Exception EndError;
        public UserInfo User;
        public IDataset Dataset;
        public IDtmRoleAccess RoleAccess;
        public int RunCount;

        /// <summary>Thrown by the ActiveType getter when set.</summary>
        public Exception Fault;

        /// <summary>When set, BeginStopCommunication completes and calls back before it returns, and returns only once
        /// EndStopCommunication has been called (or after 5 s).</summary>
        public bool CompletesBeforeBeginReturns;
        /// <summary>
        /// Written by BeginStopCommunication in its blocking mode: true when EndStopCommunication
        /// was called within the 5000 ms wait, false when the wait timed out.
        /// </summary>
        public bool StopEndedBeforeBeginReturned;
        /// <summary>
        /// The IAsyncResult that EndStopCommunication last received, for comparing with the one
        /// Begin returned.
        /// </summary>
        public IAsyncResult StopEndResult;
        /// <summary>
        /// Signalled by EndStopCommunication and waited on by BeginStopCommunication in its
        /// blocking mode.
        /// </summary>
        private readonly ManualResetEvent _stopEnded = new ManualResetEvent(false);
        private TypeInfo _activeType;

        /// <summary>
        /// True while any of the four events has at least one subscriber, so a test can check that
        /// the manager attached or detached its handlers.
        /// </summary>
        public bool HasEventHandlers => ActiveTypeChanged != null || CommunicationInProgressChanged != null
            || OnlineStateChanged != null || DeviceTypeCheckFinished != null;

        public IDtmInformation DtmInformation { get; set; }
        public IDtmUiMessaging DtmUiMessaging { get; set; }
        public IHardwareInformation HardwareInformation => null;
        public IOnlineOperation OnlineOperations { get; set; }
        public IPorts Ports => null;
        public IDtmMessaging DtmMessaging { get; set; }
        public IInstanceCustomConfiguration InstanceCustomConfiguration => null;
        public IDeviceCustomConfiguration DeviceCustomConfiguration => null;
        public IChannels Channels => null;
        public IDeviceData DeviceData => null;
        public IInstanceData InstanceData => null;
        public IFunction Functions => null;
        public ICommandFunction CommandFunction => null;
        public INetworkData NetworkData => null;
        public IProcessData ProcessData => null;
        public IProcessImage ProcessImage => null;
        public IChildDtmEvents ChildDtmEvents => null;
        public Version CynorixVersion => new Version(4, 0);
        public Guid DtmSystemTag { get; private set; }
        public string DtmSystemGuiLabel { get; set; } = "Fake device";
        public TypeInfo ActiveType
        {
            // A set Fault is thrown on each read while the setter still stores the type, so a test
            // can make reading the active type fail.
            get => Fault != null ? throw Fault : _activeType;
            set => _activeType = value;
        }
        public TraceEventType TraceLevel { get; set; }
        public IComparison Comparison => null;
        public INetworkInfoValidation NetworkInfoValidation => null;
        public IReporting Reporting => null;

        public void Init(string dtmRootPath, string dtmInitData, Guid systemTag, UserInfo userInfo, IFrame frame)
        {
            RootPath = dtmRootPath;
            DtmSystemTag = systemTag;
            User = userInfo;
            Frame = frame;
        }

        public void InitData(Guid typeId, IDataset dataset) => Dataset = dataset;
        public void LoadData(Guid newDtmDeviceTypeId, IDataset dataset) { }
        public void LoadData(IDataset dataset, bool isCloned, CynorixList<ChangedTopologyNodes> newChildTopology) { }
        /// <summary>
        /// Counts calls so a test can see how many times Run reached the DTM.
        /// </summary>
        public void Run() => RunCount++;

        public void EnableCommunication(ICommunicationChannelProxy parentCommunicationChannel, ConnectMode onlineConnectMode)
        {
            Channel = parentCommunicationChannel;
        }

        public void DisableCommunication()
        {
            // Throws on each call, so a test can see how the manager handles a failing
            // DisableCommunication.
            throw new InvalidOperationException("Communication is not enabled.");
        }

        public IDtmRoleAccess GetDtmRoleAccess(Guid roleId) => RoleAccess;

        /// <summary>Reports progress twice and completes.</summary>
        public IAsyncResult BeginConfiguration(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Both progress reports and the return of EndError happen on the new thread. As the
            // work's result, a non-null EndError is what EndConfiguration later rethrows, and null
            // lets it return normally.
            return FakeAsyncResult.Run(callback, asyncState, result =>
            {
                progress?.Invoke(result, new ProgressInfo());
                progress?.Invoke(result, new ProgressInfo());
                return EndError;
            });
        }

        public void EndConfiguration(IAsyncResult asyncResult) => FakeAsyncResult.End<object>(asyncResult);

        /// <summary>Completes the last BeginRelease, which calls back only when this is called.</summary>
        public Action CallBackRelease;

        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Passing no callback to Run lets the result complete on its own thread without
            // calling back. The caller's callback is stored and runs only when a test invokes
            // CallBackRelease, on the test's thread.
            FakeAsyncResult done = FakeAsyncResult.Run(null, asyncState, result => null);
            CallBackRelease = () => callback(done);
            return done;
        }

        public void EndRelease(IAsyncResult asyncResult) => FakeAsyncResult.End<object>(asyncResult);

        public IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            if (!CompletesBeforeBeginReturns)
            {
                return FakeAsyncResult.Run(callback, asyncState, result => null);
            }
            FakeAsyncResult done = FakeAsyncResult.Run(null, asyncState, result => null);
            // Blocks until the worker has completed the result, so the callback below sees
            // IsCompleted true and an End call inside it does not wait.
            done.AsyncWaitHandle.WaitOne();
            // The callback runs on the thread that called Begin, before Begin returns.
            callback?.Invoke(done);
            // Waits up to 5000 ms for EndStopCommunication, so the flag tells whether the caller
            // ended the operation from within the callback rather than after Begin returned.
            StopEndedBeforeBeginReturned = _stopEnded.WaitOne(5000);
            return done;
        }

        public void EndStopCommunication(IAsyncResult asyncResult)
        {
            StopEndResult = asyncResult;
            FakeAsyncResult.End<object>(asyncResult);
            _stopEnded.Set();
        }

        /// <summary>
        /// Both raisers pass DtmSystemTag as the sender id; it is set by Init and is Guid.Empty
        /// before Init.
        /// </summary>
        public void RaiseCommunicationInProgressChanged(bool isCommunicating)
            => CommunicationInProgressChanged?.Invoke(DtmSystemTag, isCommunicating);

        public void RaiseActiveTypeChanged(TypeInfo newType) => ActiveTypeChanged?.Invoke(DtmSystemTag, newType);
    }

    /// <summary>
    /// Implements IOnlineOperation with no members, as an object a test can assign to
    /// OnlineOperations.
    /// </summary>
    public sealed class FakeOnlineOperation : IOnlineOperation
    {
    }

    /// <summary>
    /// Role access whose data views are all null and whose Dispose does nothing; a test can assign
    /// it to RoleAccess so that GetDtmRoleAccess returns it.
    /// </summary>
    public sealed class FakeRoleAccess : IDtmRoleAccess
    {
        public IDeviceData DeviceData => null;
        public IInstanceData InstanceData => null;
        public IFunction Functions => null;
        public ICommandFunction CommandFunction => null;
        public INetworkData NetworkData => null;
        public IProcessData ProcessData => null;
        public IComparison Comparison => null;
        public IReporting Reporting => null;
        public void Dispose() { }
    }

    /// <summary>A CYNORIX data type with content, to tell a clone from the original.</summary>
    [DataContract]
    public class NamedTypeInfo : TypeInfo
    {
        /// <summary>
        /// The DataMember attribute puts Name into the data contract, so a contract-serialized copy
        /// keeps it.
        /// </summary>
        [DataMember] public string Name { get; set; }
    }
}
