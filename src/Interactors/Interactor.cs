/*
 * Binds an interactor to one wrapped object of interface T and supplies the checks that every
 * derived interactor uses. Initialize stores the object before the base initialization runs, and
 * WrappedObject guards every later access. CheckAsyncResult turns an IAsyncResult back into the
 * call interactor that a Begin method returned.
 */
using System;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// This class is the abstract base interactor for a wrapped object
    /// of the interface type <typeparamref name="T"/>.
    /// It derives from <see cref="InteractorBase"/>.
    /// </summary>

    internal abstract class Interactor<T> : InteractorBase where T : class
    {
        internal override bool WrappedObjectEquals(object compare)
        {
            // The static Object.Equals handles null on either side, so after ReleaseWrappedObject
            // this matches only null.
            return Object.Equals(_wrappedObject, compare);
        }

        internal override Type WrappedInterface
        {
            get { return typeof(T); }
        }

		internal override string InterfaceName
		{
			get { return typeof(T).Name; }
		}

		internal override Type WrappedObjectType
		{
			get { return _wrappedObject.GetType(); }
		}

		internal void Initialize(T wrappedObject, IInfrastructureService infrastructureService, InteractorBase parent)
		{
			if( wrappedObject == null )
			{
				throw new ArgumentNullException("wrappedObject");
			}
			// The object must be stored before the base Initialize runs. That call invokes
			// AddEventHandlers, and derived classes subscribe through WrappedObject there.
			_wrappedObject = wrappedObject;

			Initialize(infrastructureService, parent);
		}

		protected T WrappedObject
		{
			get { 
				if (_wrappedObject == null)
				{
					throw new InvalidOperationException(InteractionManagerResource.InvalidOperationExceptionCallingDtmAfterExecutingDispose);
				}
                return _wrappedObject; 
            }
		}

        /// <summary>
        /// Lets go of the wrapped object: later calls throw <see cref="InvalidOperationException"/>.
        /// </summary>
        protected void ReleaseWrappedObject()
        {
            _wrappedObject = null;
        }

        protected static IAsyncCallInteractor CheckAsyncResult(IAsyncResult asyncResult)
        {
            if (asyncResult == null)
            {
                throw new ArgumentNullException("asyncResult");
            }

            // Only IAsyncResult objects that are also IAsyncCallInteractor pass this check, such
            // as those returned by the derived Begin methods. Any other implementation gets
            // ArgumentException.
            var asyncCallInteractor = asyncResult as IAsyncCallInteractor;
            if (asyncCallInteractor == null)
            {
                throw new ArgumentException(InteractionManagerResource.ArgumentExceptionProvidedIAsyncResultIsWrongType);
            }

            return asyncCallInteractor;
        }

		private T _wrappedObject;
	}
}
