/*
 * Relays the port information query of a wrapped IPorts through an asynchronous call interactor.
 * BeginGetPortInfo creates and starts it and returns it as the IAsyncResult, and EndGetPortInfo
 * gets it back, collects the PortInfo and disposes it.
 */
using System;
using Cynorix.Dtm.Network;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	//--------------------------------------------------------------------

	/// <summary>
	/// Main Interactor class for Ports
	/// </summary>
	internal class PortsInteractor : Interactor<IPorts>, IPorts
	{
		#region IPorts Members

		// AsyncCallInteractor implementation (GetPortInfo)
		public IAsyncResult BeginGetPortInfo( AsyncCallback callback, object asyncState )
		{
			IAsyncCallInteractor retVal = InfrastructureService.CreateAsyncCallInteractor( this, null, callback, asyncState );
			// The wrapped Begin method takes only the callback and state, so BeginXyzA gets no
			// operation arguments.
			retVal.BeginXyzA( WrappedObject.BeginGetPortInfo, callback, asyncState );
			return retVal;
		}

		public PortInfo EndGetPortInfo( IAsyncResult asyncResult )
		{
			IAsyncCallInteractor	interactor	= CheckAsyncResult( asyncResult );
			PortInfo				retVal		= interactor.EndXyz( WrappedObject.EndGetPortInfo );
			interactor.Dispose();
			return retVal;
		}

		#endregion

		#region Interactor Overrides

		protected override void RemoveEventHandlers()
		{ /* no events to remove */
		}

		protected override void AddEventHandlers()
		{ /* no events to add */
		}

		#endregion
	}
}
