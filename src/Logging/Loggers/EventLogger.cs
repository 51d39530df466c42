using System.Linq;
using System.Reflection;

using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.LogQueue;

namespace Cynorix.InteractionManagement.Logging.Loggers
{
    /// <summary>
    /// Special logger implementation for logging events.
    /// </summary>
    internal class EventLogger : LoggerBase, IEventLogger
    {
        /// <summary>
        /// Holds the most recently invoked event entry. EventForwarded and ReportException link to
        /// it, so they always relate to the last event logged. It is null until EventInvoked runs.
        /// </summary>
        private EventInvokedLogEntry _eventInvokedLogEntry = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="EventLogger"/> class.
        /// </summary>
        /// <param name = "loggingQueue">The logging queue.</param>
        /// <param name = "logLevel">The log level.</param>
        /// <param name="interactorId">The interactor id.</param>
        /// <param name="interfaceName">Name of the iterated interface.</param>
        public EventLogger(ILoggingQueue loggingQueue, LogLevel logLevel, uint interactorId, string interfaceName)
            : base(loggingQueue, logLevel, interactorId, interfaceName)
        {
        }

        #region IEventLogger Members

        /// <summary>
        /// Logs an event call, regardless of whether an error occurs during execution or not.
        /// </summary>
        /// <param name="eventName">Name of the event.</param>
        /// <param name="parameters">The parameters of the event.</param>
        public void EventInvoked(string eventName, params object[] parameters)
        {
            // Replaces the previous invoked entry, so forwarding logged after this point refers to
            // this event.
            _eventInvokedLogEntry = new EventInvokedLogEntry();

            PrepareLogEntry(_eventInvokedLogEntry);
            _eventInvokedLogEntry.EventName = FormatMemberName(eventName);

            if (LogLevel == LogLevel.Full)
            {
                // Event arguments are recorded only at Full level.
                _eventInvokedLogEntry.SetParameters(GetParameterInfos(parameters));
            }

            AddToLog(_eventInvokedLogEntry);
        }

        /// <summary>
        /// Logs an event call that is forwarded to an application's event handler.
        /// </summary>
        /// <param name="eventHandlers">The event handlers.</param>
        public void EventForwarded(MethodInfo[] eventHandlers)
        {
            // Linked to whichever event EventInvoked logged last on this logger.
            EventForwardedLogEntry logEntry = new EventForwardedLogEntry(_eventInvokedLogEntry);

            PrepareLogEntry(logEntry);

            if (LogLevel == LogLevel.Full)
            {
                // Only handler method names are kept, copied into a new read-only list. At Full
                // level eventHandlers must not be null.
                logEntry.SetEventHandlers(eventHandlers.Select((handler => handler.Name)).ToList().AsReadOnly());
            }

            AddToLog(logEntry);
        }

        /// <summary>
        /// Reports an exception of an event handler.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="eventHandler">The event handler.</param>
        public void ReportException(System.Exception exception, MethodInfo eventHandler)
        {
            // The exception is tied to the last invoked event, not to a specific forwarded entry.
            // The failing handler is recorded separately in InvokedMethod.
            ExceptionLogEntry logEntry = new ExceptionLogEntry(_eventInvokedLogEntry);

            PrepareLogEntry(logEntry);
            logEntry.Exception = exception;
            logEntry.InvokedMethod = eventHandler;

            AddToLog(logEntry);
        }

        #endregion IEventLogger Members
    }
}
