using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
    /// <summary>
    /// Log entry that holds information for the call of a set property, beginning part
    /// </summary>
    public class BeginSetLogEntry : LogEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BeginSetLogEntry"/> class.
        /// </summary>
        public BeginSetLogEntry()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BeginSetLogEntry"/> class.
        /// </summary>
        /// <param name="entryId">The entry id.</param>
        public BeginSetLogEntry(uint entryId)
            : base(entryId)
        {
        }

        /// <summary>
        /// Gets the type of the entry.
        /// </summary>
        /// <value>
        /// The type of the entry.
        /// </value>
        public override LogEntryType EntryType
        {
            // Matched by EndSetLogEntry, which reports EndPropertySet and carries no value of its
            // own. The value being set is recorded only in Parameter here.
            get { return LogEntryType.BeginPropertySet; }
        }

        /// <summary>
        /// Gets or sets the parameter value that has to be set for property call.
        /// </summary>
        /// <value>
        /// The parameter.
        /// </value>
        public IParameterInfo Parameter { get; set; }

        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        /// <value>
        /// The name of the property.
        /// </value>
        public string PropertyName { get; set; }
    }
}
