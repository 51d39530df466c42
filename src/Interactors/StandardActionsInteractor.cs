/*
 * Relays a wrapped IStandardActions. Reading the action item set goes through a property
 * interactor and invoking an action goes through a synchronous call interactor. The wrapped
 * object's StandardActionItemSetChanged event is raised again as this class's own event through an
 * event interactor.
 */
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	//--------------------------------------------------------------------

	/// <summary>
	/// Main Interactor class for IStandardActions
	/// </summary>
	internal class StandardActionsInteractor : Interactor<IStandardActions>, IStandardActions
	{
		#region IStandardActions Members

		public CynorixList<StandardActionItem> ActionItemSet
		{
			get
			{
				return InfrastructureService.CreatePropertyInteractor( this ).PropertyGet(
					"ActionItemSet", () => { return WrappedObject.ActionItemSet; } );
			}
		}

		public event StandardActionItemSetChangedHandler StandardActionItemSetChanged;

		public void InvokeStandardAction( StandardActionId action )
		{
			InfrastructureService.CreateSynchronousCallInteractor(
				this ).MethodCall<StandardActionId>( WrappedObject.InvokeStandardAction, action );
		}

		#endregion

		#region Interactor Overrides

		protected override void AddEventHandlers()
		{
			// The subscription points at this instance's handler, so each change reported by the
			// wrapped object reaches InvokeStandardActionItemSetChanged.
			WrappedObject.StandardActionItemSetChanged += new StandardActionItemSetChangedHandler( InvokeStandardActionItemSetChanged );
		}

		protected override void RemoveEventHandlers()
		{
			// A new delegate for the same method and instance compares equal to the one added, so
			// this removes the earlier subscription.
			WrappedObject.StandardActionItemSetChanged -= new StandardActionItemSetChangedHandler( InvokeStandardActionItemSetChanged );
		}

		/// <summary>
		/// Invoke StandardActionItemSetChanged event of the presentation layer.
		/// </summary>
		private void InvokeStandardActionItemSetChanged( CynorixList<StandardActionItem> newActionItemSet )
		{
			// The event field, which is null while nobody subscribes, is passed to EventInvoke
			// with the event name and the new set, so the event is not raised directly here.
			InfrastructureService.CreateEventInteractor( this ).EventInvoke(
				"StandardActionItemSetChanged", StandardActionItemSetChanged, newActionItemSet );
		}

		#endregion
	}
}
