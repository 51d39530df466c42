/*
 * Forwards an IDataset and relays its transaction events. Properties use property interactors
 * keyed by name, while StartTransaction, CommitTransaction and CloseTransaction use synchronous
 * call interactors. AddEventHandlers attaches the private Invoke methods to the wrapped dataset's
 * three events. Each Invoke method passes its event through an event interactor to subscribers of
 * this class's own events, and RemoveEventHandlers detaches them again.
 */
using System;
using System.Linq;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Frame;
using Cynorix.Frame.Storage;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	#region class DatasetInteractor

	internal class DatasetInteractor
		: Interactor<Cynorix.Frame.Storage.IDataset>
		, Cynorix.Frame.Storage.IDataset
    {
		#region Implementation of Cynorix.Frame.Storage.IDataset

		/// <summary>
		/// Subscribers attach here rather than to the wrapped dataset. The field stays null until
		/// someone subscribes, and it is handed to the event interactor as it stands.
		/// </summary>
		public event TransactionClosedEventHandler TransactionClosed;

		public event TransactionCommittedEventHandler TransactionCommitted;

		public event TransactionStartedEventHandler TransactionStarted;

		/// <summary>
		/// Event interactor: invoke AM event when a transaction is closed
		/// </summary>
		private void InvokeTransactionClosed()
		{
			var interactor = InfrastructureService.CreateEventInteractor(this);

			// The event's own name and its current handler field are given to the interactor
			// instead of raising the event directly; TransactionClosed carries no arguments.
			interactor.EventInvoke("TransactionClosed", TransactionClosed);
		}

		/// <summary>
		/// Event interactor: invoke AM event when a transaction is committed
		/// </summary>
		private void InvokeTransactionCommitted(CynorixList<Cynorix.Frame.Storage.DataSubsetInfo> subsetsChanged)
		{
			var interactor = InfrastructureService.CreateEventInteractor(this);

			// The list of changed subset infos from the wrapped event is passed on unchanged as
			// the single event argument.
			interactor.EventInvoke<CynorixList<Cynorix.Frame.Storage.DataSubsetInfo>>("TransactionCommitted", TransactionCommitted, subsetsChanged);
		}

		/// <summary>
		/// Event interactor: invoke AM event when a transaction is started
		/// </summary>
		private void InvokeTransactionStarted()
		{
			var interactor = InfrastructureService.CreateEventInteractor(this);

			interactor.EventInvoke("TransactionStarted", TransactionStarted);
		}

		/// <summary>
		/// Property interactor: get reference for interface instance
		/// </summary>
		public Cynorix.Frame.Storage.IDataSubsetDictionary BulkData
		{
			get
			{
				return
					InfrastructureService
						.CreatePropertyInteractor(this)
						.PropertyGet<Cynorix.Frame.Storage.IDataSubsetDictionary>(
							"BulkData",
							() => WrappedObject.BulkData);
			}
		}

		/// <summary>
		/// Property interactor: request current value from AM
		/// </summary>
		public System.Guid FormatId
		{
			get
			{
				return
					InfrastructureService
						.CreatePropertyInteractor(this)
						.PropertyGet<System.Guid>(
							"FormatId",
							() => WrappedObject.FormatId);
			}

			set
			{
				// FormatId is the only property of this class with a setter. The lambda writes the
				// Guid to the wrapped dataset when PropertySet invokes it.
				InfrastructureService
					.CreatePropertyInteractor(this)
					.PropertySet<System.Guid>(
						"FormatId",
						(newValue) => { WrappedObject.FormatId = newValue; },
						value);
			}
		}

		/// <summary>
		/// Property interactor: get reference for interface instance
		/// </summary>
		public Cynorix.Frame.Storage.IDataSubsetDictionary InstanceData
		{
			get
			{
				return
					InfrastructureService
						.CreatePropertyInteractor(this)
						.PropertyGet<Cynorix.Frame.Storage.IDataSubsetDictionary>(
							"InstanceData",
							() => WrappedObject.InstanceData);
			}
		}

		/// <summary>ReturnTypeName[void]</summary>
		public void CloseTransaction(bool commitData)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			// commitData is forwarded as is, so the wrapped dataset decides what closing with true
			// or false means.
			interactor.MethodCall<
				bool>(
					WrappedObject.CloseTransaction,
					commitData);
		}
		/// <summary>ReturnTypeName[void]</summary>
		public void CommitTransaction()
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			interactor.MethodCall(WrappedObject.CommitTransaction);
		}
		/// <summary>ReturnTypeName[LockResult]</summary>
		public Cynorix.Frame.Storage.LockResult StartTransaction()
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			return interactor.MethodCall<Cynorix.Frame.Storage.LockResult>(WrappedObject.StartTransaction);
		}
		/// <summary>
		/// AM event, subscription
		/// </summary>
		protected override void AddEventHandlers()
		{
			// Each handler is wrapped in a delegate of the wrapped event's type, so every Invoke
			// method's signature must match its event exactly; the committed handler takes the
			// list of changed subsets.
			WrappedObject.TransactionClosed += new TransactionClosedEventHandler(InvokeTransactionClosed);
			WrappedObject.TransactionCommitted += new TransactionCommittedEventHandler(InvokeTransactionCommitted);
			WrappedObject.TransactionStarted += new TransactionStartedEventHandler(InvokeTransactionStarted);
		}

		/// <summary>
		/// AM event, unsubscription
		/// </summary>
		protected override void RemoveEventHandlers()
		{
			// Removal works with new delegate instances because delegate equality compares target
			// and method, so each -= detaches the handler attached in AddEventHandlers. If that
			// method ran twice, one -= removes only one of the two copies.
			WrappedObject.TransactionClosed -= new TransactionClosedEventHandler(InvokeTransactionClosed);
			WrappedObject.TransactionCommitted -= new TransactionCommittedEventHandler(InvokeTransactionCommitted);
			WrappedObject.TransactionStarted -= new TransactionStartedEventHandler(InvokeTransactionStarted);
		}
		#endregion
	}

	#endregion
}
