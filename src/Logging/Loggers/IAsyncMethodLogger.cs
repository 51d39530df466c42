using Cynorix.InteractionManagement.Logging.LogEntries;

namespace Cynorix.InteractionManagement.Logging.Loggers
{
    /// <summary>
    /// Logs the parts of an asynchronous call; one logger serves all parts of the same call.
    /// </summary>
    internal interface IAsyncMethodLogger
    {
        /// <summary>
        /// Each call returns the ender that closes the part of the call begun by it.
        /// </summary>
        IMethodEnder BeginMethod(AsyncLogEntryType asyncEntryType, string methodName, params object[] parameters);
    }
}
