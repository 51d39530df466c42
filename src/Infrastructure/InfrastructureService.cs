/*
 * Bundles what the interactors for one loaded object share: the logging service, the source of
 * interaction IDs, the job handler that runs their calls, and the UI thread ID. InteractionManager
 * builds one instance per loaded object, passing in its own generator and logging service and a
 * job handler from its CreateJobHandler. Each Create method builds a new interactor and passes
 * this instance to it, so every interactor it creates reaches the same services. Each kind comes
 * in two overloads: one built from an existing InteractorBase caller, the other from an interactor
 * ID and interface name.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Cynorix.InteractionManagement.Interactors;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Cynorix.InteractionManagement.InvocationThreads;
using Cynorix.InteractionManagement.Logging;

namespace Cynorix.InteractionManagement
{
    /// <summary>
    /// This class is used to provide implementation of <see cref="IInfrastructureService"/>.
    /// </summary>
    internal class InfrastructureService : IInfrastructureService, IInteractionIdGenerator
    {
        /// <summary>
        /// The manager passes the same generator to every instance it builds, so IDs come from one
        /// counter across all loaded objects and do not restart per object.
        /// </summary>
        private readonly IInteractionIdGenerator _interactionIdGenerator;
        /// <summary>
        /// Either the manager's single shared handler or a new handler for this object, depending
        /// on the configuration; its reference counter was incremented before it was handed in
        /// here.
        /// </summary>
        private readonly IInvokeJobHandler _jobHandler;
        /// <summary>
        /// The instance the manager owns and disposes; this class only hands it out and never
        /// disposes it.
        /// </summary>
        private readonly ILoggingService _loggingService;

        /// <summary>
        /// Initializes a new instance of the <see cref="InfrastructureService"/> class.
        /// </summary>
        /// <param name="loggingService">The <see cref="ILoggingService"/> that should be provided. If <see langword="null"/>
        /// logging is disabled.</param>
        /// <param name="interactionIdGenerator">The <see cref="IInteractionIdGenerator"/> that provides unique IDs for the current <see cref="InteractionManager"/> instance.</param>
        /// <param name="jobHandler">The <see cref="IInvokeJobHandler"/> that provides infrastructure to execute jobs within a defined thread.</param>
        /// <param name="uiThreadId">the thread-id of UI Thread</param>
        internal InfrastructureService(ILoggingService loggingService, IInteractionIdGenerator interactionIdGenerator, IInvokeJobHandler jobHandler, int? uiThreadId)
        {
            _loggingService = loggingService;
            _interactionIdGenerator = interactionIdGenerator;
            _jobHandler = jobHandler;
            // Captured when the object is loaded: null unless the manager's Initialize(true) ran
            // first, and a later Initialize call does not update this instance.
            UserInterfaceThreadId = uiThreadId;
        }

        /// <inheritdoc />
        public uint GenerateInteractionId => _interactionIdGenerator.GenerateInteractionId;

        /// <inheritdoc />
        public ILoggingService Log => _loggingService;

        /// <inheritdoc />
        public IInvokeJobHandler InvokeJobHandler => _jobHandler;

        /// <inheritdoc />
        public int? UserInterfaceThreadId { get; private set; }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "AsyncCallInteractor can be disposed inside IAsyncResult.AsyncWaitHandle.")]
        public IAsyncCallInteractor CreateAsyncCallInteractor(InteractorBase caller, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Nothing here keeps a reference to the new interactor, so the caller owns it from
            // this point on.
            return new AsyncCallInteractor(this, caller, progress, callback, asyncState);
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "AsyncCallInteractor can be disposed inside IAsyncResult.AsyncWaitHandle.")]
        public IAsyncCallInteractor CreateAsyncCallInteractor<T>(InteractorBase caller, ProgressCallback<T> progress, AsyncCallback callback, object asyncState)
            where T : class
        {
            // The same as the non-generic overload, except that progress reports arrive as a
            // reference type T.
            return new AsyncCallInteractor<T>(this, caller, progress, callback, asyncState);
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "SynchronousCallInteractor can be disposed inside AsyncInteractionProcessCompletedEventArgs.SynchronousCallInteractor.")]
        public ISynchronousCallInteractor CreateSynchronousCallInteractor(InteractorBase caller)
        {
            // The new interactor is built from the caller, an existing interactor.
            return new SynchronousCallInteractor(this, caller);
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "SynchronousCallInteractor can be disposed inside AsyncInteractionProcessCompletedEventArgs.SynchronousCallInteractor.")]
        public ISynchronousCallInteractor CreateSynchronousCallInteractor(uint interactorId, string interfaceName)
        {
            // Used where no caller interactor is at hand; the ID and interface name identify the
            // interactor directly.
            return new SynchronousCallInteractor(this, interactorId, interfaceName);
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "PropertyInteractor can be disposed inside AsyncInteractionProcessCompletedEventArgs.PropertyInteractor.")]
        public IPropertyInteractor CreatePropertyInteractor(InteractorBase caller)
        {
            // Built from the caller, like the synchronous call interactor above.
            return new PropertyInteractor(this, caller);
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "PropertyInteractor can be disposed inside AsyncInteractionProcessCompletedEventArgs.PropertyInteractor.")]
        public IPropertyInteractor CreatePropertyInteractor(uint interactorId, string interfaceName)
        {
            // The ID-based overload, parallel to the synchronous one above.
            return new PropertyInteractor(this, interactorId, interfaceName);
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "EventInteractor can be disposed inside AsyncInteractionProcessCompletedEventArgs.EventInteractor.")]
        public IEventInteractor CreateEventInteractor(InteractorBase caller)
        {
            // Built from the caller and sharing this instance's services.
            return new EventInteractor(this, caller);
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "EventInteractor can be disposed inside AsyncInteractionProcessCompletedEventArgs.EventInteractor.")]
        public IEventInteractor CreateEventInteractor(uint interactorId, string interfaceName)
        {
            // The ID-based overload; the caller takes ownership of the result as with the others.
            return new EventInteractor(this, interactorId, interfaceName);
        }
    }
}
