/*
 * Forwards an asynchronous command function call through the interaction layer. BeginExecute
 * creates an IAsyncCallInteractor, starts the wrapped BeginExecute through it and returns that
 * same object as the IAsyncResult. CancelExecute and EndExecute accept only such objects and run
 * the wrapped Cancel and End methods through them.
 */
using System;
using Cynorix;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{	
	internal class CommandFunctionInteractor: Interactor<Cynorix.Dtm.Functions.ICommandFunction>, Cynorix.Dtm.Functions.ICommandFunction
	{	
	#region Methods
            
		public IAsyncResult BeginExecute
		(
			int functionId,
			CynorixList<FunctionArgument> parameters,
			ProgressCallback progress,
			AsyncCallback callback,
			object asyncState
			)
		{
            // The progress delegate, completion callback and state go both to the call interactor
            // created here and to BeginXyzPa below.
            IAsyncCallInteractor asyncCallInteractor = this.InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);

            asyncCallInteractor.BeginXyzPa<Int32, CynorixList<FunctionArgument>>
                (WrappedObject.BeginExecute, 
                functionId,
                parameters,
                progress,
                callback,
                asyncState);

            return asyncCallInteractor;	
		}

		public void CancelExecute(IAsyncResult asyncResult)
		{
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelExecute);
		}
		
		public FunctionResult EndExecute(IAsyncResult asyncResult)
		{
            IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult); 
                 
            // EndExecute disposes the call interactor once the result is fetched, while
            // CancelExecute leaves it undisposed.
            FunctionResult returnValue = asyncCallInteractor.EndXyz<FunctionResult>(WrappedObject.EndExecute);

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
