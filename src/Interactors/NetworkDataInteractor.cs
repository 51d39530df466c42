/*
 * Deriving from Interactor<INetworkData> makes INetworkData values get wrapped; it forwards no
 * events.
 */
using Cynorix.Dtm.Network;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class NetworkDataInteractor:
		  Interactor<INetworkData>
		, INetworkData
	{
		protected override void AddEventHandlers()
		{
		}

		protected override void RemoveEventHandlers()
		{
		}
	}
}
