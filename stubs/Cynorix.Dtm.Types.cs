// Stand-in for the CYNORIX standard (namespace Cynorix.Dtm.Types): written from the callers in src/, members only where the Interaction Manager uses them.
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Dtm.Types
{
    [DataContract] public class DeviceAddressInfo : CynorixDatatype<DeviceAddressInfo> { }

    public enum SetDeviceAddressMethod
    {
    }
}
