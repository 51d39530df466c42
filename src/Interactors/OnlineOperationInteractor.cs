/*
 * As an Interactor<IOnlineOperation>, it wraps IOnlineOperation values but subscribes to no
 * events.
 */
using Cynorix.Dtm;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class OnlineOperationInteractor:
		  Interactor<IOnlineOperation>
		, IOnlineOperation
	{
		protected override void AddEventHandlers()
		{
		}

		protected override void RemoveEventHandlers()
		{
		}
	}
}
