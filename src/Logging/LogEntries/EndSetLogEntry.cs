namespace Cynorix.InteractionManagement.Logging.LogEntries
{
    /// <summary>
    /// Log entry that holds information for the call of a set property, ending part
    /// </summary>
    public class EndSetLogEntry : LogEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EndSetLogEntry"/> class.
        /// </summary>
        public EndSetLogEntry()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndSetLogEntry"/> class, with only the an entry id given, when used this constructor the RelatedAsyncLogEntry and FullClientMethodName properties have to be filled in manually.
        /// </summary>
        /// <param name="entryId">The entry id.</param>
        public EndSetLogEntry(uint entryId)
            : base(entryId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndSetLogEntry"/> class using a associated BeginSetLogEntry.
        /// </summary>
        /// <param name="relatedEntry">The begin set log entry.</param>
        public EndSetLogEntry(BeginSetLogEntry relatedEntry)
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
            // Closes a BeginPropertySet. Unlike the other end entries it holds no value, since the
            // set value is already recorded on BeginSetLogEntry.
            get { return LogEntryType.EndPropertySet; }
        }
    }
}
