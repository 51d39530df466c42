/*
 * Forwards a device scan through the interaction layer as a Begin, Cancel and End triple. The
 * Begin method creates a call interactor typed for lists of DeviceScanInfo, because its progress
 * callback reports such lists. It then passes the wrapped BeginScanRequest to BeginXyzPga and
 * returns the call interactor as the IAsyncResult that the Cancel and End methods require.
 */
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Cynorix;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Cynorix.Datatypes;

namespace Cynorix.InteractionManagement.Interactors
{	
	internal class ScanningInteractor: Interactor<Cynorix.Communication.IScanning>, Cynorix.Communication.IScanning
	{     
    
    #region Methods

		public IAsyncResult BeginScanRequest
			(ScanRequest request,
			ProgressCallback<CynorixList<DeviceScanInfo>> progress,
            AsyncCallback callback,
			object asyncState)
		{
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor<CynorixList<DeviceScanInfo>>(this, progress, callback, asyncState);

            asyncCallInteractor.BeginXyzPga<ScanRequest, CynorixList<DeviceScanInfo>>
                (WrappedObject.BeginScanRequest,
                request,
                progress,
                callback,
                asyncState);

			return asyncCallInteractor;	
		}

        public void CancelScanRequest(IAsyncResult asyncResult)
        {
            // CheckAsyncResult rejects null and foreign IAsyncResult objects before the wrapped
            // cancel method is invoked. The call interactor is not disposed here.
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelScanRequest);
        }

        public CynorixList<DeviceScanInfo> EndScanRequest(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult);

            // EndScanRequest disposes the call interactor only after the scan result has been
            // fetched.
            var returnValue = asyncCallInteractor.EndXyz<CynorixList<DeviceScanInfo>>(WrappedObject.EndScanRequest);
			
            asyncCallInteractor.Dispose();

            return returnValue;
        }

	#endregion
    #region Inherited from InteractorBase
        	
		protected override void AddEventHandlers()
		{
		}
		
		protected override void RemoveEventHandlers()
		{		
		}
		
		#endregion Inherited from InteractorBase	
	}
}
