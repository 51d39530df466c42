// Stand-in for the CYNORIX standard (namespace Cynorix.Frame): written from the callers in src/, members only where the Interaction Manager uses them.
using System;
using System.Runtime.Serialization;
using Cynorix.Communication;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Frame.AuditTrail;
using Cynorix.Frame.Ui;

namespace Cynorix.Frame
{
    public interface IFrame
    {
        IFrameUi FrameUi { get; }
        ITopology Topology { get; }
        ITrace Trace { get; }
        IAuditTrail AuditTrail { get; }
        IPhysicalTopology PhysicalTopology { get; }
        Version CynorixVersion { get; }
        IProcessImageValidation ProcessImageValidation { get; }
    }

    public interface ITopology
    {
        ParentTopologyNodes GetParentNodes();
        ChildTopologyNodes GetChildNodes(ChannelReference channelReference);
        SiblingTopologyNodes GetSiblingNodes(SiblingFilter filter);
        CynorixList<DtmInfo> GetDtmInfoList();
        CynorixList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory);

        IAsyncResult BeginGetSupportedTypes(DtmInfo dtmInfo, ProgressCallback progress, AsyncCallback callback, object asyncState);
        CynorixList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult);

        IAsyncResult BeginAddChild(TypeInfo dtmTypeInfo, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState);
        Guid EndAddChild(IAsyncResult asyncResult);

        IAsyncResult BeginRepositionChild(Guid dtmSystemTagOfChildtoReposition, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState);
        void EndRepositionChild(IAsyncResult asyncResult);

        IAsyncResult BeginRemoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, AsyncCallback callback, object asyncState);
        void EndRemoveChild(IAsyncResult asyncResult);

        IAsyncResult BeginMoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState);
        void EndMoveChild(IAsyncResult asyncResult);

        IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, object asyncState);
        IDtmProxy EndGetDtm(IAsyncResult asyncResult);
    }

    public interface ITrace
    {
        void TraceEvent(TraceEventType eventType, string classification, string message);
        void TraceEvent(TraceEventType eventType, string classification, string message, params ISerializable[] data);
    }

    public interface IAuditTrail
    {
        void Notify(CynorixList<AuditTrailNotification> auditTrailNotifications, string description, bool isOnlineNotification);
    }

    public interface IPhysicalTopology
    {
        IAsyncResult BeginAddConnection(Connection newConnection, AsyncCallback callback, object asyncState);
        void EndAddConnection(IAsyncResult asyncResult);

        IAsyncResult BeginMoveConnection(Connection oldConnection, Connection newConnection, AsyncCallback callback, object asyncState);
        void EndMoveConnection(IAsyncResult asyncResult);

        IAsyncResult BeginRemoveConnection(Connection oldConnection, AsyncCallback callback, object asyncState);
        void EndRemoveConnection(IAsyncResult asyncResult);

        IAsyncResult BeginGetConnections(TopologyNode device, AsyncCallback callback, object asyncState);
        CynorixList<Connection> EndGetConnections(IAsyncResult asyncResult);
    }

    public interface IProcessImageValidation
    {
        IAsyncResult BeginValidateProcessImage(ProcessImageInfo processImageInfo, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelValidateProcessImage(IAsyncResult asyncResult);
        bool EndValidateProcessImage(IAsyncResult asyncResult);
    }

    public interface IDtmProxy : IDisposable
    {
        Guid DtmSystemTag { get; }
        string DtmSystemGuiLabel { get; }
        TypeInfo DtmType { get; }
        IInstanceData InstanceData { get; }
        IDeviceData DeviceData { get; }
        INetworkData NetworkData { get; }
        IProcessData ProcessData { get; }
        IHardwareInformation HardwareInformation { get; }
        IComparison Comparison { get; }
        IReporting Reporting { get; }
        IPorts Ports { get; }
        IDtmMessaging DtmMessaging { get; }

        IDtmProxyRoleAccess GetDtmProxyRoleAccess(Guid roleId);
    }

    public interface IDtmProxyRoleAccess : IDisposable
    {
        IDeviceData DeviceData { get; }
        IInstanceData InstanceData { get; }
        INetworkData NetworkData { get; }
        IProcessData ProcessData { get; }
        IComparison Comparison { get; }
        IReporting Reporting { get; }
    }

    public interface ICommunicationChannelProxy
    {
        ICommunication Communication { get; }
        ISubscription Subscription { get; }
        IScanning Scanning { get; }
        CynorixList<BusCategory> SupportedProtocols { get; }
    }

    public enum TraceEventType
    {
        Error,
        Information
    }

    public enum SiblingFilter
    {
    }

    [DataContract] public class ParentTopologyNodes : CynorixDatatype<ParentTopologyNodes> { }

    [DataContract] public class ChildTopologyNodes : CynorixDatatype<ChildTopologyNodes> { }

    [DataContract] public class SiblingTopologyNodes : CynorixDatatype<SiblingTopologyNodes> { }

    [DataContract] public class ChangedTopologyNodes : CynorixDatatype<ChangedTopologyNodes> { }

    [DataContract] public class TopologyNode : CynorixDatatype<TopologyNode> { }

    [DataContract] public class Connection : CynorixDatatype<Connection> { }
}
