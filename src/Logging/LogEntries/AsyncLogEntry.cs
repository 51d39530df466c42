using Cynorix.InteractionManagement.Configuration;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
    /// <summary>
    /// Base class for all asynchronous log entries.
    /// </summary>
    public abstract class AsyncLogEntry : LogEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncLogEntry"/> class.
        /// </summary>
        protected AsyncLogEntry()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncLogEntry"/> class.
        /// </summary>
        /// <param name="entryId">The entry id.</param>
        protected AsyncLogEntry(uint entryId)
            : base(entryId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncLogEntry" /> class with relation to an begin async log entry.
        /// </summary>
        /// <param name="relatedLogEntry">The related log entry.</param>
        protected AsyncLogEntry(BeginAsyncLogEntry relatedLogEntry)
            : base(relatedLogEntry)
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
            // The base reports Undefined; concrete subclasses such as EndAsyncLogEntry override
            // this. The kind of asynchronous step is carried separately in AsyncEntryType, so
            // several steps can share one entry type.
            get { return LogEntryType.Undefined; }
        }

        /// <summary>
        /// Gets or sets the type of the asynchronous entry.
        /// </summary>
        /// <value>
        /// The type of the asynchronous entry.
        /// </value>
        public AsyncLogEntryType AsyncEntryType { get; set; }
    }
}
