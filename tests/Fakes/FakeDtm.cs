using System;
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

        public IDtmInformation DtmInformation { get; set; }
        public IDtmUiMessaging DtmUiMessaging { get; set; }
        public IHardwareInformation HardwareInformation => null;
        public IOnlineOperation OnlineOperations => null;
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
        public TypeInfo ActiveType { get; set; }
        public TraceEventType TraceLevel { get; set; }
        public IComparison Comparison => null;
        public INetworkInfoValidation NetworkInfoValidation => null;
        public IReporting Reporting => null;

        public void Init(string dtmRootPath, string dtmInitData, Guid systemTag, UserInfo userInfo, IFrame frame)
        {
            RootPath = dtmRootPath;
            DtmSystemTag = systemTag;
            Frame = frame;
        }

        public void InitData(Guid typeId, IDataset dataset) { }
        public void LoadData(Guid newDtmDeviceTypeId, IDataset dataset) { }
        public void LoadData(IDataset dataset, bool isCloned, CynorixList<ChangedTopologyNodes> newChildTopology) { }
        public void Run() { }

        public void EnableCommunication(ICommunicationChannelProxy parentCommunicationChannel, ConnectMode onlineConnectMode)
        {
            Channel = parentCommunicationChannel;
        }

        public void DisableCommunication()
        {
            throw new InvalidOperationException("Communication is not enabled.");
        }

        public IDtmRoleAccess GetDtmRoleAccess(Guid roleId) => null;

        /// <summary>Reports progress twice and completes.</summary>
        public IAsyncResult BeginConfiguration(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return FakeAsyncResult.Run(callback, asyncState, result =>
            {
                progress?.Invoke(result, new ProgressInfo());
                progress?.Invoke(result, new ProgressInfo());
                return EndError;
            });
        }

        public void EndConfiguration(IAsyncResult asyncResult) => FakeAsyncResult.End<object>(asyncResult);

        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
            => FakeAsyncResult.Run(callback, asyncState, result => null);

        public void EndRelease(IAsyncResult asyncResult) => FakeAsyncResult.End<object>(asyncResult);

        public IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState)
            => FakeAsyncResult.Run(callback, asyncState, result => null);

        public void EndStopCommunication(IAsyncResult asyncResult) => FakeAsyncResult.End<object>(asyncResult);

        public void RaiseCommunicationInProgressChanged(bool isCommunicating)
            => CommunicationInProgressChanged?.Invoke(DtmSystemTag, isCommunicating);

        public void RaiseActiveTypeChanged(TypeInfo newType) => ActiveTypeChanged?.Invoke(DtmSystemTag, newType);
    }
}
