// Stand-in for the CYNORIX standard (namespace Cynorix.Deployment): written from the callers in src/, members only where the Interaction Manager uses them.
using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Deployment
{
    [DataContract]
    public class AssemblyInfo : CynorixDatatype<AssemblyInfo>
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public Uri Path { get; set; }
        [DataMember] public TargetPlatform SupportedTargetPlatform { get; set; }
    }

    public enum TargetPlatform
    {
        Any,
        Bit64 = 2
    }
}
