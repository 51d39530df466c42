// Stand-in for the CYNORIX standard (namespace Cynorix.ClrExtension): written from the callers in src/, members only where the Interaction Manager uses them.
using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.Ui;

namespace Cynorix.ClrExtension
{
    [DataContract]
    public class DtmObjectLoadingInfo : CynorixDatatype<DtmObjectLoadingInfo>
    {
        [DataMember] public DynamicClassReference DtmObjectRef { get; set; }
        [DataMember] public string DtmRootPath { get; set; }
    }

    public interface IDtmUiFunctionDualMode : IDtmUiFunctionNonModal, IDtmUiFunctionModal
    {
    }
}
