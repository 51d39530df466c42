using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
    /// <summary>
    /// Log entry that holds information for the call of a get property, ending part
    /// </summary>
    public class EndGetLogEntry : LogEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EndGetLogEntry"/> class, with only the an entry id given, when used this constructor the RelatedAsyncLogEntry and FullClientMethodName properties have to be filled in manually.
        /// </summary>
        /// <param name="entryId">The entry id.</param>
        public EndGetLogEntry(uint entryId)
            : base(entryId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndGetLogEntry"/> class using a associated BeginGetLogEntry.
        /// </summary>
        /// <param name="relatedEntry">The begin get log entry.</param>
        public EndGetLogEntry(BeginGetLogEntry relatedEntry)
            : base(relatedEntry)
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
            // Closes a BeginPropertyGet. With the entry-id constructor, the link to that begin
            // entry has to be filled in by the caller.
            get { return LogEntryType.EndPropertyGet; }
        }

        /// <summary>
        /// Gets or sets the parameter.
        /// </summary>
        /// <value>
        /// The parameter.
        /// </value>
        public IParameterInfo Parameter { get; set; }
    }
}
