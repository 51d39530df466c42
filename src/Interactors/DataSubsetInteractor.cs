/*
 * Forwards IDataSubset access to a wrapped subset. Key and Descriptor go through property
 * interactors that receive the property name and a getter or setter lambda. ReadData and WriteData
 * go through synchronous call interactors. No events are relayed.
 */
using System.Linq;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Frame;
using Cynorix.Frame.Storage;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	#region class DataSubsetInteractor

	internal class DataSubsetInteractor
		: Interactor<Cynorix.Frame.Storage.IDataSubset>
		, Cynorix.Frame.Storage.IDataSubset
    {
		#region Implementation of Cynorix.Frame.Storage.IDataSubset

		/// <summary>
		/// Property interactor: get reference for interface instance
		/// </summary>
		public string Key
		{
			get
			{
				return
					InfrastructureService
						.CreatePropertyInteractor(this)
						.PropertyGet<string>(
							"Key",
							() => WrappedObject.Key);
			}
		}

		/// <summary>
		/// Property interactor: request current value from AM
		/// </summary>
		public string Descriptor
		{
			get
			{
				return
					InfrastructureService
						.CreatePropertyInteractor(this)
						.PropertyGet<string>(
							"Descriptor",
							() => WrappedObject.Descriptor);
			}

			// PropertySet receives the new value and a lambda that assigns it to
			// WrappedObject.Descriptor, so the wrapped subset changes only when the interactor
			// runs that lambda.
			set
			{
				InfrastructureService
					.CreatePropertyInteractor(this)
					.PropertySet<string>(
						"Descriptor",
						(newValue) => { WrappedObject.Descriptor = newValue; },
						value);
			}
		}

		/// <summary>ReturnTypeName[byte[]]</summary>
		public byte[] ReadData()
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			return interactor.MethodCall<byte[]>(WrappedObject.ReadData);
		}
		/// <summary>ReturnTypeName[void]</summary>
		public void WriteData(byte[] data)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			// The byte array is handed on as received; this method neither checks it nor copies
			// it.
			interactor.MethodCall<
				byte[]>(
					WrappedObject.WriteData,
					data);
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
