/*
 * Wraps IProcessImage values as an Interactor<IProcessImage>; adding and removing event handlers
 * does nothing.
 */
using Cynorix.Dtm.ProcessImage;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class ProcessImageInteractor:
		  Interactor<IProcessImage>
		, IProcessImage
	{
		protected override void AddEventHandlers()
		{
		}

		protected override void RemoveEventHandlers()
		{
		}
	}
}
