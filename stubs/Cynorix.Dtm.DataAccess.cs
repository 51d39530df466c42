// Stand-in for the CYNORIX standard (namespace Cynorix.Dtm.DataAccess): written from the callers in src/, members only where the Interaction Manager uses them.
using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Dtm.DataAccess
{
    public interface IData
    {
        event DataInfoChangedEventHandler DataInfoChanged;

        IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelGetDataInfo(IAsyncResult asyncResult);
        DataInfo EndGetDataInfo(IAsyncResult asyncResult);

        IAsyncResult BeginRead(CynorixList<ReadRequest> readRequests, ProgressCallback<CynorixList<ResponseInfo>> progress, AsyncCallback callback, object asyncState);
        void CancelRead(IAsyncResult asyncResult);
        CynorixList<ResponseInfo> EndRead(IAsyncResult asyncResult);

        IAsyncResult BeginWrite(CynorixList<WriteRequest> writeRequests, ProgressCallback<CynorixList<ResponseInfo>> progress, AsyncCallback callback, object asyncState);
        void CancelWrite(IAsyncResult asyncResult);
        CynorixList<ResponseInfo> EndWrite(IAsyncResult asyncResult);
    }

    public interface IDeviceData : IData
    {
        event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;

        ModificationInDevice ModifiedInDevice { get; }
    }

    public interface IInstanceData
    {
    }

    public delegate void DataInfoChangedEventHandler(Guid dtmSystemTag, CynorixList<IdReference> changedAccessibleData);

    public delegate void ModifiedInDeviceChangedEventHandler(Guid dtmSystemTag, bool modifiedOnline);

    public enum ModificationInDevice
    {
    }

    public class DeviceData
    {
    }

    [DataContract] public class DataInfo : CynorixDatatype<DataInfo> { }

    [DataContract] public class ReadRequest : CynorixDatatype<ReadRequest> { }

    [DataContract] public class WriteRequest : CynorixDatatype<WriteRequest> { }

    [DataContract] public class ResponseInfo : CynorixDatatype<ResponseInfo> { }
}
