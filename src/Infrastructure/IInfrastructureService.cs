using System;

using Cynorix.InteractionManagement.Interactors;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Cynorix.InteractionManagement.InvocationThreads;
using Cynorix.InteractionManagement.Logging;

namespace Cynorix.InteractionManagement
{
    /// <summary>
    /// The services an interactor needs: IDs, logging, the invoke job handler and the call interactors.
    /// </summary>
    internal interface IInfrastructureService
    {
        /// <summary>
        /// Gets a new unique interaction-ID.
        /// </summary>
        uint GenerateInteractionId { get; }

        /// <summary>
        /// Gets the logging service.
        /// </summary>
        ILoggingService Log { get; }

        /// <summary>
        /// Gets the handler that executes callbacks and events on its invoke job thread.
        /// </summary>
        IInvokeJobHandler InvokeJobHandler { get; }

        /// <summary>
        /// Gets the thread-id of the user interface thread, if the interaction manager was initialized on it.
        /// </summary>
        int? UserInterfaceThreadId { get; }

        /// <summary>
        /// Creates the interactor of an asynchronous call.
        /// </summary>
        IAsyncCallInteractor CreateAsyncCallInteractor(InteractorBase caller, ProgressCallback progress, AsyncCallback callback, object asyncState);

        /// <summary>
        /// Creates the interactor of an asynchronous call with a typed progress callback.
        /// </summary>
        IAsyncCallInteractor CreateAsyncCallInteractor<T>(InteractorBase caller, ProgressCallback<T> progress, AsyncCallback callback, object asyncState)
            where T : class;

        /// <summary>
        /// Creates the interactor of a synchronous call.
        /// </summary>
        ISynchronousCallInteractor CreateSynchronousCallInteractor(InteractorBase caller);

        /// <summary>
        /// Creates the interactor of a synchronous call for an object that is no interactor.
        /// </summary>
        ISynchronousCallInteractor CreateSynchronousCallInteractor(uint interactorId, string interfaceName);

        /// <summary>
        /// Creates the interactor of a property access.
        /// </summary>
        IPropertyInteractor CreatePropertyInteractor(InteractorBase caller);

        /// <summary>
        /// Creates the interactor of a property access for an object that is no interactor.
        /// </summary>
        IPropertyInteractor CreatePropertyInteractor(uint interactorId, string interfaceName);

        /// <summary>
        /// Creates the interactor of an event.
        /// </summary>
        IEventInteractor CreateEventInteractor(InteractorBase caller);

        /// <summary>
        /// Creates the interactor of an event for an object that is no interactor.
        /// </summary>
        IEventInteractor CreateEventInteractor(uint interactorId, string interfaceName);
    }
}
