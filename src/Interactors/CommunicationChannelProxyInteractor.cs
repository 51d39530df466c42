using System.Linq;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Frame;
using Cynorix.Frame.Storage;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
	#region class CommunicationChannelProxyInteractor

	/// <summary>
	/// Does the same property-only forwarding as CommunicationChannelInteractor, for
	/// ICommunicationChannelProxy, but has no SubTopology member. There are no events, so the
	/// handler hooks are empty.
	/// </summary>
	internal class CommunicationChannelProxyInteractor
		: Interactor<Cynorix.Frame.ICommunicationChannelProxy>
		, Cynorix.Frame.ICommunicationChannelProxy
    {
		#region Implementation of ICommunicationChannelProxy

		/// <summary>
		/// Property interactor: get reference for interface instance
		/// </summary>
		public Cynorix.Communication.ICommunication Communication
		{
			get
			{
				// The wrapped getter runs inside PropertyGet through the lambda. "Communication"
				// must match the property name.
				return
					InfrastructureService
						.CreatePropertyInteractor(this)
						.PropertyGet<Cynorix.Communication.ICommunication>(
							"Communication",
							() => WrappedObject.Communication);
			}
		}

		/// <summary>
		/// Property interactor: get reference for interface instance
		/// </summary>
		public Cynorix.Communication.ISubscription Subscription
		{
			get
			{
				return
					InfrastructureService
						.CreatePropertyInteractor(this)
						.PropertyGet<Cynorix.Communication.ISubscription>(
							"Subscription",
							() => WrappedObject.Subscription);
			}
		}

		/// <summary>
		/// Property interactor: get reference for interface instance
		/// </summary>
		public Cynorix.Communication.IScanning Scanning
		{
			get
			{
				return
					InfrastructureService
						.CreatePropertyInteractor(this)
						.PropertyGet<Cynorix.Communication.IScanning>(
							"Scanning",
							() => WrappedObject.Scanning);
			}
		}

		/// <summary>
		/// Property interactor: request current value from AM
		/// </summary>
		public CynorixList<BusCategory> SupportedProtocols
		{
			get
			{
				// A new property interactor is made for each read, so the protocol list is not
				// cached between reads.
				return
					InfrastructureService
						.CreatePropertyInteractor(this)
						.PropertyGet<CynorixList<BusCategory>>(
							"SupportedProtocols",
							() => WrappedObject.SupportedProtocols);
			}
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
