using System;
using System.Reflection;

namespace Cynorix.InteractionManagement.Logging.Loggers
{
    /// <summary>
    /// Logs an event and its forwarding to the handlers.
    /// </summary>
    internal interface IEventLogger
    {
        void EventInvoked(string eventName, params object[] parameters);

        void EventForwarded(MethodInfo[] eventHandlers);

        /// <summary>
        /// Names the handler that threw, so each failing handler is reported on its own.
        /// </summary>
        void ReportException(Exception exception, MethodInfo eventHandler);
    }
}
