/*
 * Gives access to the frame's services by reading each IFrame property of the wrapped object
 * through a property interactor made for each read. Nothing is cached, so every get goes back to
 * the wrapped object, and there are no events to relay.
 */
using System;
using Cynorix.Frame;
using Cynorix.Frame.Ui;


namespace Cynorix.InteractionManagement.Interactors
{
	//--------------------------------------------------------------------

	/// <summary>
	/// Main Interactor class for IFrame
	/// </summary>
	internal class FrameInteractor : Interactor<IFrame>, IFrame
	{
		#region IFrame Members
		/// <summary>
		/// Whatever PropertyGet returns is handed back as is, and this class does not wrap the
		/// result itself.
		/// </summary>
		public IFrameUi FrameUi
		{
			get
			{
				// The string given to PropertyGet matches the property name, and the lambda puts
				// off reading WrappedObject until the property interactor runs it. Keep both in
				// step when adding or renaming properties.
				return InfrastructureService.CreatePropertyInteractor( this ).PropertyGet( "FrameUi", () => WrappedObject.FrameUi );
			}
		}

		public ITopology Topology
		{
			get 
			{
				return InfrastructureService.CreatePropertyInteractor( this ).PropertyGet( "Topology", () => WrappedObject.Topology );
			}
		}

		public ITrace Trace
		{
			get 
			{
				return InfrastructureService.CreatePropertyInteractor( this ).PropertyGet( "Trace", () => WrappedObject.Trace );
			}
		}

		public IAuditTrail AuditTrail
		{
			get 
			{
				return InfrastructureService.CreatePropertyInteractor( this ).PropertyGet( "AuditTrail", () => WrappedObject.AuditTrail );
			}
		}

		public IPhysicalTopology PhysicalTopology
		{
			get
			{
				return InfrastructureService.CreatePropertyInteractor( this ).PropertyGet( "PhysicalTopology", () => WrappedObject.PhysicalTopology );
			}
		}

		public Version CynorixVersion
		{
			get
			{
				return InfrastructureService.CreatePropertyInteractor( this ).PropertyGet( "CynorixVersion", () => WrappedObject.CynorixVersion );
			}
		}

		public IProcessImageValidation ProcessImageValidation
		{
			get
			{
				return	InfrastructureService.CreatePropertyInteractor( this ).PropertyGet( "ProcessImageValidation", () => WrappedObject.ProcessImageValidation );
			}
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
