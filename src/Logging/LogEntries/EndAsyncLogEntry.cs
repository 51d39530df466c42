using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
    /// <summary>
    /// Log entry that holds information for a return from an invocation (the end part)
    /// </summary>
    public class EndAsyncLogEntry : AsyncLogEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EndAsyncLogEntry"/> class, with only the an entry id given, when used this constructor the RelatedAsyncLogEntry and FullClientMethodName properties have to be filled in manually.
        /// </summary>
        /// <param name="entryId">The entry id.</param>
        public EndAsyncLogEntry(uint entryId)
            : base(entryId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndAsyncLogEntry"/> class using a associated BeginAsyncLogEntry.
        /// </summary>
        /// <param name="relatedEntry">The Begin Async Invoke log entry which is associatied with the end of invocation call</param>
        public EndAsyncLogEntry(BeginAsyncLogEntry relatedEntry)
            : base(relatedEntry)
        {
            // The base constructor has already received this argument, so this check guards the
            // copy of AsyncEntryType below.
            if (relatedEntry == null)
            {
                throw new System.ArgumentNullException("relatedEntry");
            }
            // The end entry reports the same kind of step as its begin entry, for example
            // AsyncMethodExternal on both sides.
            AsyncEntryType = relatedEntry.AsyncEntryType;
        }

        /// <summary>
        /// Gets the type of the entry.
        /// </summary>
        /// <value>
        /// The type of the entry.
        /// </value>
        public override LogEntryType EntryType
        {
            // Shared by every kind of asynchronous end; AsyncEntryType tells them apart.
            get { return LogEntryType.EndAsync; }
        }

        /// <summary>
        /// Gets or sets the value returned from completion of an invocation.
        /// </summary>
        /// <value>
        /// The return value.
        /// </value>
        public IParameterInfo ReturnValue { get; set; }
    }
}
