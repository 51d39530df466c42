/*
 * Maps a requested interface type to a new interactor that wraps the given object, using a chain
 * of exact Type comparisons. Each matching branch constructs the concrete interactor and calls its
 * typed Initialize with the object cast to that interface, the infrastructure service and the
 * parent. It then returns the interactor as InteractorBase. A type with no branch ends in an
 * ArgumentException.
 */
namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// This class implements the creator part of the Factory Pattern for
    /// all interactors, primarily used for activation of child interactors.
    /// 
    /// Interactors are needed for marshaling the interfaces returned by properties
    /// and for the content of collections.
    /// 
    /// The type of the interactor is based solely on the type of the interface
    /// and is thus defined by the return type of the property that needs to be marshaled.
    /// </summary>
    internal static class InteractorFactory
    {
        /// <summary>
        /// The branch is chosen by the requested interface, not by the runtime type of
        /// actualObject, and the test is ==, so a base or derived interface never matches. For
        /// example, an object implementing both IDtm and IDtmProxy, passed with
        /// typeof(Cynorix.Frame.IDtmProxy), yields a DtmProxyInteractor. Nothing is cached, so two
        /// calls for the same object return two distinct interactors.
        /// </summary>
        public static InteractorBase CreateInteractor(object actualObject, System.Type cynorixInterface, IInfrastructureService infrastructureService, InteractorBase parent)
        {
            // This stays unassigned until a branch runs; the final return still compiles because
            // the else branch throws instead of falling through.
            InteractorBase newInteractor;

            // Forty-six branches follow, one per interface, and each interface appears once. Their
            // order therefore only changes how many comparisons run, not which interactor comes
            // back.
            if (cynorixInterface == typeof(Cynorix.Dtm.Ui.IApplicationSpecificActions))
            {
                // The local is typed as the concrete interactor so that the Initialize taking the
                // typed interface is used. The cast throws InvalidCastException if actualObject
                // does not implement that interface, while a null actualObject passes the cast and
                // reaches Initialize as null.
                var interactor = new ApplicationSpecificActionsInteractor();
                interactor.Initialize((Cynorix.Dtm.Ui.IApplicationSpecificActions)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Frame.IAuditTrail))
            {
                var interactor = new AuditTrailInteractor();
                interactor.Initialize((Cynorix.Frame.IAuditTrail)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.Channels.IChannels))
            {
                var interactor = new ChannelsInteractor();
                interactor.Initialize((Cynorix.Dtm.Channels.IChannels)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.IChildDtmEvents))
            {
                var interactor = new ChildDtmEventsInteractor();
                interactor.Initialize((Cynorix.Dtm.IChildDtmEvents)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.Functions.ICommandFunction))
            {
                // ICommandFunction has its own branch, separate from IFunction further down; the
                // interactor built follows the type asked for, even if the object implements both.
                var interactor = new CommandFunctionInteractor();
                interactor.Initialize((Cynorix.Dtm.Functions.ICommandFunction)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Communication.ICommunicationChannel))
            {
                // Cynorix.Communication.ICommunicationChannel and
                // Cynorix.Frame.ICommunicationChannelProxy are distinct types in distinct
                // namespaces, and each gets its own interactor class.
                var interactor = new CommunicationChannelInteractor();
                interactor.Initialize((Cynorix.Communication.ICommunicationChannel)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Frame.ICommunicationChannelProxy))
            {
                var interactor = new CommunicationChannelProxyInteractor();
                interactor.Initialize((Cynorix.Frame.ICommunicationChannelProxy)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Communication.ICommunication))
            {
                // ICommunication is tested after ICommunicationChannel, but with exact comparison
                // neither test can catch a request meant for the other.
                var interactor = new CommunicationInteractor();
                interactor.Initialize((Cynorix.Communication.ICommunication)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.IComparison))
            {
                var interactor = new ComparisonInteractor();
                interactor.Initialize((Cynorix.Dtm.IComparison)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Frame.Storage.IDataset))
            {
                var interactor = new DatasetInteractor();
                interactor.Initialize((Cynorix.Frame.Storage.IDataset)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Frame.Storage.IDataSubsetDictionary))
            {
                // IDataSubsetDictionary and IDataSubset map to different interactors, and asking
                // for one never yields the other.
                var interactor = new DataSubsetDictionaryInteractor();
                interactor.Initialize((Cynorix.Frame.Storage.IDataSubsetDictionary)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Frame.Storage.IDataSubset))
            {
                var interactor = new DataSubsetInteractor();
                interactor.Initialize((Cynorix.Frame.Storage.IDataSubset)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration))
            {
                var interactor = new DeviceCustomConfigurationInteractor();
                interactor.Initialize((Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.DataAccess.IDeviceData))
            {
                var interactor = new DeviceDataInteractor();
                interactor.Initialize((Cynorix.Dtm.DataAccess.IDeviceData)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.IDtm))
            {
                // Requesting typeof(Cynorix.Dtm.IDtm) gives a DtmInteractor;
                // Cynorix.Frame.IDtmProxy below has its own branch and class.
                var interactor = new DtmInteractor();
                interactor.Initialize((Cynorix.Dtm.IDtm)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.IDtmInfoBuilder))
            {
                var interactor = new DtmInfoBuilderInteractor();
                interactor.Initialize((Cynorix.Dtm.IDtmInfoBuilder)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.IDtmInformation))
            {
                var interactor = new DtmInformationInteractor();
                interactor.Initialize((Cynorix.Dtm.IDtmInformation)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.IDtmMessaging))
            {
                var interactor = new DtmMessagingInteractor();
                interactor.Initialize((Cynorix.Dtm.IDtmMessaging)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Frame.IDtmProxy))
            {
                var interactor = new DtmProxyInteractor();
                interactor.Initialize((Cynorix.Frame.IDtmProxy)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Frame.IDtmProxyRoleAccess))
            {
                // The Frame-side IDtmProxyRoleAccess and the Dtm-side IDtmRoleAccess are matched
                // by full type, so the namespace of the requested type decides which of the two
                // interactors is built.
                var interactor = new DtmProxyRoleAccessInteractor();
                interactor.Initialize((Cynorix.Frame.IDtmProxyRoleAccess)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.IDtmRoleAccess))
            {
                var interactor = new DtmRoleAccessInteractor();
                interactor.Initialize((Cynorix.Dtm.IDtmRoleAccess)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.IDtmUiMessaging))
            {
                // IDtmUiMessaging is also the type whose UiMessageTypes
                // DtmUiFunctionNonModalInteractor.BeginInit loads; here it only selects
                // DtmUiMessagingInteractor.
                var interactor = new DtmUiMessagingInteractor();
                interactor.Initialize((Cynorix.Dtm.IDtmUiMessaging)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Frame.IFrame))
            {
                var interactor = new FrameInteractor();
                interactor.Initialize((Cynorix.Frame.IFrame)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Frame.Ui.IFrameUi))
            {
                var interactor = new FrameUiInteractor();
                interactor.Initialize((Cynorix.Frame.Ui.IFrameUi)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.Functions.IFunction))
            {
                // Requesting typeof(IFunction) gives a FunctionInteractor, whatever more specific
                // function interface the object also implements.
                var interactor = new FunctionInteractor();
                interactor.Initialize((Cynorix.Dtm.Functions.IFunction)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.IHardwareInformation))
            {
                var interactor = new HardwareInformationInteractor();
                interactor.Initialize((Cynorix.Dtm.IHardwareInformation)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration))
            {
                // InstanceCustomConfigurationInteractor has empty event hook overrides, so the
                // interactor built here subscribes to nothing on the object.
                var interactor = new InstanceCustomConfigurationInteractor();
                interactor.Initialize((Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.DataAccess.IInstanceData))
            {
                var interactor = new InstanceDataInteractor();
                interactor.Initialize((Cynorix.Dtm.DataAccess.IInstanceData)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.Network.INetworkData))
            {
                var interactor = new NetworkDataInteractor();
                interactor.Initialize((Cynorix.Dtm.Network.INetworkData)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.INetworkInfoValidation))
            {
                // NetworkInfoValidationInteractor forwards the wrapped object's Begin, Cancel and
                // End validate calls.
                var interactor = new NetworkInfoValidationInteractor();
                interactor.Initialize((Cynorix.Dtm.INetworkInfoValidation)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.IOnlineOperation))
            {
                var interactor = new OnlineOperationInteractor();
                interactor.Initialize((Cynorix.Dtm.IOnlineOperation)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Frame.IPhysicalTopology))
            {
                // PhysicalTopologyInteractor is a different class from TopologyInteractor below,
                // because Cynorix.Frame.IPhysicalTopology and Cynorix.Frame.ITopology are compared
                // separately.
                var interactor = new PhysicalTopologyInteractor();
                interactor.Initialize((Cynorix.Frame.IPhysicalTopology)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.Network.IPorts))
            {
                var interactor = new PortsInteractor();
                interactor.Initialize((Cynorix.Dtm.Network.IPorts)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.IO.IProcessData))
            {
                var interactor = new ProcessDataInteractor();
                interactor.Initialize((Cynorix.Dtm.IO.IProcessData)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.ProcessImage.IProcessImage))
            {
                // IProcessImage lives in Cynorix.Dtm.ProcessImage and IProcessImageValidation in
                // Cynorix.Frame; both are compared by full type, so the namespace matters.
                var interactor = new ProcessImageInteractor();
                interactor.Initialize((Cynorix.Dtm.ProcessImage.IProcessImage)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Frame.IProcessImageValidation))
            {
                var interactor = new ProcessImageValidationInteractor();
                interactor.Initialize((Cynorix.Frame.IProcessImageValidation)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Frame.Ui.IProgressUi))
            {
                var interactor = new ProgressUiInteractor();
                interactor.Initialize((Cynorix.Frame.Ui.IProgressUi)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.IReporting))
            {
                var interactor = new ReportingInteractor();
                interactor.Initialize((Cynorix.Dtm.IReporting)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Communication.IScanning))
            {
                var interactor = new ScanningInteractor();
                interactor.Initialize((Cynorix.Communication.IScanning)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.Ui.IStandardActions))
            {
                // IStandardActions, like IApplicationSpecificActions at the top of the chain, is
                // the type of a DtmUiFunctionNonModalInteractor property.
                var interactor = new StandardActionsInteractor();
                interactor.Initialize((Cynorix.Dtm.Ui.IStandardActions)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.Functions.IStaticFunction))
            {
                // IStaticFunction and IStaticFunctionInformation are separate branches that build
                // separate interactors.
                var interactor = new StaticFunctionInteractor();
                interactor.Initialize((Cynorix.Dtm.Functions.IStaticFunction)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Dtm.Functions.IStaticFunctionInformation))
            {
                var interactor = new StaticFunctionInformationInteractor();
                interactor.Initialize((Cynorix.Dtm.Functions.IStaticFunctionInformation)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Communication.ISubscription))
            {
                var interactor = new SubscriptionInteractor();
                interactor.Initialize((Cynorix.Communication.ISubscription)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Communication.ISubTopology))
            {
                // ISubTopology comes from Cynorix.Communication, while ITopology below comes from
                // Cynorix.Frame.
                var interactor = new SubTopologyInteractor();
                interactor.Initialize((Cynorix.Communication.ISubTopology)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Frame.ITopology))
            {
                var interactor = new TopologyInteractor();
                interactor.Initialize((Cynorix.Frame.ITopology)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else if (cynorixInterface == typeof(Cynorix.Frame.ITrace))
            {
                // ITrace is the last interface tested, so anything still unmatched falls to the
                // else branch.
                var interactor = new TraceInteractor();
                interactor.Initialize((Cynorix.Frame.ITrace)actualObject, infrastructureService, parent);
                newInteractor = interactor;
            }
            else
            {
                // This is reached for any type without a branch, for example
                // typeof(Cynorix.Dtm.Ui.IDtmUiFunctionNonModal). The message comes from the
                // resource class, and the literal parameter name must follow the parameter if it
                // is renamed. A new interface needs its own else-if branch above this one.
                throw new System.ArgumentException(InteractionManagerResource.ArgumentExceptionInteractorForRequestedInterfaceNotAvailable, "cynorixInterface");
            }

            // This is reached only after a branch has assigned a newly initialized interactor.
            return newInteractor;
        }
    }
}
