/*
 * Adds the command-function Begin/Cancel/End pattern to a DTM UI function interactor. Begin
 * returns an async call interactor as the IAsyncResult, and End reads the result through it and
 * then disposes it.
 */
using System;
using Cynorix.Dtm.Functions;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class DtmUiCommandFunctionInteractor : DtmUiFunctionInteractor, ICommandFunction
	{
		public IAsyncResult BeginExecute(int functionId, CynorixList<FunctionArgument> parameters,
		                                 ProgressCallback progress,
		                                 AsyncCallback callback, object asyncState)
		{
			var asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback,
			                                                                          asyncState);
			// WrappedObject is cast to ICommandFunction on every call. If the wrapped object lacks
			// that interface, the cast throws InvalidCastException.
			asyncCallInteractor.BeginXyzPa(((ICommandFunction)WrappedObject).BeginExecute, functionId, parameters, progress, callback,
			                               asyncState);
			return asyncCallInteractor;
		}

		public void CancelExecute(IAsyncResult asyncResult)
		{
			CheckAsyncResult(asyncResult).CancelXyz(((ICommandFunction)WrappedObject).CancelExecute);			
		}

		public FunctionResult EndExecute(IAsyncResult asyncResult)
		{
			var asyncCallInteractor = CheckAsyncResult(asyncResult);
			var result = asyncCallInteractor.EndXyz(((ICommandFunction)WrappedObject).EndExecute);
			asyncCallInteractor.Dispose();
			return result;
		}
	}
}
