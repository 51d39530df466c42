/*
 * Forwards the child-management operations of a sub-topology through the interaction layer, each
 * as a Begin and End pair. Validating the addition, repositioning or removal of a child returns a
 * Boolean. The notifications that a child was added, repositioned or removed return nothing, and
 * setting children addresses returns a list. Every Begin method creates an IAsyncCallInteractor,
 * starts the wrapped Begin method through it and returns it as the IAsyncResult. Each End method
 * recovers it with CheckAsyncResult, runs the wrapped End method and then disposes it.
 */
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Cynorix;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Types;
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Cynorix.Datatypes;

namespace Cynorix.InteractionManagement.Interactors
{	
	internal class SubTopologyInteractor: Interactor<Cynorix.Communication.ISubTopology>, Cynorix.Communication.ISubTopology
	{		
	#region Methods

		public IAsyncResult BeginValidateAddChild
			(TypeInfo typeInfo,
			Guid dtmSystemTag,
			Guid dtmSystemTagOfPredecessor,
			AsyncCallback callback,
			object asyncState)
		{
            // This operation has no progress callback, so null is passed as progress and only the
            // completion callback and state reach the call interactor.
            IAsyncCallInteractor asyncCallInteractor = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);

            // The type, the child's tag and the predecessor's tag are passed in that order, which
            // matches the three type arguments of BeginXyzA.
            asyncCallInteractor.BeginXyzA<TypeInfo, Guid, Guid>
                (WrappedObject.BeginValidateAddChild,
                typeInfo,
                dtmSystemTag,
                dtmSystemTagOfPredecessor,
                callback,
                asyncState);

            return asyncCallInteractor;	
		}
		
        public Boolean EndValidateAddChild(IAsyncResult asyncResult)
        {
            // CheckAsyncResult accepts any IAsyncCallInteractor, so it cannot tell whether this
            // result came from BeginValidateAddChild or from another Begin method.
            IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult);

            Boolean returnValue = asyncCallInteractor.EndXyz<Boolean>(WrappedObject.EndValidateAddChild);

            asyncCallInteractor.Dispose();

            return returnValue;
        }

		public IAsyncResult BeginValidateRepositionChild
			(Guid dtmSystemTag,
			Guid dtmSystemTagOfPredecessor,
			AsyncCallback callback,
			object asyncState)
		{
            IAsyncCallInteractor asyncCallInteractor = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);

			// Unlike the add validation, no TypeInfo is passed here, only the two tags.
			asyncCallInteractor.BeginXyzA<Guid, Guid>
                (WrappedObject.BeginValidateRepositionChild,
                dtmSystemTag,
                dtmSystemTagOfPredecessor,
                callback,
                asyncState);

            return asyncCallInteractor;	
		}
        public Boolean EndValidateRepositionChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult);

            Boolean returnValue = asyncCallInteractor.EndXyz<Boolean>(WrappedObject.EndValidateRepositionChild);

            asyncCallInteractor.Dispose();

            return returnValue;
        }

		public IAsyncResult BeginChildAdded
			(TypeInfo typeInfo,
			Guid dtmSystemTag,
			Guid dtmSystemTagOfPredecessor,
			AsyncCallback callback,
			object asyncState)
		{
            // This takes the same arguments as BeginValidateAddChild, but its End side returns no
            // value.
            IAsyncCallInteractor asyncCallInteractor = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);

            asyncCallInteractor.BeginXyzA<TypeInfo, Guid, Guid>
                (WrappedObject.BeginChildAdded,
                typeInfo,
                dtmSystemTag,
                dtmSystemTagOfPredecessor,
                callback,
                asyncState);

            return asyncCallInteractor;	
		}

        public void EndChildAdded(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult);

            // The non-generic EndXyz is used because EndChildAdded has no result, and the call
            // interactor is still disposed afterwards.
            asyncCallInteractor.EndXyz(WrappedObject.EndChildAdded);

            asyncCallInteractor.Dispose();
        }
        
		/// <summary>
		/// This mirrors BeginValidateRepositionChild: the same two tags in the same order, with no
		/// progress callback.
		/// </summary>
		public IAsyncResult BeginChildRepositioned
			(Guid dtmSystemTag,
			Guid dtmSystemTagOfPredecessor,
			AsyncCallback callback,
			object asyncState)
		{
            IAsyncCallInteractor asyncCallInteractor = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);

            asyncCallInteractor.BeginXyzA<Guid, Guid>
                (WrappedObject.BeginChildRepositioned,
                dtmSystemTag,
                dtmSystemTagOfPredecessor,
                callback,
                asyncState);

            return asyncCallInteractor;	
		}

        public void EndChildRepositioned(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult);

            asyncCallInteractor.EndXyz(WrappedObject.EndChildRepositioned);

            asyncCallInteractor.Dispose();
        }

		public IAsyncResult BeginValidateRemoveChild
			(Guid dtmSystemTag,
			AsyncCallback callback,
			object asyncState)
		{
            IAsyncCallInteractor asyncCallInteractor = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);

            // Removal needs only the child's tag, so the single-argument BeginXyzA is used.
            asyncCallInteractor.BeginXyzA<Guid>
                (WrappedObject.BeginValidateRemoveChild,
                dtmSystemTag,
                callback,
                asyncState);

            return asyncCallInteractor;	
		}

        public Boolean EndValidateRemoveChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult);

            Boolean returnValue = asyncCallInteractor.EndXyz<Boolean>(WrappedObject.EndValidateRemoveChild);

            asyncCallInteractor.Dispose();

            return returnValue;
        }   

		public IAsyncResult BeginChildRemoved
			(Guid dtmSystemTag,
			AsyncCallback callback,
			object asyncState)
		{
            IAsyncCallInteractor asyncCallInteractor = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);

            // BeginChildRemoved takes the same single tag as BeginValidateRemoveChild but creates
            // its own call interactor, so each Begin result pairs with its own End call.
            asyncCallInteractor.BeginXyzA<Guid>
                (WrappedObject.BeginChildRemoved,
                dtmSystemTag,
                callback,
                asyncState);

            return asyncCallInteractor;	
		}
		
        public void EndChildRemoved(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult);

            asyncCallInteractor.EndXyz(WrappedObject.EndChildRemoved);

            asyncCallInteractor.Dispose();
        }
        
		public IAsyncResult BeginSetChildrenAddresses
			(CynorixList<DeviceAddressInfo> addressList,
			SetDeviceAddressMethod setAddressMode,
			ProgressCallback progress,
			AsyncCallback callback,
			object asyncState)
		{
            // This is the only operation in this class with a progress callback. Progress
            // therefore goes to the call interactor and, together with the address list and mode,
            // to BeginXyzPa instead of BeginXyzA.
            IAsyncCallInteractor asyncCallInteractor = this.InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);

            asyncCallInteractor.BeginXyzPa<CynorixList<DeviceAddressInfo>, SetDeviceAddressMethod>
                (WrappedObject.BeginSetChildrenAddresses,
                addressList,
                setAddressMode,
                progress,
                callback,
                asyncState);

			return asyncCallInteractor;
		}

        public CynorixList<DeviceAddressInfo> EndSetChildrenAddresses(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult); 
                 
            // The list returned by the wrapped EndSetChildrenAddresses is passed back exactly as
            // EndXyz returns it.
            var returnValue = asyncCallInteractor.EndXyz<CynorixList<DeviceAddressInfo>>(WrappedObject.EndSetChildrenAddresses);

            asyncCallInteractor.Dispose();

            return returnValue;
        }

	#endregion
    #region Inherited from InteractorBase
        	
		/// <summary>
		/// Neither hook does anything because the sub-topology forwards no events, although
		/// Initialize and Terminate still call them.
		/// </summary>
		protected override void AddEventHandlers()
		{
		}
		
		protected override void RemoveEventHandlers()
		{
		}

		#endregion Inherited from InteractorBase	
	}
}
