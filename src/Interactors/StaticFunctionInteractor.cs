/*
 * Relays a wrapped IStaticFunction. Init is a synchronous call, while Execute and Release are
 * asynchronous operations with progress. In each, Begin returns the created call interactor as the
 * IAsyncResult, and End gets it back through CheckAsyncResult, collects the result and disposes
 * it. Unlike the other interactors here, this class derives from RootInteractor. Its explicit
 * IDisposable.Dispose runs only once, calls the virtual Dispose, then decrements the
 * InvokeJobHandler reference counter, terminates and releases the wrapped object.
 */
using System;
using Cynorix.Dtm.Functions;
using Cynorix.Frame;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;


namespace Cynorix.InteractionManagement.Interactors
{
	//--------------------------------------------------------------------

	/// <summary>
	/// Main Interactor class for IStaticFunction
	/// </summary>
	internal class StaticFunctionInteractor : RootInteractor<IStaticFunction>, IStaticFunction
	{
		#region IStaticFunction members

		// MethodInteractor implementation (Init)
		public void Init( Guid staticFunctionTag, string dtmRootPath, ITrace trace, TraceEventType traceLevel )
		{
			// Init takes four arguments and returns nothing, so MethodCall gets four type
			// arguments and no result type.
			InfrastructureService.CreateSynchronousCallInteractor(
				this ).MethodCall<Guid,string,ITrace,TraceEventType>( WrappedObject.Init, staticFunctionTag, dtmRootPath, trace, traceLevel );
		}

		// AsyncCallInteractor implementation (Execute)
		public IAsyncResult BeginExecute(int functionId, CynorixList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState)
		{
			IAsyncCallInteractor retVal = InfrastructureService.CreateAsyncCallInteractor( this, progress, callback, asyncState );
			retVal.BeginXyzPa( WrappedObject.BeginExecute, functionId, parameters, progress, callback, asyncState );
			return retVal;
		}

		// AsyncCallInteractor implementation (Execute)
		public void CancelExecute( IAsyncResult asyncResult )
		{
			// CancelExecute leaves the interactor undisposed, so EndExecute must still be called
			// with the same IAsyncResult to dispose it.
			CheckAsyncResult( asyncResult ).CancelXyz( WrappedObject.CancelExecute );
		}

		public FunctionResult EndExecute( IAsyncResult asyncResult )
		{
			IAsyncCallInteractor	interactor	= CheckAsyncResult( asyncResult );
			FunctionResult retVal = interactor.EndXyz( WrappedObject.EndExecute );
			interactor.Dispose();
			return retVal;
		}

		// AsyncCallInteractor implementation (Release)
		public IAsyncResult BeginRelease( ProgressCallback progress, AsyncCallback callback, object asyncState )
		{
			IAsyncCallInteractor retVal = InfrastructureService.CreateAsyncCallInteractor( this, progress, callback, asyncState );
			retVal.BeginXyzPa( WrappedObject.BeginRelease, progress, callback, asyncState );
			return retVal;
		}

		public void EndRelease( IAsyncResult asyncResult )
		{
			IAsyncCallInteractor	interactor	= CheckAsyncResult( asyncResult );
			interactor.EndXyz( WrappedObject.EndRelease );
			interactor.Dispose();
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
