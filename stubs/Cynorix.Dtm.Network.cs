// Stand-in for the CYNORIX standard (namespace Cynorix.Dtm.Network): written from the callers in src/, members only where the Interaction Manager uses them.
using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Dtm.Network
{
    public interface IPorts
    {
        IAsyncResult BeginGetPortInfo(AsyncCallback callback, object asyncState);
        PortInfo EndGetPortInfo(IAsyncResult asyncResult);
    }

    public interface INetworkData
    {
    }

    [DataContract] public class PortInfo : CynorixDatatype<PortInfo> { }

    [DataContract] public class NetworkDataInfo : CynorixDatatype<NetworkDataInfo> { }
}
