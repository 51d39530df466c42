using System;

using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.LogQueue;

namespace Cynorix.InteractionManagement.Logging.Loggers
{
    /// <summary>
    /// Special logger implementation for logging properties.
    /// </summary>
    internal class PropertyLogger : LoggerBase, IPropertyLogger
    {
        /// <summary>
        /// Kept so the end and exception entries can be built from the matching begin entry; each
        /// Begin call replaces the stored one.
        /// </summary>
        private BeginGetLogEntry _beginGetLogEntry;
        private BeginSetLogEntry _beginSetLogEntry;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyLogger"/> class.
        /// </summary>
        /// <param name="loggingQueue">The logging queue.</param>
        /// <param name="logLevel">The log level.</param>
        /// <param name="interactorId">The interactor id.</param>
        /// <param name="interfaceName">Name of the iterated interface.</param>
        internal PropertyLogger(ILoggingQueue loggingQueue, LogLevel logLevel, uint interactorId, string interfaceName)
            : base(loggingQueue, logLevel, interactorId, interfaceName)
        {
        }

        #region IPropertyLogger Members

        /// <summary>
        /// Begins the get.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void BeginGet(string propertyName)
        {
            // create BeginGetLogEntry...
            _beginGetLogEntry = new BeginGetLogEntry();

            // ... and prepare it
            PrepareLogEntry(_beginGetLogEntry);
            // Normalized to the "Interface.Member" form, see FormatMemberName.
            _beginGetLogEntry.PropertyName = FormatMemberName(propertyName);

            // write log entry
            AddToLog(_beginGetLogEntry);
        }

        /// <summary>
        /// Ends the get.
        /// </summary>
        /// <param name="returnValue">The return value of the get method.</param>
        public void EndGet(object returnValue)
        {
            // Without a preceding BeginGet on this logger there is no entry to pair with, so
            // nothing is logged.
            if (_beginGetLogEntry != null)
            {
                // create EndGetLogEntry...
                EndGetLogEntry logEntry = new EndGetLogEntry(_beginGetLogEntry);

                // ... and prepare it...
                PrepareLogEntry(logEntry);

                // ...add the parameters if needed...
                if (LogLevel == LogLevel.Full)
                {
                    // The returned value is captured only at Full level; other levels log the
                    // access alone.
                    logEntry.Parameter = Cynorix.InteractionManagement.Logging.ParameterInfos.ParameterInfoFactory.Create(returnValue);
                }

                // ...and add the log entry to the queue
                AddToLog(logEntry);
            }
        }

        /// <summary>
        /// Begins the set.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">The property value that has to be set.</param>
        public void BeginSet(string propertyName, object propertyValue)
        {
            // create BeginSetLogEntry...
            _beginSetLogEntry = new BeginSetLogEntry();

            // ... and prepare it...
            PrepareLogEntry(_beginSetLogEntry);
            _beginSetLogEntry.PropertyName = FormatMemberName(propertyName);

            // ...add the parameters if needed...
            if (LogLevel == LogLevel.Full)
            {
                // As for get, the new value is captured only at Full level.
                _beginSetLogEntry.Parameter = Cynorix.InteractionManagement.Logging.ParameterInfos.ParameterInfoFactory.Create(propertyValue);
            }

            // ...and add the log entry to the queue
            AddToLog(_beginSetLogEntry);
        }

        /// <summary>
        /// Ends the set.
        /// </summary>
        public void EndSet()
        {
            // Nothing is logged unless BeginSet ran on this logger first.
            if (_beginSetLogEntry != null)
            {
                // create EndSetLogEntry...
                EndSetLogEntry logEntry = new EndSetLogEntry(_beginSetLogEntry);

                // ... and prepare it...
                PrepareLogEntry(logEntry);

                // ...and add the log entry to the queue
                AddToLog(logEntry);
            }
        }

        /// <summary>
        /// Reports the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public void ReportException(Exception exception)
        {
            // The two checks are independent: if both a get and a set were begun on this logger,
            // the exception is logged against each of them.
            if (_beginGetLogEntry != null)
            {
                // this is a get call...
                ExceptionLogEntry logEntry = new ExceptionLogEntry(_beginGetLogEntry);
                PrepareLogEntry(logEntry);
                logEntry.Exception = exception;
                AddToLog(logEntry);
            }

            if (_beginSetLogEntry != null)
            {
                // this is a set call...
                ExceptionLogEntry logEntry = new ExceptionLogEntry(_beginSetLogEntry);
                PrepareLogEntry(logEntry);
                logEntry.Exception = exception;
                AddToLog(logEntry);
            }
        }

        #endregion IPropertyLogger Members
    }
}
