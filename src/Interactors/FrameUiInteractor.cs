/*
 * Relays message boxes, progress displays and the opening and closing of DTM user interfaces to a
 * wrapped IFrameUi. The ShowMessageBox overloads and ShowProgress go through a synchronous call
 * interactor made for each call and return its result. The Open and Close operations follow the
 * Begin/End pattern. Each Begin method creates an asynchronous call interactor, starts the wrapped
 * Begin method through it and returns that interactor as the IAsyncResult. The matching End method
 * gets it back with CheckAsyncResult, finishes the wrapped End method and disposes it.
 */
using System;
using System.Windows;
using Cynorix.Dtm.Functions;
using Cynorix.Frame.Ui;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	//--------------------------------------------------------------------

	/// <summary>
	/// Main Interactor class for IFrameUi
	/// </summary>
	internal class FrameUiInteractor : Interactor<IFrameUi>, IFrameUi
	{
		#region IFrameUi Members

		public MessageBoxResult ShowMessageBox(string messageBoxText)
		{
			// The last type argument is the return type and the ones before it are the parameter
			// types, so each overload uses the MethodCall form that fits the wrapped overload with
			// the same number of parameters.
			return InfrastructureService.CreateSynchronousCallInteractor(
				this).MethodCall<string,MessageBoxResult>(WrappedObject.ShowMessageBox, messageBoxText);
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
		{
			return InfrastructureService.CreateSynchronousCallInteractor(
				this).MethodCall<string, string, MessageBoxResult>(WrappedObject.ShowMessageBox, messageBoxText, caption);
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)
		{
			return InfrastructureService.CreateSynchronousCallInteractor(
				this).MethodCall<string,string,MessageBoxButton,MessageBoxResult>(WrappedObject.ShowMessageBox, messageBoxText, caption, button);
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
		{
			return InfrastructureService.CreateSynchronousCallInteractor(
				this).MethodCall<string,string,MessageBoxButton,MessageBoxImage,MessageBoxResult>(WrappedObject.ShowMessageBox, messageBoxText, caption, button, icon);
		}

		public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
		{
			return InfrastructureService.CreateSynchronousCallInteractor(
				this).MethodCall<string,string,MessageBoxButton,MessageBoxImage,MessageBoxResult,MessageBoxResult>(WrappedObject.ShowMessageBox, messageBoxText, caption, button, icon, defaultResult);
		}

		public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback)
		{
			return InfrastructureService.CreateSynchronousCallInteractor(
				this).MethodCall<string,CancelEventHandler,IProgressUi>(WrappedObject.ShowProgress, message, cancelCallback);
		}

		// AsyncCallInteractor implementation (OpenDtmUi)
		public IAsyncResult BeginOpenDtmUi( UiFunction function, AsyncCallback callback, object asyncState )
		{
			// This operation has no progress callback, so null is passed where progress-reporting
			// operations pass theirs. The callback and state go both to the interactor and to
			// BeginXyzA.
			IAsyncCallInteractor retVal = InfrastructureService.CreateAsyncCallInteractor( this, null, callback, asyncState );
			retVal.BeginXyzA( WrappedObject.BeginOpenDtmUi, function, callback, asyncState );
			// The interactor itself is the IAsyncResult the caller must hand to EndOpenDtmUi.
			return retVal;
		}

		public void EndOpenDtmUi( IAsyncResult asyncResult )
		{
			// CheckAsyncResult maps the caller's IAsyncResult back to the interactor made in
			// BeginOpenDtmUi, and that interactor is disposed once EndXyz returns.
			IAsyncCallInteractor	interactor	= CheckAsyncResult( asyncResult );
			interactor.EndXyz( WrappedObject.EndOpenDtmUi );
			interactor.Dispose();
		}

		// AsyncCallInteractor implementation (CloseDtmUi)
		public IAsyncResult BeginCloseDtmUi( InvokeId invokeId, AsyncCallback callback, object asyncState )
		{
			IAsyncCallInteractor retVal = InfrastructureService.CreateAsyncCallInteractor( this, null, callback, asyncState );
			retVal.BeginXyzA( WrappedObject.BeginCloseDtmUi, invokeId, callback, asyncState );
			return retVal;
		}

		public void EndCloseDtmUi( IAsyncResult asyncResult )
		{
			IAsyncCallInteractor interactor = CheckAsyncResult( asyncResult );
			interactor.EndXyz( WrappedObject.EndCloseDtmUi );
			interactor.Dispose();
		}

		// AsyncCallInteractor implementation (OpenDtmUiModal)
		public IAsyncResult BeginOpenDtmUiModal( UiFunction function, AsyncCallback callback, object asyncState )
		{
			IAsyncCallInteractor retVal = InfrastructureService.CreateAsyncCallInteractor( this, null, callback, asyncState );
			retVal.BeginXyzA( WrappedObject.BeginOpenDtmUiModal, function, callback, asyncState );
			return retVal;
		}

		public FunctionResult EndOpenDtmUiModal( IAsyncResult asyncResult )
		{
			IAsyncCallInteractor	interactor	= CheckAsyncResult( asyncResult );
			// The result is taken before Dispose, so the value is kept after the interactor is
			// gone.
			FunctionResult retVal = interactor.EndXyz( WrappedObject.EndOpenDtmUiModal );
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
