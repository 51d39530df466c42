using System.Collections.ObjectModel;

using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
    /// <summary>
    /// Log entry that holds information for an invocation (the begin part)
    /// </summary>
    public class BeginAsyncLogEntry : AsyncLogEntry
    {
        /// <summary>
        /// holds the asynchronous entry id
        /// </summary>
        private static uint _lastAsyncEntryId = 0;
        /// <summary>
        /// ensures it is thread save
        /// </summary>
        protected static readonly object AsyncLogEntrySyncRoot = new object();

        /// <summary>
        /// the list of parameters
        /// </summary>
        private ReadOnlyCollection<IParameterInfo> _parameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="BeginAsyncLogEntry"/> class.
        /// This constructor will create a new unique asynchronous entry id.
        /// </summary>
        public BeginAsyncLogEntry()
            : base()
        {
            // The counter and lock are separate from LogEntry's, so AsyncEntryId and EntryId
            // advance independently. The first id is 1. In an unchecked context the counter wraps
            // to 0 after uint.MaxValue.
            lock (AsyncLogEntrySyncRoot)
            {
                _lastAsyncEntryId++;
                AsyncEntryId = _lastAsyncEntryId;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BeginAsyncLogEntry"/> class.
        /// </summary>
        /// <param name="asyncEntryId">The asynchronous entry id is taken from an older log entry (reused).</param>
        public BeginAsyncLogEntry(uint asyncEntryId)
            : base()
        {
            // The counter is not advanced. Reusing the id links a later entry to the Begin entry
            // of the same call.
            AsyncEntryId = asyncEntryId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BeginAsyncLogEntry"/> class.
        /// </summary>
        /// <param name="entryId">The entry id.</param>
        /// <param name="asyncEntryId">The asynchronous entry id is taken from an older log entry (reused).</param>
        public BeginAsyncLogEntry(uint entryId, uint asyncEntryId)
            : base(entryId)
        {
            // Neither counter moves, because both ids are supplied.
            AsyncEntryId = asyncEntryId;
        }

        /// <summary>
        /// Gets the type of the entry.
        /// </summary>
        /// <value>
        /// The type of the entry.
        /// </value>
        public override LogEntryType EntryType
        {
            get { return LogEntryType.BeginAsync; }
        }

        /// <summary>
        /// Gets and sets the unique asynchronous entry id
        /// </summary>
        /// <value>
        /// The asynchronous entry id.
        /// </value>
        public uint AsyncEntryId { get; private set; }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public ReadOnlyCollection<IParameterInfo> Parameters
        {
            // Null until SetParameters is called.
            get { return _parameters; }
        }

        /// <summary>
        /// Gets and sets the name of the method.
        /// </summary>
        /// <value>
        /// The name of the method.
        /// </value>
        public string MethodName { get; set; }

        /// <summary>
        /// Sets the parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public void SetParameters(ReadOnlyCollection<IParameterInfo> parameters)
        {
            // The collection is stored as given. A ReadOnlyCollection still shows later changes to
            // the list it wraps.
            _parameters = parameters;
        }
    }
}
