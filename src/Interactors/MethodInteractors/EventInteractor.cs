/*
 * Raises events by logging the invocation and then queueing an event-raise job on the shared
 * invoke job handler rather than calling subscribers directly. Each constructor takes the job
 * handler from the infrastructure service, and each overload hands the handler the current
 * subscriber list, the logger and the prepared arguments. The params overload covers any number of
 * arguments and the generic overload a single typed one.
 */
using System;
using Cynorix.InteractionManagement.InvocationThreads;
using Cynorix.InteractionManagement.Logging.Loggers;
using Cynorix.InteractionManagement.Utilities;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    class EventInteractor : InvokeInteractorBase, IEventInteractor
    {
        private readonly IInvokeJobHandler _invokeJobHandler;

        public EventInteractor(IInfrastructureService infrastructureService, uint interactorId, string interfaceName)
            : base(infrastructureService, interactorId, interfaceName)
        {
            _invokeJobHandler = infrastructureService.InvokeJobHandler;
        }

        public EventInteractor(IInfrastructureService infrastructureService, InteractorBase caller)
            : base(infrastructureService, caller)
        {
            _invokeJobHandler = infrastructureService.InvokeJobHandler;
        }

        public void EventInvoke(string eventName, MulticastDelegate eventDelegate, params object[] parameters)
        {
            // With no subscribers the params overload returns before logging, so nothing is
            // recorded for that raise.
            if (eventDelegate == null) return;

            IEventLogger eventLogger = GetEventLogger();
            if (eventLogger != null)
            {
                eventLogger.EventInvoked(eventName, parameters);
            }

            // Delegates are immutable, so this array fixes the handlers at raise time and later
            // subscribes or unsubscribes do not affect the queued job.
            Delegate[] eventList = eventDelegate.GetInvocationList();
            object[] parametersClone = CynorixDatatypeHelper.CloneCynorixDatatypeObjects(parameters);
            // The logger goes along with the job even when it is null.
            _invokeJobHandler.AddEventRaiseJob(eventLogger, eventList, parametersClone);
           
        }

        public void EventInvoke<T>(string eventName, MulticastDelegate eventDelegate, T parameter)
        {
            IEventLogger eventLogger = GetEventLogger();
            if (eventLogger != null)
            {
                eventLogger.EventInvoked(eventName, new object[] { parameter });
            }
            // Here the null check only guards queueing, so a raise with no subscribers is still
            // logged through EventInvoked, unlike the params overload.
            if (eventDelegate != null)
            {
                Delegate[] eventList = eventDelegate.GetInvocationList();
                object parameterClone = CynorixDatatypeHelper.CloneCynorixDatatypeObject(parameter);
                _invokeJobHandler.AddEventRaiseJob(eventLogger, eventList, new object[] { parameterClone });
            }
        }
    }
}
