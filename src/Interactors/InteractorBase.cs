using System;
using System.Collections.Generic;
using System.Linq;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Base class of all interactors. An interactor wraps an object and keeps
    /// track of the interactors it has created for objects obtained from it.
    /// <p/>
    /// The <see cref="InteractorFactory"/> class is used to instantiate the
    /// derived interactor classes.
    /// </summary>
    /// <remarks>
    /// <b>Note: </b> This class cannot be derived outside this assembly.
    /// </remarks>
    internal abstract class InteractorBase
    {
        #region Constructor(s)/Destructor

        /// <summary>
        /// Initializes the new instance of the <see cref="InteractorBase"/> class.
        /// </summary>   
        internal InteractorBase()
        {
            _isInitialized = false;
            _createdInteractors = new List<InteractorBase>();
            _interactorsLock = new Object();
        }

        #endregion Constructor(s)/Destructor

        #region Properties 

		internal abstract string InterfaceName { get; }
		internal abstract Type WrappedObjectType { get; }
        internal abstract Type WrappedInterface { get; }

		internal virtual DtmInteractor Root { get { return _parent.Root; } }

		internal UInt32 InteractorId { get { return _interactorId; } }

		internal IInfrastructureService InfrastructureService { get { return _infrastructureService; } }

		#endregion Properties

		#region Public methods
		
		public void Terminate()
		{
			// Remove event handlers and terminate the created interactors.
			RemoveEventHandlers();
			
			lock(_interactorsLock)
			{
				foreach( var interactor in _createdInteractors )
				{
					if((interactor != null) && (interactor != this))
					{
						interactor.Terminate();
					}
				}
				
				_createdInteractors.Clear();
			}
		}
		
        /// <summary>
        /// Call this method to create the initial wrapper for the specified object.
        /// An object that already is an interactor is returned unchanged.
        /// </summary>
        internal static object CreateInitialWrapper(
            object actualObject,
            Type cynorixInterfaceType,
            IInfrastructureService infrastructureService
            )
        {
            if (actualObject==null)
            {
                throw new ArgumentNullException("actualObject");
            }

            if (infrastructureService == null)
            {
                throw new ArgumentNullException("infrastructureService");
            }

            if (actualObject is InteractorBase)
            {
                // Wrap has already been called for this object.
                return actualObject;
            }

            return InteractorFactory.CreateInteractor(
                actualObject,
                cynorixInterfaceType,
                infrastructureService,
                null /* no parent for initial wrapper*/);
        }

		internal object Wrap(
			object originalObject, 
			Type interfaceType,
			IInfrastructureService infrastructureService
			)
		{
			lock(_interactorsLock)
			{
				var foundInteractor = _createdInteractors.FirstOrDefault(
					it => it.WrappedObjectEquals(originalObject) && it.WrappedInterface == interfaceType
					);

				// Reuse an existing wrapper for the specified object.
				if( foundInteractor != null )
				{
					return foundInteractor;
				}
				
				// Delegate creation of the wrapper to the factory.
				var newInteractor = InteractorFactory.CreateInteractor(originalObject, interfaceType, infrastructureService, this);
				_createdInteractors.Add(newInteractor);
				
				return newInteractor;
			}
		}

		internal virtual void Initialize(IInfrastructureService infrastructureService, InteractorBase parent)
		{
			if (infrastructureService == null )
			{
				throw new ArgumentNullException("infrastructureService" );
			}

			if( !_isInitialized )
			{		
				_interactorId = infrastructureService.GenerateInteractionId;
				_infrastructureService = infrastructureService;
				_parent = parent;

				_isInitialized = true;
			}    

			AddEventHandlers();
		}
		
		internal abstract bool WrappedObjectEquals(object compare);

		#endregion Public methods

		#region Protected methods
		
		protected abstract void RemoveEventHandlers();
		protected abstract void AddEventHandlers();

		#endregion Protected methods

		#region Private/Protected members
		
		private UInt32 _interactorId;
		private readonly List<InteractorBase> _createdInteractors;
		private readonly object _interactorsLock;
		private IInfrastructureService _infrastructureService;
		
		private bool _isInitialized;
		private InteractorBase _parent;
		
		#endregion
	}
}
