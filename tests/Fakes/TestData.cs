using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Cynorix.Dtm.Functions;

namespace Cynorix.InteractionManagement.Tests.Fakes
{
    /// <summary>CYNORIX data types of a DTM: one with a member, one derived from it, a DTM's own argument description.</summary>
    [DataContract]
    public class TestData : CynorixDatatype<TestData>
    {
        [DataMember] public string Name { get; set; }
    }

    [DataContract]
    public class DerivedTestData : TestData
    {
        [DataMember] public int Number { get; set; }
    }

    [DataContract]
    public class TestArgumentDescription : FunctionArgumentDescription
    {
        [DataMember] public string Unit { get; set; }
    }
}
