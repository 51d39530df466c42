using System.Collections.ObjectModel;

using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
    /// <summary>
    /// Log entry that holds information for a method call, beginning part
    /// </summary>
    public class BeginMethodLogEntry : LogEntry
    {
        /// <summary>
        /// holds the parameters
        /// </summary>
        private ReadOnlyCollection<IParameterInfo> _parameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="BeginMethodLogEntry"/> class.
        /// </summary>
        public BeginMethodLogEntry()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BeginMethodLogEntry"/> class.
        /// Mainly used for testing or serialisation.
        /// </summary>
        /// <param name="entryId">The entry id.</param>
        public BeginMethodLogEntry(uint entryId)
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
            // Pairs with EndMethod from EndMethodLogEntry, which is linked to this entry through
            // its related-entry constructor.
            get { return LogEntryType.BeginMethod; }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public ReadOnlyCollection<IParameterInfo> Parameters
        {
            // Stays null until SetParameters is called. MethodLogger calls it only at
            // LogLevel.Full, so readers must expect null at lower levels.
            get { return _parameters; }
        }

        /// <summary>
        /// Gets or sets the name of the method.
        /// </summary>
        /// <value>
        /// The name of the method.
        /// </value>
        public string MethodName { get; set; }

        /// <summary>
        /// logs the passed parameters
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public void SetParameters(ReadOnlyCollection<IParameterInfo> parameters)
        {
            // Keeps the collection reference as given. A later call replaces the whole list rather
            // than adding to it.
            _parameters = parameters;
        }
    }
}
