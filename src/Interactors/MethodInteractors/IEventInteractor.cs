using System;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// Forwards an event of the wrapped object to the handlers on the invoke job thread.
    /// </summary>
    internal interface IEventInteractor
    {
        /// <summary>
        /// A null delegate raises nothing. Otherwise the parameters are logged and handed to the
        /// handlers as one job.
        /// </summary>
        void EventInvoke(string eventName, MulticastDelegate eventDelegate, params object[] parameters);

        /// <summary>
        /// Single-parameter form. It logs the event even when there are no handlers.
        /// </summary>
        void EventInvoke<T>(string eventName, MulticastDelegate eventDelegate, T parameter);
    }
}
