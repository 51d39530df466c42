// Stand-in for the CYNORIX standard (namespace Cynorix.Dtm.Channels): written from the callers in src/, members only where the Interaction Manager uses them.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Cynorix.Communication;
using Cynorix.Datatypes;

namespace Cynorix.Dtm.Channels
{
    public interface IChannels
    {
        event ChannelsChangedEventHandler ChannelsChanged;

        CommunicationChannelInfo CommunicationChannelInfos { get; }
        IEnumerable<KeyValuePair<string, ICommunicationChannel>> CommunicationChannels { get; }
    }

    public delegate void ChannelsChangedEventHandler(Guid dtmSystemTag, CommunicationChannelInfo communicationChannelInfo);

    [DataContract] public class CommunicationChannelInfo : CynorixDatatype<CommunicationChannelInfo> { }
}
