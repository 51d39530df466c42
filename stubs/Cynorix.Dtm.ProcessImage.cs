// Stand-in for the CYNORIX standard (namespace Cynorix.Dtm.ProcessImage): written from the callers in src/, members only where the Interaction Manager uses them.
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Dtm.ProcessImage
{
    public interface IProcessImage
    {
    }

    [DataContract] public class ProcessImageInfo : CynorixDatatype<ProcessImageInfo> { }
}
