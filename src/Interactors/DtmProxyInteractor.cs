/*
 * Wraps a DTM proxy so that every property read and method call passes through the infrastructure
 * service. Each property creates a property interactor and hands it the property name and a lambda
 * that reads the wrapped value. Dispose and GetDtmProxyRoleAccess go through a synchronous call
 * interactor. The proxy forwards no events, so the event handler hooks stay empty.
 */
using System;
using Cynorix;
using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Types;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Cynorix.Frame;

namespace Cynorix.InteractionManagement.Interactors
{	
	internal class DtmProxyInteractor : Interactor<IDtmProxy>, IDtmProxy
	{
	   #region Properties

		public Guid DtmSystemTag
		{
			get
			{
				// If PropertyGet invokes the lambda after the wrapped object has been released,
				// WrappedObject throws InvalidOperationException.
				return this.InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Guid>(
					"DtmSystemTag",
					() => WrappedObject.DtmSystemTag
				);
			}
		}
		public string DtmSystemGuiLabel
		{
			get
			{
				return this.InfrastructureService.CreatePropertyInteractor(this).PropertyGet<string>(
					"DtmSystemGuiLabel",
					() => WrappedObject.DtmSystemGuiLabel
				);
			}
		}
		public TypeInfo DtmType
		{
			get
			{
				return this.InfrastructureService.CreatePropertyInteractor(this).PropertyGet<TypeInfo>(
					"DtmType",
					() => WrappedObject.DtmType
				);
			}
		}

		/// <summary>
		/// The returned sub-objects are whatever PropertyGet yields. Unlike
		/// ChannelsInteractor.CommunicationChannels, this class makes no Wrap call.
		/// </summary>
		public IInstanceData InstanceData
		{
			get
			{
				return this.InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IInstanceData>(
					"InstanceData",
					() => WrappedObject.InstanceData
				);
			}
		}
		public IDeviceData DeviceData
		{
			get
			{
				return this.InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IDeviceData>(
					"DeviceData",
					() => WrappedObject.DeviceData
				);
			}
		}
		public INetworkData NetworkData
		{
			get
			{
				return this.InfrastructureService.CreatePropertyInteractor(this).PropertyGet<INetworkData>(
					"NetworkData",
					() => WrappedObject.NetworkData
				);
			}
		}
		public IProcessData ProcessData
		{
			get
			{
				return this.InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IProcessData>(
					"ProcessData",
					() => WrappedObject.ProcessData
				);
			}
		}
		public IHardwareInformation HardwareInformation
		{
			get
			{
				return this.InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IHardwareInformation>(
					"HardwareInformation",
					() => WrappedObject.HardwareInformation
				);
			}
		}
		public IComparison Comparison
		{
			get
			{
				return this.InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IComparison>(
					"Comparison",
					() => WrappedObject.Comparison
				);
			}
		}
		public IReporting Reporting
		{
			get
			{
				return this.InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IReporting>(
					"Reporting",
					() => WrappedObject.Reporting
				);
			}
		}
		public IPorts Ports
		{
			get
			{
				return this.InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IPorts>(
					"Ports",
					() => WrappedObject.Ports
				);
			}
		}
		public IDtmMessaging DtmMessaging
		{
			get
			{
				return this.InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IDtmMessaging>(
					"DtmMessaging",
					() => WrappedObject.DtmMessaging
				);
			}
		}

	#endregion

	/// <summary>
	/// Only the wrapped proxy's Dispose is called. This interactor keeps its reference and its
	/// child interactors, and the child list is cleared by Terminate in InteractorBase.
	/// </summary>
	public void Dispose()
	{
		 // WrappedObject.Dispose is read before MethodCall runs, so an already released wrapped
		 // object throws here rather than inside the call interactor.
		 this.InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.Dispose);
	}

	public IDtmProxyRoleAccess GetDtmProxyRoleAccess(Guid roleId)
	{
		// The roleId is passed through unchanged, and the result is whatever the call interactor's
		// MethodCall returns.
		return this.InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall
			<Guid, IDtmProxyRoleAccess>(WrappedObject.GetDtmProxyRoleAccess, roleId);
	}
	
	#region Inherited from InteractorBase
        	
		protected override void AddEventHandlers()
		{

		}
		
		protected override void RemoveEventHandlers()
		{
		
		}
		
	#endregion
	}
}
