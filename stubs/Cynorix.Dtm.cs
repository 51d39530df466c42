// Stand-in for the CYNORIX standard (namespace Cynorix.Dtm): written from the callers in src/, members only where the Interaction Manager uses them.
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Cynorix.Communication;
using Cynorix.Datatypes;
using Cynorix.Deployment;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Frame;
using Cynorix.Frame.Storage;

namespace Cynorix.Dtm
{
    public interface IDtm
    {
        event ActiveTypeChangedEventHandler ActiveTypeChanged;
        event CommunicationInProgressChangedEventHandler CommunicationInProgressChanged;
        event OnlineStateChangedEventHandler OnlineStateChanged;
        event DeviceTypeCheckFinishedEventHandler DeviceTypeCheckFinished;

        IDtmInformation DtmInformation { get; }
        IDtmUiMessaging DtmUiMessaging { get; }
        IHardwareInformation HardwareInformation { get; }
        IOnlineOperation OnlineOperations { get; }
        IPorts Ports { get; }
        IDtmMessaging DtmMessaging { get; }
        IInstanceCustomConfiguration InstanceCustomConfiguration { get; }
        IDeviceCustomConfiguration DeviceCustomConfiguration { get; }
        IChannels Channels { get; }
        IDeviceData DeviceData { get; }
        IInstanceData InstanceData { get; }
        IFunction Functions { get; }
        ICommandFunction CommandFunction { get; }
        INetworkData NetworkData { get; }
        IProcessData ProcessData { get; }
        IProcessImage ProcessImage { get; }
        IChildDtmEvents ChildDtmEvents { get; }
        Version CynorixVersion { get; }
        Guid DtmSystemTag { get; }
        string DtmSystemGuiLabel { get; set; }
        TypeInfo ActiveType { get; }
        TraceEventType TraceLevel { get; set; }
        IComparison Comparison { get; }
        INetworkInfoValidation NetworkInfoValidation { get; }
        IReporting Reporting { get; }

        void Init(string dtmRootPath, string dtmInitData, Guid systemTag, UserInfo userInfo, IFrame frame);
        void InitData(Guid typeId, IDataset dataset);
        void LoadData(Guid newDtmDeviceTypeId, IDataset dataset);
        void LoadData(IDataset dataset, bool isCloned, CynorixList<ChangedTopologyNodes> newChildTopology);
        void Run();
        void EnableCommunication(ICommunicationChannelProxy parentCommunicationChannel, ConnectMode onlineConnectMode);
        void DisableCommunication();
        IDtmRoleAccess GetDtmRoleAccess(Guid roleId);

        IAsyncResult BeginConfiguration(ProgressCallback progress, AsyncCallback callback, object asyncState);
        void EndConfiguration(IAsyncResult asyncResult);

        IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void EndRelease(IAsyncResult asyncResult);

        IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState);
        void EndStopCommunication(IAsyncResult asyncResult);
    }

    public interface IDtmInfoBuilder : IDisposable
    {
        IStaticFunctionInformation StaticFunctions { get; }

        void Init(string dtmRootPath, string dtmInitData, ITrace trace);
        DtmInfo GetDtmInfo();
        CynorixList<DeviceIdentInfo> GetDeviceIdentInfo(Guid dtmDeviceTypeId, BusCategory busCategory);
        Icon GetCynorixIcon(string id);
        Bitmap GetCynorixBitmap(string id);

        IAsyncResult BeginGetSupportedTypes(ProgressCallback progress, AsyncCallback callback, object asyncState);
        CynorixList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult);
    }

    public interface IDtmInformation
    {
        DtmInfo GetDtmInfo();
        CynorixList<DeviceIdentInfo> GetDeviceIdentInfo(Guid dtmDeviceTypeId, BusCategory busCategory);
        Icon GetCynorixIcon(string id);
        Bitmap GetCynorixBitmap(string id);

        IAsyncResult BeginGetSupportedTypes(ProgressCallback progress, AsyncCallback callback, object asyncState);
        CynorixList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult);
    }

    public interface IDtmMessaging
    {
        DtmMessageTypes PrivateMessageTypes { get; }

        IAsyncResult BeginSendMessages(CynorixList<DtmRequestMessage> requests, ProgressCallback<CynorixList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState);
        void CancelSendMessages(IAsyncResult asyncResult);
        CynorixList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult);
    }

    public interface IDtmUiMessaging
    {
        event TransactionStartedEventHandler TransactionStarted;
        event TransactionCommittedEventHandler TransactionCommitted;
        event TransactionClosedEventHandler TransactionClosed;
        event DtmUiEventOccuredEventHandler DtmSpecificEventOccured;

        DtmMessageTypes UiMessageTypes { get; }

        IAsyncResult BeginSendMessages(CynorixList<DtmRequestMessage> requests, ProgressCallback<CynorixList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState);
        void CancelSendMessages(IAsyncResult asyncResult);
        CynorixList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult);
    }

    public interface IHardwareInformation
    {
        IAsyncResult BeginHardwareScan(Guid protocolId, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelHardwareScan(IAsyncResult asyncResult);
        DeviceScanInfo EndHardwareScan(IAsyncResult asyncResult);
    }

    public interface IChildDtmEvents
    {
        void AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId);
        void NetworkDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, CynorixList<IdReference> changedNetworkDataItems);
        void ProcessDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, CynorixList<IdReference> changedIOSignalInfos);
        void InstanceDataInfoChanged(Guid childDtmSystemTag, CynorixList<IdReference> changedAccessibleData);
        void DeviceDataInfoChanged(Guid childDtmSystemTag, CynorixList<IdReference> changedAccessibleData);
        void GeneralChildDataChanged(Guid childDtmSystemTag);
        void InstanceDataValueChanged(Guid childDtmSystemTag, CynorixList<IdReference> changedAccessibleData);
    }

    public interface IComparison
    {
        IAsyncResult BeginDeviceDataCompare(ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelDeviceDataCompare(IAsyncResult asyncResult);
        ComparisonResult EndDeviceDataCompare(IAsyncResult asyncResult);

        IAsyncResult BeginInstanceDataCompare(IDataset datasetToCompare, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelInstanceDataCompare(IAsyncResult asyncResult);
        ComparisonResult EndInstanceDataCompare(IAsyncResult asyncResult);
    }

    public interface INetworkInfoValidation
    {
        IAsyncResult BeginValidateNetworkInfo(NetworkDataInfo networkInfo, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelValidateNetworkInfo(IAsyncResult asyncResult);
        bool EndValidateNetworkInfo(IAsyncResult asyncResult);
    }

    public interface IOnlineOperation
    {
    }

    public interface IReporting
    {
        ReportInfo Reports { get; }

        IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelGenerateReport(IAsyncResult asyncResult);
        string EndGenerateReport(IAsyncResult asyncResult);
    }

    public interface IDtmRoleAccess : IDisposable
    {
        IDeviceData DeviceData { get; }
        IInstanceData InstanceData { get; }
        IFunction Functions { get; }
        ICommandFunction CommandFunction { get; }
        INetworkData NetworkData { get; }
        IProcessData ProcessData { get; }
        IComparison Comparison { get; }
        IReporting Reporting { get; }
    }

    public delegate void ActiveTypeChangedEventHandler(Guid dtmSystemTag, TypeInfo newType);

    public delegate void CommunicationInProgressChangedEventHandler(Guid dtmSystemTag, bool isCommunicating);

    public delegate void OnlineStateChangedEventHandler(Guid dtmSystemTag, OnlineState onlineState, CommunicationError error);

    public delegate void DeviceTypeCheckFinishedEventHandler(Guid dtmSystemTag, DeviceTypeCheckResult checkResult);

    public delegate void DtmUiEventOccuredEventHandler(CynorixList<DtmEventMessage> eventMessages);

    public enum OnlineState
    {
    }

    public enum DeviceTypeCheckResult
    {
    }

    [DataContract]
    public class DynamicClassReference : CynorixDatatype<DynamicClassReference>
    {
        public DynamicClassReference(AssemblyInfo assemblyInfo, string className)
        {
            AssemblyInfo = assemblyInfo;
            ClassName = className;
        }

        [DataMember] public AssemblyInfo AssemblyInfo { get; set; }
        [DataMember] public string ClassName { get; set; }
    }

    [DataContract]
    public class DtmMessageTypes : CynorixDatatype<DtmMessageTypes>
    {
        [DataMember] public CynorixList<MessageType> RequestMessageTypes { get; set; }
        [DataMember] public CynorixList<MessageType> EventMessageTypes { get; set; }
        [DataMember] public CynorixList<MessageType> ResponseMessageTypes { get; set; }
    }

    [DataContract]
    public class MessageType : CynorixDatatype<MessageType>
    {
        [DataMember] public string MsgType { get; set; }
    }

    [DataContract] public class DtmInfo : CynorixDatatype<DtmInfo> { }

    [DataContract] public class TypeInfo : CynorixDatatype<TypeInfo> { }

    [DataContract] public class DeviceIdentInfo : CynorixDatatype<DeviceIdentInfo> { }

    [DataContract] public class DeviceScanInfo : CynorixDatatype<DeviceScanInfo> { }

    [DataContract] public class DtmRequestMessage : CynorixDatatype<DtmRequestMessage> { }

    [DataContract] public class DtmResponseMessage : CynorixDatatype<DtmResponseMessage> { }

    [DataContract] public class DtmEventMessage : CynorixDatatype<DtmEventMessage> { }
}
