/*
 * Adds the IDtmUiFunctionDualMode interface to the non-modal function interactor and declares no
 * members of its own.
 */
using Cynorix.ClrExtension;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class DtmUiFunctionDualModeInteractor : DtmUiFunctionNonModalInteractor, IDtmUiFunctionDualMode
	{
	}
}
