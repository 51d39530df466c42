/*
 * Its base Interactor<IProcessData> puts IProcessData among the wrapped interfaces; both event
 * hooks are empty.
 */
using Cynorix.Dtm.IO;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class ProcessDataInteractor:
		  Interactor<IProcessData>
		, IProcessData
	{
		protected override void AddEventHandlers()
		{
		}

		protected override void RemoveEventHandlers()
		{
		}
	}
}
