// Stand-in for the CYNORIX standard (namespace Cynorix.Frame.AuditTrail): written from the callers in src/, members only where the Interaction Manager uses them.
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Frame.AuditTrail
{
    [DataContract] public class AuditTrailNotification : CynorixDatatype<AuditTrailNotification> { }
}
