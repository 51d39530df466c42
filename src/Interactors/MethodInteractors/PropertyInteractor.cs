/*
 * Wraps property getters and setters with optional logging and the base class's value checks.
 * PropertyGet runs the getter, passes its result through CheckResult and returns that checked
 * value; PropertySet passes the value through CheckArgument and hands the outcome to the setter.
 * When GetPropertyLogger returns null, each call runs with no logging at all.
 */
using Cynorix.InteractionManagement.Logging.Loggers;
using System;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    internal class PropertyInteractor : InvokeInteractorBase, IPropertyInteractor
    {
        public PropertyInteractor(IInfrastructureService infrastructureService, InteractorBase caller)
            : base(infrastructureService, caller)
        {
        }

        public PropertyInteractor(IInfrastructureService infrastructureService, uint interactorId, string interfaceName)
            : base(infrastructureService, interactorId, interfaceName)
        {
        }

        /// <summary>
        /// Logging and checking <br />
        /// </summary>
        /// <typeparam name="T">Type of the result</typeparam>
        /// <param name="propertyName">name of the property</param>
        /// <param name="getter">delegate to the getter</param>
        /// <returns>Result of the getter</returns>
        public T PropertyGet<T>(string propertyName, Func<T> getter)
        {
            IPropertyLogger logger = GetPropertyLogger();
            if (logger != null)
            {
                logger.BeginGet(propertyName);
            }

            T result;
            try
            {
                // An exception from either the getter or CheckResult lands in the catch below, so
                // a failed get logs BeginGet and ReportException but never EndGet.
                result = CheckResult(getter());
            }
            catch (Exception ex)
            {
                if (logger != null)
                {
                    logger.ReportException(ex);
                }
                // A bare throw rethrows the original exception with its stack trace after it has
                // been reported.
                throw;
            }

            if (logger != null)
            {
                // EndGet logs the checked result, which is the same value returned to the caller.
                logger.EndGet(result);
            }

            return result;
        }

        /// <summary>
        /// Logging and checing <br />
        /// </summary>
        /// <param name="propertyName">Name of the property</param>
        /// <param name="setter">Delegate to the setter</param>
        /// <param name="value">Property value being set</param>
        public void PropertySet<T>(string propertyName, Action<T> setter, T value)
        {
            IPropertyLogger logger = GetPropertyLogger();
            if (logger != null)
            {
                // The raw value is logged before CheckArgument runs, so a value the check rejects
                // still appears in BeginSet.
                logger.BeginSet(propertyName, value);
            }

            try
            {
                // The setter receives whatever CheckArgument returns rather than value itself.
                setter(CheckArgument(value));
            }
            catch (Exception ex)
            {
                if (logger != null)
                {
                    logger.ReportException(ex);
                }
                throw;
            }

            if (logger != null)
            {
                // Reached only when the check and the setter both complete without throwing.
                logger.EndSet();
            }
        }
    }
}
