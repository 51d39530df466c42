/*
 * Forwards IDtmInformation queries to a wrapped DTM. GetDtmInfo, GetDeviceIdentInfo and the icon
 * and bitmap lookups use synchronous call interactors. The supported-types query follows the
 * Begin/End pattern: BeginGetSupportedTypes returns the async call interactor itself as the
 * IAsyncResult. EndGetSupportedTypes recovers that interactor through CheckAsyncResult, collects
 * the result and disposes it.
 */
using System;
using System.Drawing;
using System.Linq;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Frame;
using Cynorix.Frame.Storage;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	#region class DtmInformationInteractor

	internal class DtmInformationInteractor
		: Interactor<Cynorix.Dtm.IDtmInformation>
		, Cynorix.Dtm.IDtmInformation
    {
		#region Implementation of Cynorix.Dtm.IDtmInformation

		/// <summary>ReturnTypeName[DtmInfo]</summary>
		public Cynorix.Dtm.DtmInfo GetDtmInfo()
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			return interactor.MethodCall<Cynorix.Dtm.DtmInfo>(WrappedObject.GetDtmInfo);
		}

		public global::System.IAsyncResult BeginGetSupportedTypes(
			ProgressCallback progress, 
			AsyncCallback callback, 
			object asyncState)
		{
			// The progress callback, completion callback and state are given to the interactor
			// here, and again to BeginXyzPa together with the wrapped Begin method.
			var interactor = InfrastructureService.CreateAsyncCallInteractor(
				this,
				progress,
				callback,
				asyncState);

			interactor.BeginXyzPa(WrappedObject.BeginGetSupportedTypes, progress, callback, asyncState);

			// The interactor is the IAsyncResult that the caller keeps and later passes to
			// EndGetSupportedTypes.
			return interactor;
		}
		/// <summary>
		/// Method for ending the asynchronous call generated from BeginGetSupportedTypes[IAsyncResult]
		/// </summary>
		public CynorixList<Cynorix.Dtm.TypeInfo> EndGetSupportedTypes(global::System.IAsyncResult asyncResult)
		{
			var interactor = CheckAsyncResult(asyncResult);

			// The finally block disposes the interactor whether EndXyz returns the type list or
			// throws.
			try
			{
				return interactor.EndXyz<CynorixList<Cynorix.Dtm.TypeInfo>>(WrappedObject.EndGetSupportedTypes);
			}
			finally
			{
				interactor.Dispose();
			}
		}
		/// <summary>ReturnTypeName[DeviceIdentInfoList]</summary>
		public CynorixList<Cynorix.Dtm.DeviceIdentInfo> GetDeviceIdentInfo(System.Guid dtmDeviceTypeId, BusCategory busCategory)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			return interactor.MethodCall<
				System.Guid,
				BusCategory,
				CynorixList<Cynorix.Dtm.DeviceIdentInfo>>(
					WrappedObject.GetDeviceIdentInfo,
					dtmDeviceTypeId,
					busCategory);
		}
		/// <summary>ReturnTypeName[Icon]</summary>
		public System.Drawing.Icon GetCynorixIcon(string id)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			// The icon id string is forwarded unchanged; GetCynorixBitmap below differs only in
			// returning a Bitmap.
			return interactor.MethodCall<
				string,
				System.Drawing.Icon>(
					WrappedObject.GetCynorixIcon,
					id);
		}
		/// <summary>ReturnTypeName[Bitmap]</summary>
		public System.Drawing.Bitmap GetCynorixBitmap(string id)
		{
			var interactor =
				InfrastructureService
					.CreateSynchronousCallInteractor(this);

			return interactor.MethodCall<
				string,
				System.Drawing.Bitmap>(
					WrappedObject.GetCynorixBitmap,
					id);
		}
		/// <summary>
		/// AM event, subscription
		/// </summary>
		protected override void AddEventHandlers()
		{
		}

		/// <summary>
		/// AM event, unsubscription
		/// </summary>
		protected override void RemoveEventHandlers()
		{
		}
		#endregion
	}

	#endregion
}
