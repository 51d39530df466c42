using System.Collections.ObjectModel;

using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
    /// <summary>
    /// Log entry that holds information for an event invocation
    /// </summary>
    public class EventInvokedLogEntry : LogEntry
    {
        /// <summary>
        /// holds the parameters
        /// </summary>
        private ReadOnlyCollection<IParameterInfo> _parameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="EventInvokedLogEntry"/> class.
        /// </summary>
        public EventInvokedLogEntry()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventInvokedLogEntry"/> class.
        /// </summary>
        /// <param name="entryId">The entry id.</param>
        public EventInvokedLogEntry(uint entryId)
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
            // Starting point for EventForwarded and Exception entries, which EventLogger links
            // back to this entry.
            get { return LogEntryType.EventInvoked; }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public ReadOnlyCollection<IParameterInfo> Parameters
        {
            // Null unless SetParameters was called. EventLogger sets it only at LogLevel.Full.
            get { return _parameters; }
        }

        /// <summary>
        /// Gets or sets the name of the event.
        /// </summary>
        /// <value>
        /// The name of the event.
        /// </value>
        public string EventName { get; set; }

        /// <summary>
        /// Sets the parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public void SetParameters(ReadOnlyCollection<IParameterInfo> parameters)
        {
            // Keeps the given reference and replaces any earlier collection.
            _parameters = parameters;
        }
    }
}
