/*
 * Wraps an IApplicationSpecificActions object and sends its property read, its method call and its
 * change event through interactors created by InfrastructureService. When the wrapped object
 * raises its change event, the event is raised again to this object's own subscribers.
 */
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class ApplicationSpecificActionsInteractor : Interactor<IApplicationSpecificActions>, IApplicationSpecificActions 
	{
		public event ApplicationSpecificActionHandler ApplicationSpecificActionItemSetChanged;

		public CynorixList<ApplicationSpecificActionItem> ApplicationSpecificActionItemSet
		{
			get
			{
				// The string names the property for the property interactor, and the delegate
				// holds the actual read of the wrapped object's item set.
				return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("ApplicationSpecificActionItemSet",
					delegate
                    {
                        return WrappedObject.ApplicationSpecificActionItemSet;
                    });
			}
		}

		public void InvokeApplicationSpecificAction(int actionId)
		{
			// The wrapped method and the action id are handed to a synchronous call interactor,
			// which makes the call.
			InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.InvokeApplicationSpecificAction, actionId);
		}
		
		/// <summary>
		/// AddEventHandlers in WrappedObject for InteractionManager
		/// </summary>
		protected override void AddEventHandlers()
		{
			// Subscribing here starts the forwarding path: each change on the wrapped object calls
			// InvokeApplicationSpecificActionItemSetChanged.
			WrappedObject.ApplicationSpecificActionItemSetChanged += InvokeApplicationSpecificActionItemSetChanged;
		}
		
		/// <summary>
		///RemoveEventHandlers in WrappedObject for InteractionManager by removing assigned methods.
		/// </summary>
		protected override void RemoveEventHandlers()
		{
			WrappedObject.ApplicationSpecificActionItemSetChanged -=
				InvokeApplicationSpecificActionItemSetChanged;
		}

		/// <summary>
		/// Passes the event name, this object's own event delegate (null when nobody has
		/// subscribed) and the new item set to an event interactor.
		/// </summary>
		private void InvokeApplicationSpecificActionItemSetChanged(CynorixList<ApplicationSpecificActionItem> newActionItemSet)
		{
			InfrastructureService.CreateEventInteractor(this).EventInvoke("ApplicationSpecificActionItemSetChanged", ApplicationSpecificActionItemSetChanged, newActionItemSet);
		}

	}
}
