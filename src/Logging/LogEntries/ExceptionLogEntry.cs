using System;
using System.Reflection;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
    /// <summary>
    /// Log entry that holds information about reported exceptions.
    /// </summary>
    public class ExceptionLogEntry : LogEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionLogEntry"/> class, with only the an entry id given, when used this constructor the RelatedAsyncLogEntry and FullClientMethodName properties have to be filled in manually.
        /// </summary>
        /// <param name="entryId">The entry id.</param>
        public ExceptionLogEntry(uint entryId)
            : base (entryId)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionLogEntry"/> class using a associated  LogEntry.
        /// </summary>
        /// <param name="relatedEntry">The related entry.</param>
        public ExceptionLogEntry(LogEntry relatedEntry)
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
            // The related-entry constructor accepts any LogEntry. This lets the method, async and
            // event loggers all link an exception to their own begin or invoked entry.
            get { return LogEntryType.Exception; }
        }

        /// <summary>
        /// Gets or sets the reported exception.
        /// </summary>
        /// <value>
        /// The exception.
        /// </value>
        public Exception Exception { get; set; }

        /// <summary>
        /// Gets or sets the method in which the exception occured.
        /// </summary>
        /// <value>
        /// The invoked method.
        /// </value>
        public MethodInfo InvokedMethod { get; set; }
    }
}
