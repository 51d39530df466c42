/*
 * Exposes a channel collection through the interaction layer: property reads and ChannelsChanged
 * notifications of the wrapped IChannels object pass through the infrastructure service before
 * they reach the caller. Channel values are handed out as child interactors made by Wrap. The
 * event subscription exists between AddEventHandlers and RemoveEventHandlers, which InteractorBase
 * calls from Initialize and Terminate.
 */
using System;
using Cynorix;
using Cynorix.Dtm;
using Cynorix.Dtm.Channels;
using Cynorix.Communication;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Cynorix.InteractionManagement.Interactors
{	
	internal class ChannelsInteractor : Interactor<IChannels>, IChannels
	{
#region Events

		public event ChannelsChangedEventHandler ChannelsChanged;
#endregion

		#region Properties

		public CommunicationChannelInfo CommunicationChannelInfos
		{
			get
			{
				return this.InfrastructureService.CreatePropertyInteractor(this).PropertyGet<CommunicationChannelInfo>(
					"CommunicationChannelInfos",
					() => WrappedObject.CommunicationChannelInfos
				);
			}
		}
		public IEnumerable<KeyValuePair<string, ICommunicationChannel>> CommunicationChannels
		{
			get
			{
				var list = InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IEnumerable<KeyValuePair<string, ICommunicationChannel>>>(
					"CommunicationChannels",
					() => WrappedObject.CommunicationChannels
				);
				
				Dictionary<string,ICommunicationChannel> returnValue = new Dictionary<string, ICommunicationChannel>();
				
				// Each channel goes through this interactor's Wrap, which reuses an earlier
				// wrapper for the same object and interface, so repeated reads put the same
				// wrapper instances into a fresh dictionary. A duplicate key in the source list
				// makes Dictionary.Add throw ArgumentException.
				foreach(var item in list)
				{
					ICommunicationChannel wrapped = (ICommunicationChannel) this.Wrap( item.Value, typeof(ICommunicationChannel), InfrastructureService);
					returnValue.Add(item.Key, wrapped);
				}
				
				return returnValue;
			}
		}

		#endregion Properties

		#region Inherited from InteractorBase
        	
		protected override void AddEventHandlers()
		{
			WrappedObject.ChannelsChanged += InvokeChannelsChanged;
		}

		protected override void RemoveEventHandlers()
		{
			WrappedObject.ChannelsChanged -= InvokeChannelsChanged;
		}
		
		private void InvokeChannelsChanged(Guid dtmSystemTag, CommunicationChannelInfo communicationChannelInfo)
		{
			// The ChannelsChanged delegate is passed as it stands at this moment, which is null
			// when no one has subscribed, together with the event name and both event arguments.
			InfrastructureService.CreateEventInteractor(this).EventInvoke(
				"ChannelsChanged",
				ChannelsChanged,
				dtmSystemTag,
				communicationChannelInfo
				
			);
		}

		#endregion Inherited from InteractorBase
	}
}
