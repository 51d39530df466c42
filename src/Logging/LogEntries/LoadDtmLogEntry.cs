namespace Cynorix.InteractionManagement.Logging.LogEntries
{
    /// <summary>
    /// Logentry for LoadDtm method
    /// </summary>
    public class LoadDtmLogEntry : LogEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LoadDtmLogEntry"/> class.
        /// </summary>
        public LoadDtmLogEntry()
            : base()
        {
            // Both constructors set the fixed name, because the setter is private and callers
            // cannot supply one.
            MethodName = "LoadDtm";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadDtmLogEntry"/> class.
        /// </summary>
        /// <param name="entryId">The entry id.</param>
        public LoadDtmLogEntry(uint entryId)
            : base(entryId)
        {
            // Kept identical to the parameterless constructor so that entries built by id report
            // the same name.
            MethodName = "LoadDtm";
        }

        /// <summary>
        /// Gets the type of the entry.
        /// </summary>
        /// <value>
        /// The type of the entry.
        /// </value>
        public override LogEntryType EntryType
        {
            // Single-entry type: there is no begin/end pair. Assembly and class names are set by
            // the caller.
            get { return LogEntryType.LoadDtm; }
        }

        /// <summary>
        /// the name of logged method
        /// </summary>
        /// <value>
        /// The name of the method.
        /// </value>
        public string MethodName { get; private set; }

        /// <summary>
        /// Gets or sets the name of the assembly.
        /// </summary>
        /// <value>
        /// The name of the assembly.
        /// </value>
        public string AssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the name of the class.
        /// </summary>
        /// <value>
        /// The name of the class.
        /// </value>
        public string ClassName { get; set; }
    }
}
