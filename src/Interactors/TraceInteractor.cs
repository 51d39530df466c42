/*
 * Forwards trace messages to a wrapped ITrace through synchronous call interactors. One overload
 * carries extra serializable data and one does not; no events are relayed.
 */
using System.Runtime.Serialization;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Frame;
using Cynorix.Frame.Storage;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	#region class TraceInteractor

	internal class TraceInteractor
		: Interactor<Cynorix.Frame.ITrace>
		, Cynorix.Frame.ITrace
    {
		#region Implementation of ITrace

		/// <summary>ReturnTypeName[void]</summary>
		public void TraceEvent(
			Cynorix.Frame.TraceEventType eventType, 
			string classification, 
			string message, 
			params System.Runtime.Serialization.ISerializable[] data)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			// The params data reaches this method as a single ISerializable array, which is empty
			// when the caller lists no extra items. It is therefore passed to MethodCall as one
			// argument of array type rather than spread out.
			interactor.MethodCall<
				Cynorix.Frame.TraceEventType,
				string,
				string,
				System.Runtime.Serialization.ISerializable[]>(
					WrappedObject.TraceEvent,
					eventType,
					classification,
					message,
					data);
		}
		/// <summary>ReturnTypeName[void]</summary>
		public void TraceEvent(Cynorix.Frame.TraceEventType eventType, string classification, string message)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			// The three type arguments match the TraceEvent overload without the data array.
			interactor.MethodCall<
				Cynorix.Frame.TraceEventType,
				string,
				string>(
					WrappedObject.TraceEvent,
					eventType,
					classification,
					message);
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
