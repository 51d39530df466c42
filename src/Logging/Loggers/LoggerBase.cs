using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.LogQueue;
using Cynorix.InteractionManagement.Logging.ParameterInfos;

namespace Cynorix.InteractionManagement.Logging.Loggers
{
    /// <summary>
    /// Base class for all loggers.
    /// </summary>
    internal class LoggerBase
    {
        /// <summary>
        /// Copied into every entry this logger prepares.
        /// </summary>
        private readonly uint _interactorId;
        /// <summary>
        /// Prefix for member names given without any dot; see FormatMemberName.
        /// </summary>
        private readonly string _interfaceName;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoggerBase"/> class.
        /// </summary>
        /// <param name="queue">The queue.</param>
        /// <param name="logLevel">The log level.</param>
        /// <param name="interactorId">The interactor id.</param>
        /// <param name="interfaceName">Name of the iterated interface.</param>
        protected LoggerBase(ILoggingQueue queue, LogLevel logLevel, uint interactorId, string interfaceName)
        {
            LoggingQueue = queue;
            LogLevel = logLevel;
            _interactorId = interactorId;
            _interfaceName = interfaceName;
        }

        /// <summary>
        /// Gets the log level.
        /// </summary>
        /// <value>
        /// The log level.
        /// </value>
        protected LogLevel LogLevel { get; private set; }

        /// <summary>
        /// Gets the logging queue.
        /// </summary>
        /// <value>
        /// The logging queue.
        /// </value>
        private ILoggingQueue LoggingQueue { get; set; }

        /// <summary>
        /// Adds the specified log entry to logging queue.
        /// </summary>
        /// <param name="logEntry">The log entry.</param>
        protected void AddToLog(LogEntry logEntry)
        {
            // A logger built without a queue drops its entries instead of throwing.
            if (LoggingQueue != null)
            {
                LoggingQueue.AddEntryToQueue(logEntry);
            }
        }

        /// <summary>
        /// Gets the parameter infos.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>List of parameter info objects</returns>
        protected static ReadOnlyCollection<IParameterInfo> GetParameterInfos(object[] parameters)
        {
            // parameters must not be null. Each element, null included, maps to one info in the
            // same order; null becomes NullParameterInfo.
            return parameters.Select(ParameterInfoFactory.Create).ToList().AsReadOnly();
        }

        /// <summary>
        /// Prepares the log entry.
        /// </summary>
        /// <param name="logEntry">The log entry.</param>
        protected void PrepareLogEntry(LogEntry logEntry)
        {
            // Every entry, begin, end or exception, gets this logger's level and interactor id
            // after its context is initialized.
            logEntry.InitializeContext();
            logEntry.Level = LogLevel;
            logEntry.InteractorId = _interactorId;
        }

        /// <summary>
        /// makes from an "Interface.Method" or Method" or "Namespace.Interface.Method" or FrameApplication.Method"
        /// "Interface.Method". Used for Post logging to display a more meaningful method name.
        /// </summary>
        /// <param name="name">The method name</param>
        /// <returns>"Interface.Method" or just "Method"</returns>
        protected string FormatMemberName(string name)
        {
            // is there any "." in the name?...
            int pos = name.LastIndexOf('.');

            // name must not be null. Without a dot the interface name is prefixed, e.g. "Read"
            // with interface "IDevice" becomes "IDevice.Read".
            if (pos == -1)
            {
                // name is just "Method"
                name = _interfaceName + "." + name;
            }
            else
            {
                // name has at least one "."...
                pos = name.LastIndexOf('.', pos - 1);

                // The second search starts left of the last dot. If it finds one, only the last
                // two segments are kept, e.g. "Ns.IDevice.Read" becomes "IDevice.Read", while
                // "IDevice.Read" stays unchanged.
                if (pos != -1)
                {
                    // ...it has two "." so there is an application or a namespace
                    name = name.Substring(pos + 1, name.Length - pos - 1);
                }
            }

            // else: then name is already in the shape of "Interface.Method"

            return name;
        }
    }
}
