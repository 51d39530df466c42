using System;
using System.Diagnostics.CodeAnalysis;

using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.LogQueue;

namespace Cynorix.InteractionManagement.Logging.Loggers
{
    /// <summary>
    /// Special logger implementation for logging methods and properties.
    /// </summary>
    internal class MethodLogger : LoggerBase, IMethodLogger
    {
        /// <summary>
        /// Holds the last begun method. Each BeginMethod replaces it, so end and exception entries
        /// always relate to the most recent begin on this logger.
        /// </summary>
        private BeginMethodLogEntry _beginLogEntry = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="MethodLogger"/> class.
        /// </summary>
        /// <param name="loggingQueue">The logging queue.</param>
        /// <param name="logLevel">The log level.</param>
        /// <param name="interactorId">The interactor id.</param>
        /// <param name="interfaceName">Name of the iterated interface.</param>
        internal MethodLogger(ILoggingQueue loggingQueue, LogLevel logLevel, uint interactorId, string interfaceName)
            : base(loggingQueue, logLevel, interactorId, interfaceName)
        {
        }

        #region IMethodLogger Members

        /// <summary>
        /// Begins the method.
        /// </summary>
        /// <param name="methodName">Name of the method.</param>
        /// <param name="parameters">The parameters.</param>
        public void BeginMethod(string methodName, params object[] parameters)
        {
            // A new begin entry overwrites the previous one, even if that method was never ended.
            _beginLogEntry = new BeginMethodLogEntry();

            PrepareLogEntry(_beginLogEntry);

            _beginLogEntry.MethodName = FormatMemberName(methodName);

            if (LogLevel == LogLevel.Full)
            {
                // Arguments are recorded only at Full level; below that, Parameters stays null.
                _beginLogEntry.SetParameters(GetParameterInfos(parameters));
            }

            AddToLog(_beginLogEntry);
        }

        /// <summary>
        /// Ends the method.
        /// </summary>
        public void EndMethod()
        {
            // Without a prior BeginMethod nothing is logged, so an end without a begin is silently
            // dropped.
            if (_beginLogEntry != null)
            {
                EndMethodLogEntry endMethodLogEntry = new EndMethodLogEntry(_beginLogEntry);

                PrepareLogEntry(endMethodLogEntry);
                AddToLog(endMethodLogEntry);
            }
        }

        /// <summary>
        /// Ends the method.
        /// </summary>
        /// <param name="returnValue">The return value.</param>
        public void EndMethod(object returnValue)
        {
            if (_beginLogEntry != null)
            {
                EndMethodLogEntry endMethodLogEntry = new EndMethodLogEntry(_beginLogEntry);

                PrepareLogEntry(endMethodLogEntry);

                // The return value is recorded at every log level, unlike the begin parameters.
                endMethodLogEntry.ReturnValue = Cynorix.InteractionManagement.Logging.ParameterInfos.ParameterInfoFactory.Create(returnValue);

                AddToLog(endMethodLogEntry);
            }
        }

        /// <summary>
        /// Ends the method.
        /// </summary>
        /// <param name="returnValue">The return value.</param>
        /// <param name="outParams">The outParams.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Already implicitely done in IParameterInfo.Create(param).")]
        public void EndMethod(object returnValue, params object[] outParams)
        {
            if (_beginLogEntry != null)
            {
                EndMethodLogEntry endMethodLogEntry = new EndMethodLogEntry(_beginLogEntry);

                PrepareLogEntry(endMethodLogEntry);

                endMethodLogEntry.ReturnValue = Cynorix.InteractionManagement.Logging.ParameterInfos.ParameterInfoFactory.Create(returnValue);

                // Out parameters are also recorded regardless of log level.
                endMethodLogEntry.SetOutParameters(GetParameterInfos(outParams));

                AddToLog(endMethodLogEntry);
            }
        }

        /// <summary>
        /// Reports the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public void ReportException(Exception exception)
        {
            // Without a prior BeginMethod the exception is not logged at all.
            if (_beginLogEntry != null)
            {
                ExceptionLogEntry exceptionLogEntry = new ExceptionLogEntry(_beginLogEntry);

                PrepareLogEntry(exceptionLogEntry);
                exceptionLogEntry.Exception = exception;

                AddToLog(exceptionLogEntry);
            }
        }

        #endregion IMethodLogger Members
    }
}
