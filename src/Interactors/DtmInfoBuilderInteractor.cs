/*
 * Forwards every IDtmInfoBuilder member to WrappedObject through an interactor that
 * InfrastructureService creates anew for each call. Property reads go through a property
 * interactor, plain methods through a synchronous call interactor, and the supported-types query
 * through an asynchronous one. BeginGetSupportedTypes returns the async call interactor itself as
 * the IAsyncResult, so the caller must pass that same object to EndGetSupportedTypes, which
 * completes it and disposes it.
 */
using System;

using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using System.Drawing;

using Cynorix.Dtm.Functions;
using Cynorix.Dtm;
using Cynorix.Frame;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class DtmInfoBuilderInteractor : RootInteractor<IDtmInfoBuilder>, IDtmInfoBuilder
	{
		public IStaticFunctionInformation StaticFunctions
		{
			// The lambda defers the read, so WrappedObject.StaticFunctions is touched only when
			// the property interactor invokes it.
			get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("StaticFunctions", () => { return WrappedObject.StaticFunctions; }); }
		}

		public DtmInfo GetDtmInfo()
		{
			return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.GetDtmInfo);
		}

		public IAsyncResult BeginGetSupportedTypes(ProgressCallback progress, System.AsyncCallback callback, object asyncState)
		{
			IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
			asyncCallInteractor.BeginXyzPa(WrappedObject.BeginGetSupportedTypes, progress, callback, asyncState);
			return asyncCallInteractor;
		}

		public CynorixList<Cynorix.Dtm.TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult)
		{
			IAsyncCallInteractor asyncCallInteractor = CheckAsyncResult(asyncResult);
            // CheckAsyncResult yields the interactor created in BeginGetSupportedTypes, and it is
            // disposed only after EndXyz has produced the list.
            CynorixList<Cynorix.Dtm.TypeInfo> supportedTypeInfos = asyncCallInteractor.EndXyz(WrappedObject.EndGetSupportedTypes);
            asyncCallInteractor.Dispose();
            return supportedTypeInfos;
		}

		public CynorixList<DeviceIdentInfo> GetDeviceIdentInfo(System.Guid dtmDeviceTypeId, BusCategory busCategory)
		{
			return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.GetDeviceIdentInfo, dtmDeviceTypeId, busCategory);
		}

		public Icon GetCynorixIcon(string id)
		{
			return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.GetCynorixIcon, id);
		}

		public Bitmap GetCynorixBitmap(string id)
		{
			return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.GetCynorixBitmap, id);
		}

		public void Init(string dtmRootPath, string dtmInitData, ITrace trace)
		{
			InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.Init, dtmRootPath, dtmInitData, trace);
		}

		protected override void Dispose()
		{
			// Disposal of the wrapped builder goes through the same synchronous call path as the
			// other methods.
			InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.Dispose);
		}

		protected override void AddEventHandlers()
		{
		}

		protected override void RemoveEventHandlers()
		{
		}
	}
}
