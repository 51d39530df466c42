/*
 * Wraps an IDtmUiFunction so that its properties and its asynchronous init and close calls reach
 * WrappedObject only through interactors from InfrastructureService. Each Begin method returns the
 * async call interactor it created as the IAsyncResult. The caller must hand that same object to
 * the matching End method, which checks it, completes the wrapped End call and disposes the
 * interactor.
 */
using System;

using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Cynorix.Dtm;
using Cynorix.Frame;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class DtmUiFunctionInteractor:
		  RootInteractor<IDtmUiFunction>
		, IDtmUiFunction
	{
		public string DtmSystemGuiLabel
		{
			get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("DtmSystemGuiLabel", () => { return WrappedObject.DtmSystemGuiLabel; }); }
			// PropertySet receives the new value and the lambda that writes it into WrappedObject.
			set { InfrastructureService.CreatePropertyInteractor(this).PropertySet("DtmSystemGuiLabel", (newValue) => { WrappedObject.DtmSystemGuiLabel = newValue; }, value); }
		}

		public Cynorix.Frame.TraceEventType TraceLevel
		{
			get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("TraceLevel", () => { return WrappedObject.TraceLevel; }); }
			set { InfrastructureService.CreatePropertyInteractor(this).PropertySet("TraceLevel", (newValue) => { WrappedObject.TraceLevel = newValue; }, value); }
		}

		public IAsyncResult BeginInit(string dtmRootPath, int functionId, string initData, Cynorix.Dtm.TypeInfo dtmTypeInfo, IDtmUiMessaging dtmUiMessaging, UserInfo userInfo, Cynorix.Frame.IFrame frame, CloseMeRequestHandler closeMeRequestCallback, System.Guid invokeId, bool showIdentificationArea, ProgressCallback progress, System.AsyncCallback callback, object asyncState)
		{
			// Unlike the control and modal variants in this folder, this BeginInit loads no
			// message types from dtmUiMessaging and goes straight to the async call.
			IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
			asyncCallInteractor.BeginXyzPa(WrappedObject.BeginInit, dtmRootPath, functionId, initData, dtmTypeInfo, dtmUiMessaging, userInfo, frame, closeMeRequestCallback, invokeId, showIdentificationArea, progress, callback, asyncState);
			return asyncCallInteractor;
		}

		public void EndInit(IAsyncResult asyncResult)
		{
			IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult);
			asyncCallInteractor.EndXyz(WrappedObject.EndInit);
            // Disposal comes after EndXyz, so the interactor stays usable until the wrapped
            // EndInit has returned.
            asyncCallInteractor.Dispose();
        }

		public System.IAsyncResult BeginClose(ProgressCallback progress, System.AsyncCallback callback, object asyncState)
		{
			IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
			asyncCallInteractor.BeginXyzPa(WrappedObject.BeginClose, progress, callback, asyncState);
			return asyncCallInteractor;
		}

		public FunctionResult EndClose(System.IAsyncResult asyncResult)
		{
            IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult);
            // The FunctionResult from the wrapped EndClose is held in a local so the interactor
            // can be disposed before the result is returned.
            FunctionResult functionResult = asyncCallInteractor.EndXyz(WrappedObject.EndClose);
            asyncCallInteractor.Dispose();
            return functionResult; 
		}

		protected override void AddEventHandlers()
		{
		}

		protected override void RemoveEventHandlers()
		{
		}
	}
}
