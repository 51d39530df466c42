using System.Runtime.Serialization;

using Cynorix.Deployment;

namespace Cynorix.InteractionManagement.Configuration
{
    /// <summary>
    /// Describes a log sink: the assembly, the class that implements <see cref="Logging.Sinks.ILogSink"/> and its configuration.
    /// </summary>
    [DataContract(Namespace = "http://cynorix.org/InteractionManagement/Configuration")]
    public class LogSinkInfo
    {
        /// <summary>
        /// Gets or sets the assembly of the log sink; its path is an absolute file URI.
        /// </summary>
        [DataMember]
        public AssemblyInfo AssemblyInfo { get; set; }

        /// <summary>
        /// Gets or sets the full name of the log sink class.
        /// </summary>
        [DataMember]
        public string ClassName { get; set; }

        /// <summary>
        /// Gets or sets the configuration string that is handed to the log sink when it is initialized.
        /// </summary>
        [DataMember]
        public string Configuration { get; set; }
    }
}
