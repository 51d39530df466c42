using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
    /// <summary>
    /// Log entry that holds information for the call of a get property, beginning part
    /// </summary>
    public class BeginGetLogEntry : LogEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BeginGetLogEntry"/> class.
        /// </summary>
        public BeginGetLogEntry()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BeginGetLogEntry"/> class.
        /// </summary>
        /// <param name="entryId">The entry id.</param>
        public BeginGetLogEntry(uint entryId)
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
            // Pairs with EndPropertyGet from EndGetLogEntry, which links to this entry through its
            // related-entry constructor. This begin part holds only the property name.
            get { return LogEntryType.BeginPropertyGet; }
        }

        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        /// <value>
        /// The name of the property.
        /// </value>
        public string PropertyName { get; set; }
    }
}
