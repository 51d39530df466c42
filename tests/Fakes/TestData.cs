using System.Runtime.Serialization;
using Cynorix.Dtm.Functions;

namespace Cynorix.InteractionManagement.Tests.Fakes
{
    /// <summary>A DTM's own argument description, a type the serializer is not told about.</summary>
    [DataContract]
    public class TestArgumentDescription : FunctionArgumentDescription
    {
        /// <summary>
        /// A member of its own marks it apart from the base description.
        /// </summary>
        [DataMember] public string Unit { get; set; }
    }
}
