/*
 * Exposes the data-access members of IDtmProxyRoleAccess by reading each one from WrappedObject
 * through a property interactor that InfrastructureService creates on every access. The property
 * name is passed as a string together with a lambda that performs the read. Dispose is forwarded
 * the same way through a synchronous call interactor, and no event handlers are attached to the
 * wrapped object.
 */
using System;

using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.IO;
using Cynorix.Frame;
using Cynorix.Dtm;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class DtmProxyRoleAccessInteractor:
	   Interactor<IDtmProxyRoleAccess>
		, IDtmProxyRoleAccess
	{
		public IDeviceData DeviceData
		{
			// Each access builds a fresh property interactor, and nothing read from WrappedObject
			// is cached in this class.
			get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("DeviceData", () => { return WrappedObject.DeviceData; }); }
		}

		public IInstanceData InstanceData
		{
			get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("InstanceData", () => { return WrappedObject.InstanceData; }); }
		}

		public INetworkData NetworkData
		{
			get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("NetworkData", () => { return WrappedObject.NetworkData; }); }
		}

		public IProcessData ProcessData
		{
			get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("ProcessData", () => { return WrappedObject.ProcessData; }); }
		}

		public IComparison Comparison
		{
			get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("Comparison", () => { return WrappedObject.Comparison; }); }
		}

		public IReporting Reporting
		{
			get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("Reporting", () => { return WrappedObject.Reporting; }); }
		}

		public void Dispose()
		{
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
