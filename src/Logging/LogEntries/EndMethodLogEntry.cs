using System.Collections.ObjectModel;

using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
    /// <summary>
    /// Log entry that holds information for a return from a method call, end part
    /// </summary>
    public class EndMethodLogEntry : LogEntry
    {
        /// <summary>
        /// holds the passed out parameters
        /// </summary>
        private ReadOnlyCollection<IParameterInfo> _outParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="EndMethodLogEntry"/> class.
        /// </summary>
        public EndMethodLogEntry()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndMethodLogEntry"/> class, with only the an entry id given, when used this constructor the RelatedAsyncLogEntry and FullClientMethodName properties have to be filled in manually.
        /// </summary>
        /// <param name="entryId">The entry id.</param>
        public EndMethodLogEntry(uint entryId)
            : base(entryId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EndMethodLogEntry"/> class using a associated BeginMethodLogEntry.
        /// </summary>
        /// <param name="relatedEntry">The begin method log entry.</param>
        public EndMethodLogEntry(BeginMethodLogEntry relatedEntry)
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
            // Closes a BeginMethod that was passed to the related-entry constructor. The link is
            // absent when only an entry id is given.
            get { return LogEntryType.EndMethod; }
        }

        /// <summary>
        /// Gets or sets the return value.
        /// </summary>
        /// <value>
        /// The return value.
        /// </value>
        public IParameterInfo ReturnValue { get; set; }

        /// <summary>
        /// Gets the out parameters.
        /// </summary>
        /// <value>
        /// The out parameters.
        /// </value>
        public ReadOnlyCollection<IParameterInfo> OutParameters
        {
            // Null unless SetOutParameters was called. MethodLogger sets it only in the EndMethod
            // overload that takes out parameters, at every log level.
            get { return _outParameters; }
        }

        /// <summary>
        /// Sets the out parameters.
        /// </summary>
        /// <param name="outParameters">The out parameters.</param>
        public void SetOutParameters(ReadOnlyCollection<IParameterInfo> outParameters)
        {
            // Stores the reference as given; a second call replaces the earlier collection.
            _outParameters = outParameters;
        }
    }
}
