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
            IAsyncCallInteractor iad = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);

            iad.BeginXyzA<TypeInfo, Guid, Guid>
                (WrappedObject.BeginValidateAddChild,
                typeInfo,
                dtmSystemTag,
                dtmSystemTagOfPredecessor,
                callback,
                asyncState);

            return iad;	
		}
		
        public Boolean EndValidateAddChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor iad = CheckAsyncResult(asyncResult);

            Boolean returnValue = iad.EndXyz<Boolean>(WrappedObject.EndValidateAddChild);

            iad.Dispose();

            return returnValue;
        }

		public IAsyncResult BeginValidateRepositionChild
			(Guid dtmSystemTag,
			Guid dtmSystemTagOfPredecessor,
			AsyncCallback callback,
			object asyncState)
		{
            IAsyncCallInteractor iad = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);

			iad.BeginXyzA<Guid, Guid>
                (WrappedObject.BeginValidateRepositionChild,
                dtmSystemTag,
                dtmSystemTagOfPredecessor,
                callback,
                asyncState);

            return iad;	
		}
        public Boolean EndValidateRepositionChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor iad = CheckAsyncResult(asyncResult);

            Boolean returnValue = iad.EndXyz<Boolean>(WrappedObject.EndValidateRepositionChild);

            iad.Dispose();

            return returnValue;
        }

		public IAsyncResult BeginChildAdded
			(TypeInfo typeInfo,
			Guid dtmSystemTag,
			Guid dtmSystemTagOfPredecessor,
			AsyncCallback callback,
			object asyncState)
		{
            IAsyncCallInteractor iad = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);

            iad.BeginXyzA<TypeInfo, Guid, Guid>
                (WrappedObject.BeginChildAdded,
                typeInfo,
                dtmSystemTag,
                dtmSystemTagOfPredecessor,
                callback,
                asyncState);

            return iad;	
		}

        public void EndChildAdded(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor iad = CheckAsyncResult(asyncResult);

            iad.EndXyz(WrappedObject.EndChildAdded);

            iad.Dispose();
        }
        
		public IAsyncResult BeginChildRepositioned
			(Guid dtmSystemTag,
			Guid dtmSystemTagOfPredecessor,
			AsyncCallback callback,
			object asyncState)
		{
            IAsyncCallInteractor iad = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);

            iad.BeginXyzA<Guid, Guid>
                (WrappedObject.BeginChildRepositioned,
                dtmSystemTag,
                dtmSystemTagOfPredecessor,
                callback,
                asyncState);

            return iad;	
		}

        public void EndChildRepositioned(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor iad = CheckAsyncResult(asyncResult);

            iad.EndXyz(WrappedObject.EndChildRepositioned);

            iad.Dispose();
        }

		public IAsyncResult BeginValidateRemoveChild
			(Guid dtmSystemTag,
			AsyncCallback callback,
			object asyncState)
		{
            IAsyncCallInteractor iad = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);

            iad.BeginXyzA<Guid>
                (WrappedObject.BeginValidateRemoveChild,
                dtmSystemTag,
                callback,
                asyncState);

            return iad;	
		}

        public Boolean EndValidateRemoveChild(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor iad = CheckAsyncResult(asyncResult);

            Boolean returnValue = iad.EndXyz<Boolean>(WrappedObject.EndValidateRemoveChild);

            iad.Dispose();

            return returnValue;
        }   

		public IAsyncResult BeginChildRemoved
			(Guid dtmSystemTag,
			AsyncCallback callback,
			object asyncState)
		{
            IAsyncCallInteractor iad = this.InfrastructureService.CreateAsyncCallInteractor(this, null, callback, asyncState);

            iad.BeginXyzA<Guid>
                (WrappedObject.BeginChildRemoved,
                dtmSystemTag,
                callback,
                asyncState);

            return iad;	
		}
		
        public void EndChildRemoved(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor iad = CheckAsyncResult(asyncResult);

            iad.EndXyz(WrappedObject.EndChildRemoved);

            iad.Dispose();
        }
        
		public IAsyncResult BeginSetChildrenAddresses
			(CynorixList<DeviceAddressInfo> addressList,
			SetDeviceAddressMethod setAddressMode,
			ProgressCallback progress,
			AsyncCallback callback,
			object asyncState)
		{
            IAsyncCallInteractor iad = this.InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);

            iad.BeginXyzPa<CynorixList<DeviceAddressInfo>, SetDeviceAddressMethod>
                (WrappedObject.BeginSetChildrenAddresses,
                addressList,
                setAddressMode,
                progress,
                callback,
                asyncState);

			return iad;
		}

        public CynorixList<DeviceAddressInfo> EndSetChildrenAddresses(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor iad = CheckAsyncResult(asyncResult); 
                 
            var returnValue = iad.EndXyz<CynorixList<DeviceAddressInfo>>(WrappedObject.EndSetChildrenAddresses);

            iad.Dispose();

            return returnValue;
        }

	#endregion
    #region Inherited from InteractorBase
        	
		protected override void AddEventHandlers()
		{
		}
		
		protected override void RemoveEventHandlers()
		{
		}

		#endregion Inherited from InteractorBase	
	}
}
