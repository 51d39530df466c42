using System;

namespace Cynorix.InteractionManagement.Logging.Loggers
{
    /// <summary>
    /// Ends the logging of a method call.
    /// </summary>
    internal interface IMethodEnder
    {
        void EndMethod();

        /// <summary>
        /// Used for methods with a return value; EndMethod() serves void methods.
        /// </summary>
        void EndMethod(object returnValue);

        void ReportException(Exception exception);
    }
}
