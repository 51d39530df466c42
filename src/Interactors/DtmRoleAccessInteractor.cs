/*
 * Exposes each data, function, comparison and reporting property of IDtmRoleAccess by reading it
 * from WrappedObject through a property interactor that InfrastructureService creates on every
 * access. The property name is handed over as a string together with a lambda that performs the
 * read, so the wrapped getter runs only when the interactor invokes it. Dispose follows the same
 * pattern through a synchronous call interactor, and no event handlers are attached.
 */
using System;

using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.IO;
using Cynorix.Dtm;

namespace Cynorix.InteractionManagement.Interactors
{
	internal class DtmRoleAccessInteractor : 
		  Interactor<IDtmRoleAccess>
		, IDtmRoleAccess
	{
		#region IDtmRoleAccess Members

		public IDeviceData DeviceData
		{
			// Nothing is cached: each get creates a new property interactor and reads
			// WrappedObject again.
			get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("DeviceData", () => { return WrappedObject.DeviceData; }); }
		}

		public IInstanceData InstanceData
		{
			get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("InstanceData", () => { return WrappedObject.InstanceData; }); }
		}

		public IFunction Functions
		{
			get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("Functions", () => { return WrappedObject.Functions; }); }
		}

		public ICommandFunction CommandFunction
		{
			get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("CommandFunction", () => { return WrappedObject.CommandFunction; }); }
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

		#endregion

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
