/*
 * Exposes an IComparison object through the Begin/Cancel/End asynchronous pattern, for both device
 * data and instance data comparisons. Each Begin creates an async call interactor from the
 * caller's progress callback, completion callback and state, starts the wrapped Begin call through
 * it, and returns that interactor as the IAsyncResult. The caller passes that same object back to
 * Cancel or End, and both run it through CheckAsyncResult before they act on the wrapped object.
 */
using System;
using Cynorix.Dtm;
using Cynorix.Dtm.Comparison;
using Cynorix.Frame.Storage;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class ComparisonInteractor : Interactor<IComparison>, IComparison
	{
		#region IComparison implementation

		public IAsyncResult BeginDeviceDataCompare(ProgressCallback progress, AsyncCallback callback, object asyncState)
		{
			var asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
			asyncCallInteractor.BeginXyzPa(WrappedObject.BeginDeviceDataCompare, progress, callback, asyncState);
			return asyncCallInteractor;
		}

		public IAsyncResult BeginInstanceDataCompare(IDataset datasetToCompare, ProgressCallback progress, AsyncCallback callback, object asyncState)
		{
			var asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
			asyncCallInteractor.BeginXyzPa(WrappedObject.BeginInstanceDataCompare, datasetToCompare, progress, callback, asyncState);
			return asyncCallInteractor;
		}

		public void CancelDeviceDataCompare( IAsyncResult asyncResult )
		{
			CheckAsyncResult(asyncResult).CancelXyz( WrappedObject.CancelDeviceDataCompare );
		}

		public void CancelInstanceDataCompare( IAsyncResult asyncResult )
		{
			CheckAsyncResult( asyncResult ).CancelXyz( WrappedObject.CancelInstanceDataCompare );
		}

		public ComparisonResult EndDeviceDataCompare(IAsyncResult asyncResult)
		{
			// Disposal comes only after the result has been read. Of the calls here, End is the
			// only one that disposes the interactor; Cancel leaves it in place.
			var asyncCallInteractor = CheckAsyncResult(asyncResult);
			var result = asyncCallInteractor.EndXyz( WrappedObject.EndDeviceDataCompare );
			asyncCallInteractor.Dispose();
			return result;
		}

		public ComparisonResult EndInstanceDataCompare(IAsyncResult asyncResult)
		{
			var asyncCallInteractor = CheckAsyncResult(asyncResult);
			var result = asyncCallInteractor.EndXyz( WrappedObject.EndInstanceDataCompare );
			asyncCallInteractor.Dispose();
			return result;
		}
		#endregion

		#region Overrides of Interactor

        /// <summary>
        /// This interactor subscribes to no events on the wrapped object, so both overrides are
        /// empty.
        /// </summary>
        protected override void AddEventHandlers()
        { }


        protected override void RemoveEventHandlers()
        { }
        #endregion
    }
}
