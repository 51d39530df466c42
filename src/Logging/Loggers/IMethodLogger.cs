using System;

namespace Cynorix.InteractionManagement.Logging.Loggers
{
    /// <summary>
    /// Logs a synchronous method call.
    /// </summary>
    internal interface IMethodLogger : IMethodEnder
    {
        void BeginMethod(string methodName, params object[] parameters);

        /// <summary>
        /// Logs the out parameters along with the return value of the call.
        /// </summary>
        void EndMethod(object returnValue, params object[] outParams);
    }
}
