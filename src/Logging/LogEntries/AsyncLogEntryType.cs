namespace Cynorix.InteractionManagement.Logging.LogEntries
{
    /// <summary>
    /// The part of an asynchronous call that an <see cref="AsyncLogEntry"/> logs.
    /// </summary>
    public enum AsyncLogEntryType
    {
        /// <summary>
        /// A Begin… or Cancel… call that starts or stops the asynchronous operation.
        /// </summary>
        AsyncMethodExternal,

        /// <summary>
        /// The End… call that collects the result of the asynchronous operation.
        /// </summary>
        AsyncMethodInternal,

        /// <summary>
        /// A progress callback.
        /// </summary>
        Progress,

        /// <summary>
        /// The completion callback.
        /// </summary>
        Callback,

        /// <summary>
        /// An abort callback.
        /// </summary>
        Abort,

        /// <summary>
        /// A subscription callback.
        /// </summary>
        Subscribe
    }
}
