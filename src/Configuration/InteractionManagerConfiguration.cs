using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Cynorix.InteractionManagement.Configuration
{
    /// <summary>
    /// The configuration of an <see cref="InteractionManager"/>, read from the file <c>&lt;assembly name&gt;.config</c> beside the assembly.
    /// </summary>
    [DataContract(Namespace = "http://cynorix.org/InteractionManagement/Configuration")]
    public class InteractionManagerConfiguration
    {
        /// <summary>
        /// Gets or sets the level of the logged interactions.
        /// </summary>
        [DataMember]
        public LogLevel LogLevel { get; set; }

        /// <summary>
        /// Gets or sets the threads that callbacks and events are invoked on.
        /// </summary>
        [DataMember]
        public InvocationThreadConfiguration InvocationThreadConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the log sinks that receive the log entries.
        /// </summary>
        [DataMember]
        public List<LogSinkInfo> LogSinks { get; set; }
    }
}
