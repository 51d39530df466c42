/*
 * Raises an event later by calling each delegate of a stored invocation list in turn, all with the
 * same argument array.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	internal class EventRaiseJob : IInvokeJob
	{
		readonly Delegate[] _invocationList;
		readonly object[] _arguments;
		readonly IEventLogger _eventLogger;

		public EventRaiseJob(IEventLogger eventLogger, Delegate[] invocationList, object[] arguments)
		{
			_eventLogger = eventLogger;
			_invocationList = invocationList;
			_arguments = arguments;
		}

		public void DoExecute()
		{
			// The list of forwarded methods is built only when a logger is present.
			List<MethodInfo> forwardedEvents = null;
			if (_eventLogger != null)
			{
				forwardedEvents = new List<MethodInfo>();
			}

			// Each delegate is invoked separately. An exception thrown inside one handler arrives
			// wrapped in TargetInvocationException; it is reported together with that handler's
			// method, and the remaining handlers still run.
			foreach (var invocationDelegate in _invocationList)
			{
				try
				{
					invocationDelegate.DynamicInvoke(_arguments);
					if (forwardedEvents != null)
					{
						forwardedEvents.Add(invocationDelegate.Method);
					}
				}
				catch (TargetInvocationException exception)
				{
					if (_eventLogger != null)
					{
						_eventLogger.ReportException(exception, invocationDelegate.Method);
					}
				}
			}
			// Only handlers that returned without throwing are reported as forwarded.
			if (_eventLogger != null && forwardedEvents != null)
			{
				_eventLogger.EventForwarded(forwardedEvents.ToArray());
			}
		}
	}
}
