/*
 * Relays child-DTM change notifications to a wrapped IChildDtmEvents object. Each of the seven
 * notification methods asks InfrastructureService for a synchronous call interactor bound to this
 * instance. It then hands MethodCall the wrapped object's matching method together with the
 * arguments it received. Nothing is returned and no state is kept between calls, so the methods
 * can be called in any order. The event hook overrides are empty because there are no wrapped
 * events to relay.
 */
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Frame;
using Cynorix.Frame.Storage;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	#region class ChildDtmEventsInteractor

	internal class ChildDtmEventsInteractor
		: Interactor<Cynorix.Dtm.IChildDtmEvents>
		, Cynorix.Dtm.IChildDtmEvents
    {
		#region Implementation of IChildDtmEvents

		/// <summary>ReturnTypeName[void]</summary>
		public void AddressInfoChanged(System.Guid childDtmSystemTag, System.Guid protocolId)
		{
			// The interactor is requested inside the method rather than kept in a field, so each
			// notification asks InfrastructureService for its own.
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			// The type arguments list the wrapped method's parameter types in order, two Guids
			// here, matching the arguments that follow.
			interactor.MethodCall<
				System.Guid,
				System.Guid>(
					WrappedObject.AddressInfoChanged,
					childDtmSystemTag,
					protocolId);
		}
		/// <summary>ReturnTypeName[void]</summary>
		public void NetworkDataInfoChanged(
			System.Guid childDtmSystemTag, 
			System.Guid protocolId, 
			CynorixList<IdReference> changedNetworkDataItems)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			// Three type arguments select the three-parameter MethodCall form. The changed-items
			// list is handed to MethodCall as given, and this method does not check it for null or
			// emptiness.
			interactor.MethodCall<
				System.Guid,
				System.Guid,
				CynorixList<IdReference>>(
					WrappedObject.NetworkDataInfoChanged,
					childDtmSystemTag,
					protocolId,
					changedNetworkDataItems);
		}
		/// <summary>ReturnTypeName[void]</summary>
		public void ProcessDataInfoChanged(
			System.Guid childDtmSystemTag, 
			System.Guid protocolId, 
			CynorixList<IdReference> changedIOSignalInfos)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			interactor.MethodCall<
				System.Guid,
				System.Guid,
				CynorixList<IdReference>>(
					WrappedObject.ProcessDataInfoChanged,
					childDtmSystemTag,
					protocolId,
					changedIOSignalInfos);
		}
		/// <summary>ReturnTypeName[void]</summary>
		public void InstanceDataInfoChanged(
			System.Guid childDtmSystemTag, 
			CynorixList<IdReference> changedAccessibleData)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			interactor.MethodCall<
				System.Guid,
				CynorixList<IdReference>>(
					WrappedObject.InstanceDataInfoChanged,
					childDtmSystemTag,
					changedAccessibleData);
		}
		/// <summary>ReturnTypeName[void]</summary>
		public void DeviceDataInfoChanged(
			System.Guid childDtmSystemTag, 
			CynorixList<IdReference> changedAccessibleData)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			interactor.MethodCall<
				System.Guid,
				CynorixList<IdReference>>(
					WrappedObject.DeviceDataInfoChanged,
					childDtmSystemTag,
					changedAccessibleData);
		}
		/// <summary>ReturnTypeName[void]</summary>
		public void GeneralChildDataChanged(System.Guid childDtmSystemTag)
		{
			// GeneralChildDataChanged carries only the child's system tag, so the
			// single-type-argument MethodCall form is used.
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			interactor.MethodCall<
				System.Guid>(
					WrappedObject.GeneralChildDataChanged,
					childDtmSystemTag);
		}
		/// <summary>ReturnTypeName[void]</summary>
		public void InstanceDataValueChanged(
			System.Guid childDtmSystemTag, 
			CynorixList<IdReference> changedAccessibleData)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			interactor.MethodCall<
				System.Guid,
				CynorixList<IdReference>>(
					WrappedObject.InstanceDataValueChanged,
					childDtmSystemTag,
					changedAccessibleData);
		}
		/// <summary>
		/// AM event, subscription
		/// </summary>
		protected override void AddEventHandlers()
		{
		}

		/// <summary>
		/// AM event, unsubscription
		/// </summary>
		protected override void RemoveEventHandlers()
		{
		}
		#endregion
	}

	#endregion
}
