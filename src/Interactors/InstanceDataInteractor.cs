/*
 * Interactor around an IInstanceData object that subscribes to no events of it.
 */
using Cynorix.Dtm.DataAccess;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class InstanceDataInteractor:
		  Interactor<IInstanceData>
		, IInstanceData
	{
		protected override void AddEventHandlers()
		{
		}

		protected override void RemoveEventHandlers()
		{
		}
	}
}
