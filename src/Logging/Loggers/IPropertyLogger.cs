/*
 * Each access is logged in two steps: a begin with the name (and for a set, the new value), then
 * an end or ReportException.
 */
using System;

namespace Cynorix.InteractionManagement.Logging.Loggers
{
    /// <summary>
    /// Logs a property access.
    /// </summary>
    internal interface IPropertyLogger
    {
        void BeginGet(string propertyName);

        void EndGet(object returnValue);

        void BeginSet(string propertyName, object propertyValue);

        void EndSet();

        void ReportException(Exception exception);
    }
}
