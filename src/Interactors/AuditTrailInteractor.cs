/*
 * Forwards audit trail notifications to a wrapped IAuditTrail while itself implementing
 * IAuditTrail, so callers reach the wrapped object only through a synchronous call interactor made
 * for each call.
 */
using Cynorix.Dtm.Functions;
using Cynorix.Frame;
using Cynorix.Frame.AuditTrail;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	//--------------------------------------------------------------------

	/// <summary>
	/// The main Interactor class for the IAuditTrail interface.
	/// </summary>
	internal class AuditTrailInteractor : Interactor<IAuditTrail>, IAuditTrail
	{
		#region IAuditTrail Members
		
		public void Notify(CynorixList<AuditTrailNotification> auditTrailNotifications, string description, bool isOnlineNotification)
		{
			// A new synchronous call interactor is made for every call, and the wrapped Notify and
			// all three arguments are handed to it unchanged instead of being invoked here.
			InfrastructureService.CreateSynchronousCallInteractor(
				this ).MethodCall<CynorixList<AuditTrailNotification>,string,bool>( WrappedObject.Notify, auditTrailNotifications, description, isOnlineNotification );
		}

		#endregion

		#region Interactor Overrides

		protected override void AddEventHandlers()
		{ /* no events to add */
		}

		protected override void RemoveEventHandlers()
		{ /* no events to remove */
		}

		#endregion
	}
}
