using System.Collections.ObjectModel;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
    /// <summary>
    /// Log entry that holds information for an event forwarding
    /// </summary>
    public class EventForwardedLogEntry : LogEntry
    {
        /// <summary>
        /// holds the event handlers
        /// </summary>
        private ReadOnlyCollection<string> _eventHandlers;

        /// <summary>
        /// Initializes a new instance of the <see cref="EventForwardedLogEntry"/> class.
        /// </summary>
        public EventForwardedLogEntry()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventForwardedLogEntry"/> class.
        /// </summary>
        /// <param name="entryId">The entry id.</param>
        public EventForwardedLogEntry(uint entryId)
            : base(entryId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventForwardedLogEntry"/> class.
        /// </summary>
        /// <param name="relatedEntry">The related entry.</param>
        public EventForwardedLogEntry(EventInvokedLogEntry relatedEntry)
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
            // Follows an EventInvoked entry, which is linked through the related-entry
            // constructor. One invoked event may be forwarded to several handlers listed here.
            get { return LogEntryType.EventForwarded; }
        }

        /// <summary>
        /// Gets the event handlers.
        /// </summary>
        /// <value>
        /// The event handlers.
        /// </value>
        public ReadOnlyCollection<string> EventHandlers
        {
            // Null unless SetEventHandlers was called. EventLogger fills it with handler method
            // names only at LogLevel.Full.
            get { return _eventHandlers; }
        }

        /// <summary>
        /// Sets the event handlers.
        /// </summary>
        /// <param name="eventHandlers">The event handlers.</param>
        public void SetEventHandlers(ReadOnlyCollection<string> eventHandlers)
        {
            // Keeps the given reference and replaces any earlier collection.
            _eventHandlers = eventHandlers;
        }
    }
}
