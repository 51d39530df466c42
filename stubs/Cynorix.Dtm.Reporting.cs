// Stand-in for the CYNORIX standard (namespace Cynorix.Dtm.Reporting): written from the callers in src/, members only where the Interaction Manager uses them.
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Dtm.Reporting
{
    [DataContract] public class ReportInfo : CynorixDatatype<ReportInfo> { }
}
