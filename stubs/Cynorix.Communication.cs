// Stand-in for the CYNORIX standard (namespace Cynorix.Communication): written from the callers in src/, members only where the Interaction Manager uses them.
using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.Types;

namespace Cynorix.Communication
{
    public interface ICommunication
    {
        IAsyncResult BeginConnect(ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelConnect(IAsyncResult asyncResult);
        ConnectResponse EndConnect(IAsyncResult asyncResult);

        IAsyncResult BeginCommunicationRequest(CynorixList<TransactionRequest> request, Guid communicationReference, ProgressCallback<CynorixList<TransactionResponse>> progress, AsyncCallback callback, object asyncState);
        void CancelCommunicationRequest(IAsyncResult asyncResult);
        CynorixList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult);

        IAsyncResult BeginDisconnect(DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState);
        DisconnectResponse EndDisconnect(IAsyncResult asyncResult);
    }

    public interface ICommunicationChannel
    {
        ICommunication Communication { get; }
        ISubscription Subscription { get; }
        IScanning Scanning { get; }
        ISubTopology SubTopology { get; }
        CynorixList<BusCategory> SupportedProtocols { get; }
    }

    public interface ISubscription
    {
        IAsyncResult BeginSubscriptionInitialization(SubscribeRequest request, ProgressCallback progress, SubscriptionCallback subscriptionCallback, AsyncCallback callback, object asyncState);
        SubscribeResponse EndSubscriptionInitialization(IAsyncResult asyncResult);

        IAsyncResult BeginSubscriptionTermination(UnsubscribeRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState);
        UnsubscribeResponse EndSubscriptionTermination(IAsyncResult asyncResult);
    }

    public interface IScanning
    {
        IAsyncResult BeginScanRequest(ScanRequest request, ProgressCallback<CynorixList<DeviceScanInfo>> progress, AsyncCallback callback, object asyncState);
        void CancelScanRequest(IAsyncResult asyncResult);
        CynorixList<DeviceScanInfo> EndScanRequest(IAsyncResult asyncResult);
    }

    public interface ISubTopology
    {
        IAsyncResult BeginValidateAddChild(TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState);
        bool EndValidateAddChild(IAsyncResult asyncResult);

        IAsyncResult BeginValidateRepositionChild(Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState);
        bool EndValidateRepositionChild(IAsyncResult asyncResult);

        IAsyncResult BeginValidateRemoveChild(Guid dtmSystemTag, AsyncCallback callback, object asyncState);
        bool EndValidateRemoveChild(IAsyncResult asyncResult);

        IAsyncResult BeginChildAdded(TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState);
        void EndChildAdded(IAsyncResult asyncResult);

        IAsyncResult BeginChildRepositioned(Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState);
        void EndChildRepositioned(IAsyncResult asyncResult);

        IAsyncResult BeginChildRemoved(Guid dtmSystemTag, AsyncCallback callback, object asyncState);
        void EndChildRemoved(IAsyncResult asyncResult);

        IAsyncResult BeginSetChildrenAddresses(CynorixList<DeviceAddressInfo> addressList, SetDeviceAddressMethod setAddressMode, ProgressCallback progress, AsyncCallback callback, object asyncState);
        CynorixList<DeviceAddressInfo> EndSetChildrenAddresses(IAsyncResult asyncResult);
    }

    public delegate void AbortCallback(AbortMessage abortMessage);

    public delegate void SubscriptionCallback(TransactionResponse transactionResponse);

    public enum ConnectMode
    {
        Shared,
        Exclusive
    }

    public class CommunicationBase
    {
    }

    [DataContract] public class AbortMessage : CynorixDatatype<AbortMessage> { }

    [DataContract] public class CommunicationError : CynorixDatatype<CommunicationError> { }

    [DataContract] public class ChannelReference : CynorixDatatype<ChannelReference> { }

    [DataContract] public class ConnectRequest : CynorixDatatype<ConnectRequest> { }

    [DataContract] public class ConnectResponse : CynorixDatatype<ConnectResponse> { }

    [DataContract] public class DisconnectRequest : CynorixDatatype<DisconnectRequest> { }

    [DataContract] public class DisconnectResponse : CynorixDatatype<DisconnectResponse> { }

    [DataContract] public class TransactionRequest : CynorixDatatype<TransactionRequest> { }

    [DataContract] public class TransactionResponse : CynorixDatatype<TransactionResponse> { }

    [DataContract] public class ScanRequest : CynorixDatatype<ScanRequest> { }

    [DataContract] public class SubscribeRequest : CynorixDatatype<SubscribeRequest> { }

    [DataContract] public class SubscribeResponse : CynorixDatatype<SubscribeResponse> { }

    [DataContract] public class UnsubscribeRequest : CynorixDatatype<UnsubscribeRequest> { }

    [DataContract] public class UnsubscribeResponse : CynorixDatatype<UnsubscribeResponse> { }
}
