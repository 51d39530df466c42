using System;

using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.LogQueue;

namespace Cynorix.InteractionManagement.Logging.Loggers
{
    /// <summary>
    /// Special logger implementation for logging asynchronous calls.
    /// </summary>
    internal class AsyncMethodLogger : LoggerBase, IAsyncMethodLogger
    {
        /// <summary>
        /// Holds the first begin entry created by this logger. Later BeginMethod calls reuse its
        /// AsyncEntryId, so the begin, invoke and end steps of one asynchronous call share an id.
        /// </summary>
        private BeginAsyncLogEntry _beginLogEntry = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncMethodLogger"/> class.
        /// </summary>
        /// <param name="loggingQueue">The logging queue.</param>
        /// <param name="logLevel">The log level.</param>
        /// <param name="interactorId">The interactor id.</param>
        /// <param name="interfaceName">Name of the iterated interface.</param>
        public AsyncMethodLogger(ILoggingQueue loggingQueue, LogLevel logLevel, uint interactorId, string interfaceName)
            : base(loggingQueue, logLevel, interactorId, interfaceName)
        {
        }

        /// <summary>
        /// Class extending the IMethodEnder interface, which adds the incomplete async log entry to the required log location.
        /// </summary>
        private class AsyncMethodEnder : IMethodEnder
        {
            /// <summary>
            /// Each ender keeps the begin entry it was created for, so end and exception entries
            /// link to that step even if the logger begins another one.
            /// </summary>
            private readonly BeginAsyncLogEntry _beginLogEntry = null;
            /// <summary>
            /// The nested class has no reference to the logger instance, so adding to the log goes
            /// through this delegate.
            /// </summary>
            private readonly Action<LogEntry> _addToLog = null;

            /// <summary>
            /// Initializes a new instance of the <see cref="AsyncMethodEnder"/> class.
            /// </summary>
            /// <param name="beginLogEntry">The start log entry of the async call.</param>
            /// <param name="addToLog">The action that has to be called to add the end log entry to the log.</param>
            public AsyncMethodEnder(BeginAsyncLogEntry beginLogEntry, Action<LogEntry> addToLog)
            {
                // The begin entry must not be null. EndAsyncLogEntry throws ArgumentNullException
                // otherwise.
                _beginLogEntry = beginLogEntry;
                _addToLog = addToLog;
            }

            /// <summary>
            /// Trace method exit with no return value.
            /// </summary>
            public void EndMethod()
            {
                // Takes its AsyncEntryType from the begin entry, so the end reports the same kind
                // of step.
                EndAsyncLogEntry logEntry = new EndAsyncLogEntry(_beginLogEntry);

                PrepareLogEntry(logEntry);

                // Uses the logger's AddToLog, which was captured when BeginMethod created this
                // ender.
                _addToLog(logEntry);
            }

            /// <summary>
            /// Trace method exit with return value.
            /// </summary>
            /// <param name="returnValue">
            /// Return value of the method.
            /// </param>
            public void EndMethod(object returnValue)
            {
                EndAsyncLogEntry logEntry = new EndAsyncLogEntry(_beginLogEntry);

                PrepareLogEntry(logEntry);

                // Unlike the begin parameters, the return value is recorded at every log level.
                logEntry.ReturnValue = Cynorix.InteractionManagement.Logging.ParameterInfos.ParameterInfoFactory.Create(returnValue);

                _addToLog(logEntry);
            }

            /// <summary>
            /// Trace method exit with exception.
            /// </summary>
            /// <param name="exception">
            /// Thrown exception.
            /// </param>
            public void ReportException(Exception exception)
            {
                // Links the failure to the begin entry of this asynchronous step.
                ExceptionLogEntry logEntry = new ExceptionLogEntry(_beginLogEntry);

                PrepareLogEntry(logEntry);

                // The exception is stored as given, and no null check is made here.
                logEntry.Exception = exception;

                _addToLog(logEntry);
            }

            /// <summary>
            /// Prepares the log entry.
            /// </summary>
            /// <param name="logEntry">The log entry.</param>
            private void PrepareLogEntry(LogEntry logEntry)
            {
                logEntry.InitializeContext();
                // Level and interactor come from the begin entry, because this nested class cannot
                // read the logger's own settings.
                logEntry.Level = _beginLogEntry.Level;
                logEntry.InteractorId = _beginLogEntry.InteractorId;
            }
        }

        #region IAsyncMethodLogger Members

        /// <summary>
        /// Logs an asynchronous method's start, regardless of whether an error occurs during asynchronous execution or not.
        /// </summary>
        /// <param name="asyncEntryType">Type of the asynchronous entry.</param>
        /// <param name="methodName">Name of the method that starts the invoke call and returns immediately.</param>
        /// <param name="parameters">Parameters to be logged.</param>
        /// <returns>
        /// An object that allows the logger to end the method.
        /// </returns>
        public IMethodEnder BeginMethod(AsyncLogEntryType asyncEntryType, string methodName, params object[] parameters)
        {
            // the begin log entry
            BeginAsyncLogEntry logEntry;

            // (this takes care if the same log entry is used within the usage (begin/invoke/end) of the same asynchronous call...
            if (_beginLogEntry == null)
            {
                // ...this is the first usage, create BeginAsyncLogEntry...
                logEntry = new BeginAsyncLogEntry();
                // Only the first entry is stored. Later calls create new entries with its
                // AsyncEntryId and never replace this field.
                _beginLogEntry = logEntry;
            }
            else
            {
                // ...this is not the first usage
                logEntry = new BeginAsyncLogEntry(_beginLogEntry.AsyncEntryId);
            }

            // ...prepare it...
            logEntry.AsyncEntryType = asyncEntryType;
            PrepareLogEntry(logEntry);

            // ...depending on the type add some specific information...
            if (asyncEntryType == AsyncLogEntryType.AsyncMethodExternal || asyncEntryType == AsyncLogEntryType.AsyncMethodInternal)
            {
                // Only method-type steps get a method name; other kinds leave MethodName unset.
                logEntry.MethodName = FormatMemberName(methodName);
            }

            // ...add the parameters if needed...
            if (LogLevel == LogLevel.Full)
            {
                // Parameters are captured only at Full level. Otherwise the entry's Parameters
                // stays null.
                logEntry.SetParameters(GetParameterInfos(parameters));
            }

            // ...and add the log entry to the queue
            AddToLog(logEntry);

            // return the AsyncMethodEnder
            return new AsyncMethodEnder(logEntry, AddToLog);
        }

        #endregion IAsyncMethodLogger Members
    }
}
