using System;
using System.Collections.Generic;
using System.Linq;

using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>
    /// Base class of the interactors that carry out one call, property access, event or callback of an interactor:
    /// they log it and wrap the standard interfaces that cross the boundary in their interactors.
    /// </summary>
    internal abstract class InvokeInteractorBase
    {
        /// <summary>
        /// The standard interfaces that have an interactor.
        /// </summary>
        private static readonly HashSet<Type> InteractorInterfaces = new HashSet<Type>(
            typeof(InteractorBase).Assembly.GetTypes()
                .Select(type => type.BaseType)
                .Where(baseType => baseType != null && baseType.IsGenericType &&
                    (baseType.GetGenericTypeDefinition() == typeof(Interactor<>) || baseType.GetGenericTypeDefinition() == typeof(RootInteractor<>)))
                .Select(baseType => baseType.GetGenericArguments()[0]));

        private readonly IInfrastructureService _infrastructureService;
        /// <summary>
        /// Null when the instance was built from an id and interface name; CheckResult then creates
        /// a fresh initial wrapper instead of reusing a child of the caller.
        /// </summary>
        private readonly InteractorBase _caller;

        /// <summary>
        /// Initializes a new instance for a call of the interactor <paramref name="caller"/>.
        /// </summary>
        protected InvokeInteractorBase(IInfrastructureService infrastructureService, InteractorBase caller)
            : this(infrastructureService, caller.InteractorId, caller.InterfaceName)
        {
            // caller must not be null, because the chained constructor reads its id and interface
            // name before this line runs.
            _caller = caller;
        }

        /// <summary>
        /// Initializes a new instance for a call that no interactor makes.
        /// </summary>
        protected InvokeInteractorBase(IInfrastructureService infrastructureService, uint interactorId, string interfaceName)
        {
            _infrastructureService = infrastructureService;
            InteractorId = interactorId;
            InterfaceName = interfaceName;
        }

        internal uint InteractorId { get; }

        internal string InterfaceName { get; }

        protected IMethodLogger GetMethodLogger()
        {
            // Log may be null; every logger getter then returns null and all logging calls of the
            // call interactors are skipped.
            return _infrastructureService.Log?.GetMethodLogger(this);
        }

        protected IPropertyLogger GetPropertyLogger()
        {
            return _infrastructureService.Log?.GetPropertyLogger(this);
        }

        protected IEventLogger GetEventLogger()
        {
            return _infrastructureService.Log?.GetEventLogger(this);
        }

        protected IAsyncMethodLogger GetAsyncMethodLogger()
        {
            return _infrastructureService.Log?.GetAsyncMethodLogger(this);
        }

        /// <summary>
        /// Wraps a value that the wrapped object returns in the interactor of its declared standard interface; the caller's
        /// existing child interactor of the same object is reused. Any other value comes back unchanged.
        /// </summary>
        protected T CheckResult<T>(T value)
        {
            // Null values, values that are already interactors and declared types without an
            // interactor come back as they are, so an interactor is never wrapped again.
            if (!NeedsInteractor(value, typeof(T)))
            {
                return value;
            }

            if (_caller != null)
            {
                return (T)_caller.Wrap(value, typeof(T), _infrastructureService);
            }

            // With no caller there are no existing children to reuse, so each call here creates a
            // new initial wrapper.
            return (T)InteractorBase.CreateInitialWrapper(value, typeof(T), _infrastructureService);
        }

        /// <summary>
        /// Wraps a value that is handed to the wrapped object as <see cref="CheckResult{T}"/> does, so that the wrapped object's
        /// calls back are logged too and the caller's release terminates the wrapper.
        /// </summary>
        protected T CheckArgument<T>(T value)
        {
            // Arguments follow the same rule as results, so an interactor-typed argument reaches
            // the wrapped object as its interactor.
            return CheckResult(value);
        }

        private static bool NeedsInteractor(object value, Type declaredType)
        {
            // The match is on the declared type T, not on the runtime type. InteractorInterfaces
            // holds only the generic argument of classes whose direct base is Interactor<> or
            // RootInteractor<>, so a value declared as object or as a derived interface is not
            // wrapped.
            return value != null && !(value is InteractorBase) && InteractorInterfaces.Contains(declaredType);
        }
    }
}
