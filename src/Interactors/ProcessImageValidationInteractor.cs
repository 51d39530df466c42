/*
 * Relays process image validation to a wrapped IProcessImageValidation as a cancellable
 * asynchronous operation with progress reporting. Begin creates the call interactor and returns it
 * as the IAsyncResult. Cancel and End both find it again through CheckAsyncResult, and only End
 * disposes it.
 */
using System;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Frame;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	//--------------------------------------------------------------------

	/// <summary>
	/// Main Interactor class for IProcessImageValidation
	/// </summary>
	internal class ProcessImageValidationInteractor : Interactor<IProcessImageValidation>, IProcessImageValidation
	{
		#region IProcessImageValidation Members

		// AsyncCallInteractor implementation (ValidateProcessImage)
		public IAsyncResult BeginValidateProcessImage( ProcessImageInfo processImageInfo, ProgressCallback progress, AsyncCallback callback, object asyncState )
		{
			// The progress callback is given to the interactor as well as to BeginXyzPa, which
			// takes the progress delegate before the callback and state.
			IAsyncCallInteractor retVal = InfrastructureService.CreateAsyncCallInteractor( this, progress, callback, asyncState );
			retVal.BeginXyzPa( WrappedObject.BeginValidateProcessImage, processImageInfo, progress, callback, asyncState );
			return retVal;
		}

		// AsyncCallInteractor implementation (ValidateProcessImage)
		public void CancelValidateProcessImage( IAsyncResult asyncResult )
		{
			// Cancelling leaves the interactor alive, so EndValidateProcessImage is still what
			// collects the result and disposes it.
			CheckAsyncResult( asyncResult ).CancelXyz( WrappedObject.CancelValidateProcessImage );
		}

		public bool EndValidateProcessImage( IAsyncResult asyncResult )
		{
			IAsyncCallInteractor	interactor	= CheckAsyncResult( asyncResult );
			bool					retVal		= interactor.EndXyz( WrappedObject.EndValidateProcessImage );
			interactor.Dispose();
			return retVal;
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
