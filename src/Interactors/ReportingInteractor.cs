/*
 * Relays report listing and report generation to a wrapped IReporting. Reports is read through a
 * property interactor on each get. GenerateReport is an asynchronous operation with progress,
 * cancellation and a string result, and the IAsyncResult that Begin returns is the call interactor
 * itself, which End gets back and disposes.
 */
using System;
using Cynorix.Dtm;
using Cynorix.Dtm.Reporting;
using Cynorix.Frame;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	//--------------------------------------------------------------------

	/// <summary>
	/// Main Interactor class for IReporting
	/// </summary>
	internal class ReportingInteractor : Interactor<IReporting>, IReporting
	{
		#region IReporting Members

		public ReportInfo Reports
		{
			get
			{
				return	InfrastructureService.CreatePropertyInteractor( this ).PropertyGet( "Reports", () => WrappedObject.Reports );
			}
		}

		// AsyncCallInteractor implementation (GenerateReport)
		public IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, ProgressCallback progress, AsyncCallback callback, object asyncState)
		{
			IAsyncCallInteractor retVal = InfrastructureService.CreateAsyncCallInteractor( this, progress, callback, asyncState );
			// The report id and directory path come before the progress delegate, callback and
			// state, in the order BeginXyzPa passes them on to the wrapped BeginGenerateReport.
			retVal.BeginXyzPa( WrappedObject.BeginGenerateReport, reportId, directoryPath, progress, callback, asyncState );
			return retVal;
		}

		// AsyncCallInteractor implementation (GenerateReport)
		public void CancelGenerateReport( IAsyncResult asyncResult )
		{
			CheckAsyncResult( asyncResult ).CancelXyz( WrappedObject.CancelGenerateReport );
		}

		public string EndGenerateReport( IAsyncResult asyncResult )
		{
			IAsyncCallInteractor	interactor	= CheckAsyncResult( asyncResult );
			// EndXyz gives back the wrapped EndGenerateReport string, which is kept before Dispose
			// so it is still available once the interactor is released.
			string retVal = interactor.EndXyz( WrappedObject.EndGenerateReport );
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
