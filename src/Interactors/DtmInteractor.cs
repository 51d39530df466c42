/*
 * Wraps an IDtm and exposes the same IDtm members, but sends each one through the
 * InfrastructureService instead of calling the wrapped object directly. Property reads and writes
 * go through a property interactor and synchronous methods through a synchronous call interactor.
 * Each Begin/End pair goes through an async call interactor, which also serves as the
 * IAsyncResult. The wrapped object's four events are re-raised here through an event interactor.
 * The class keeps one field of its own, the root path saved by Init; the two messaging getters
 * pass it to MessageTypeLoader, so until Init runs they pass null.
 */
namespace Cynorix.InteractionManagement.Interactors
{
  using System;

  using Cynorix.Communication;
  using Cynorix.Dtm;
  using Cynorix.Dtm.AccessControl;
  using Cynorix.Dtm.Channels;
  using Cynorix.Dtm.DataAccess;
  using Cynorix.Dtm.Functions;
  using Cynorix.Dtm.IO;
  using Cynorix.Dtm.Network;
  using Cynorix.Dtm.ProcessImage;
  using Cynorix.Frame;
  using Cynorix.Frame.Storage;

  using Network = Cynorix.Dtm.Network;

  using Cynorix.InteractionManagement.Interactors.MethodInteractors;
  using Cynorix.InteractionManagement.Utilities;

  using LoadingCategory = Cynorix.InteractionManagement.Utilities.MessageTypeLoader.LoadingCategory;


  /// <summary>
  /// Each member asks InfrastructureService for a new interactor on every call, passing this as the
  /// owner, and no interactor is kept in a field between calls except through the IAsyncResult
  /// handed back by a Begin method.
  /// </summary>
  class DtmInteractor : RootInteractor<IDtm>, IDtm
  {
    #region Event interfaces

    /// <summary>
    /// These events are raised only by the private Invoke methods below, which forward the wrapped
    /// object's events of the same name, so subscribers attach here rather than to the wrapped
    /// object.
    /// </summary>
    public event ActiveTypeChangedEventHandler ActiveTypeChanged;

    public event CommunicationInProgressChangedEventHandler CommunicationInProgressChanged;

    public event OnlineStateChangedEventHandler OnlineStateChanged;

    public event DeviceTypeCheckFinishedEventHandler DeviceTypeCheckFinished;

    #endregion Event interfaces

    #region Property interfaces

    /// <summary>
    /// The name passed to PropertyGet is a string literal, not nameof as the events use, so
    /// renaming a property does not update it; the read of WrappedObject sits inside the lambda
    /// rather than on this line.
    /// </summary>
    public IDtmInformation DtmInformation
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("DtmInformation", () => { return WrappedObject.DtmInformation; });
      }
    }

    public IDtmUiMessaging DtmUiMessaging
    {
      get
      {
        // The wrapped value is fetched first, so the message types can be loaded from the object
        // actually returned.
        IDtmUiMessaging dtmUiMessaging = InfrastructureService.CreatePropertyInteractor(this).
                                          PropertyGet("DtmUiMessaging", () => { return WrappedObject.DtmUiMessaging; });

        // A null messaging object skips the load and is returned as null. The load runs again on
        // every read of this property, because nothing records that it has already happened.
        if(dtmUiMessaging != null)
        {
          // UiMessageTypes are loaded under the MessagingInterfaceProvider category, relative to
          // the root path that Init saved.
          MessageTypeLoader.LoadMessageTypes(dtmUiMessaging.UiMessageTypes, LoadingCategory.MessagingInterfaceProvider, _dtmRootPath);
        }

        return dtmUiMessaging;
      }
    }

    public IHardwareInformation HardwareInformation
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("HardwareInformation", () => { return WrappedObject.HardwareInformation; });
      }
    }

    public IOnlineOperation OnlineOperations
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("OnlineOperations", () => { return WrappedObject.OnlineOperations; });
      }
    }

    public Network.IPorts Ports
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("Ports", () => { return WrappedObject.Ports; });
      }
    }

    public IDtmMessaging DtmMessaging
    {
      get
      {
        // Same pattern as DtmUiMessaging, except that the types loaded are the
        // PrivateMessageTypes.
        IDtmMessaging dtmMessaging = InfrastructureService.CreatePropertyInteractor(this).PropertyGet("DtmMessaging", () => { return WrappedObject.DtmMessaging; });

        if(dtmMessaging != null)
        {
          MessageTypeLoader.LoadMessageTypes(dtmMessaging.PrivateMessageTypes, LoadingCategory.MessagingInterfaceProvider, _dtmRootPath);
        }

        return dtmMessaging;
      }
    }

    public IInstanceCustomConfiguration InstanceCustomConfiguration
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("InstanceCustomConfiguration", () => { return WrappedObject.InstanceCustomConfiguration; });
      }
    }

    public IDeviceCustomConfiguration DeviceCustomConfiguration
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("DeviceCustomConfiguration", () => { return WrappedObject.DeviceCustomConfiguration; });
      }
    }

    public IChannels Channels
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("Channels", () => { return WrappedObject.Channels; });
      }
    }

    public IDeviceData DeviceData
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("DeviceData", () => { return WrappedObject.DeviceData; });
      }
    }

    public IInstanceData InstanceData
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("InstanceData", () => { return WrappedObject.InstanceData; });
      }
    }

    public IFunction Functions
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("Functions", () => { return WrappedObject.Functions; });
      }
    }

    public ICommandFunction CommandFunction
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("CommandFunction", () => { return WrappedObject.CommandFunction; });
      }
    }

    public INetworkData NetworkData
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("NetworkData", () => { return WrappedObject.NetworkData; });
      }
    }

    public IProcessData ProcessData
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("ProcessData", () => { return WrappedObject.ProcessData; });
      }
    }

    public IProcessImage ProcessImage
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("ProcessImage", () => { return WrappedObject.ProcessImage; });
      }
    }

    public IChildDtmEvents ChildDtmEvents
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("ChildDtmEvents", () => { return WrappedObject.ChildDtmEvents; });
      }
    }

    public Version CynorixVersion
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("CynorixVersion", () => { return WrappedObject.CynorixVersion; });
      }
    }

    public Guid DtmSystemTag
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("DtmSystemTag", () => { return WrappedObject.DtmSystemTag; });
      }
    }

    public string DtmSystemGuiLabel
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("DtmSystemGuiLabel", () => { return WrappedObject.DtmSystemGuiLabel; });
      }
      set
      {
        // PropertySet takes the assigning lambda and the new value as separate arguments, so the
        // assignment to WrappedObject is left to the lambda and not done on this line.
        InfrastructureService.CreatePropertyInteractor(this).PropertySet("DtmSystemGuiLabel", (string newValue) => { WrappedObject.DtmSystemGuiLabel = newValue; }, value);
      }
    }

    public TypeInfo ActiveType
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("ActiveType", () => { return WrappedObject.ActiveType; });
      }
    }

    public TraceEventType TraceLevel
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("TraceLevel", () => { return WrappedObject.TraceLevel; });
      }
      set
      {
        InfrastructureService.CreatePropertyInteractor(this).PropertySet("TraceLevel", (TraceEventType newValue) => { WrappedObject.TraceLevel = newValue; }, value);
      }
    }

    public IComparison Comparison
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("Comparison", () => { return WrappedObject.Comparison; });
      }
    }

    public INetworkInfoValidation NetworkInfoValidation
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("NetworkInfoValidation", () => { return WrappedObject.NetworkInfoValidation; });
      }
    }

    public IReporting Reporting
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("Reporting", () => { return WrappedObject.Reporting; });
      }
    }

    #endregion Property interfaces

    #region Method interfaces

    /// <summary>
    /// Saves the root path and then calls the wrapped Init through a synchronous call interactor.
    /// The method group is wrapped in an explicit CustomisedAction whose five type arguments follow
    /// the parameter order.
    /// </summary>
    public void Init(string dtmRootPath, string dtmInitData, Guid systemTag, UserInfo userInfo, IFrame frame)
    {
      // The path is stored before the wrapped call, so it stays set even if that call throws.
      _dtmRootPath = dtmRootPath;
      InfrastructureService.CreateSynchronousCallInteractor(this).
                            MethodCall(new CustomisedAction<string, string, Guid, UserInfo, IFrame>(WrappedObject.Init), dtmRootPath, dtmInitData, systemTag, userInfo, frame);
    }

    /// <summary>
    /// One of two LoadData overloads; the Guid and IDataset arguments given to MethodCall match the
    /// wrapped overload with that parameter list.
    /// </summary>
    public void LoadData(Guid newDtmDeviceTypeId, IDataset dataset)
    {
      InfrastructureService.CreateSynchronousCallInteractor(this).
                            MethodCall(WrappedObject.LoadData, newDtmDeviceTypeId, dataset);
    }

    /// <summary>
    /// This is the pattern every Begin method here follows. The async call interactor is created
    /// with the caller's progress, callback and state, and BeginXyzPa starts the wrapped Begin
    /// method through it. The interactor itself is then returned as the IAsyncResult, and
    /// EndConfiguration expects that same object back.
    /// </summary>
    public System.IAsyncResult BeginConfiguration(ProgressCallback progress, AsyncCallback callback, object asyncState)
    {
      IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
      interactor.BeginXyzPa(WrappedObject.BeginConfiguration, progress, callback, asyncState);
      return interactor;
    }

    public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
    {
      IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
      // deleteInstance comes before progress, callback and state, as in the wrapped BeginRelease.
      interactor.BeginXyzPa(WrappedObject.BeginRelease, deleteInstance, progress, callback, asyncState);
      return interactor;
    }

    public IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState)
    {
      IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
      interactor.BeginXyzPa(WrappedObject.BeginStopCommunication, progress, callback, asyncState);
      return interactor;
    }

    public void DisableCommunication()
    {
      InfrastructureService.CreateSynchronousCallInteractor(this).
                            MethodCall(WrappedObject.DisableCommunication);
    }

    /// <summary>
    /// The parent channel and the connect mode are handed unchanged to the wrapped
    /// EnableCommunication.
    /// </summary>
    public void EnableCommunication(ICommunicationChannelProxy parentCommunicationChannel, ConnectMode onlineConnectMode)
    {
      InfrastructureService.CreateSynchronousCallInteractor(this).
                            MethodCall(WrappedObject.EnableCommunication, parentCommunicationChannel, onlineConnectMode);
    }

    /// <summary>
    /// CheckAsyncResult turns the IAsyncResult back into the interactor made by BeginConfiguration.
    /// EndXyz then completes the wrapped EndConfiguration through it.
    /// </summary>
    public void EndConfiguration(IAsyncResult asyncResult)
    {
      IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);

      interactor.EndXyz(WrappedObject.EndConfiguration);
      // Only the End methods dispose an async call interactor, and only after EndXyz has returned.
      interactor.Dispose();
    }

    public void EndRelease(IAsyncResult asyncResult)
    {
      IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);

      interactor.EndXyz(WrappedObject.EndRelease);
      interactor.Dispose();
    }

    public void EndStopCommunication(IAsyncResult asyncResult)
    {
      IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);

      interactor.EndXyz(WrappedObject.EndStopCommunication);
      interactor.Dispose();
    }

    public void InitData(Guid typeId, IDataset dataset)
    {
      InfrastructureService.CreateSynchronousCallInteractor(this).
                            MethodCall(WrappedObject.InitData, typeId, dataset);
    }

    /// <summary>
    /// The second LoadData overload: it passes the dataset, the clone flag and the changed child
    /// topology list to the wrapped overload with those parameters.
    /// </summary>
    public void LoadData(IDataset dataset, bool isCloned, CynorixList<ChangedTopologyNodes> newChildTopology)
    {
      InfrastructureService.CreateSynchronousCallInteractor(this).
                            MethodCall(WrappedObject.LoadData, dataset, isCloned, newChildTopology);
    }

    public void Run()
    {
      InfrastructureService.CreateSynchronousCallInteractor(this).
                            MethodCall(WrappedObject.Run);
    }

    /// <summary>
    /// The only synchronous method here that returns a value; the role access object comes straight
    /// back from MethodCall.
    /// </summary>
    public IDtmRoleAccess GetDtmRoleAccess(Guid roleId)
    {
      return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.GetDtmRoleAccess, roleId);
    }

    #endregion Method interfaces

    #region Event invokers

    /// <summary>
    /// Subscribes each private Invoke method to the wrapped object's event of the same name, so
    /// every event it raises is re-raised on this object.
    /// </summary>
    protected override void AddEventHandlers()
    {
      WrappedObject.ActiveTypeChanged          += new ActiveTypeChangedEventHandler(InvokeActiveTypeChanged);
      WrappedObject.CommunicationInProgressChanged        += new CommunicationInProgressChangedEventHandler(InvokeCommunicationInProgressChanged);
      WrappedObject.OnlineStateChanged         += new OnlineStateChangedEventHandler(InvokeOnlineStateChanged);
      WrappedObject.DeviceTypeCheckFinished    += new DeviceTypeCheckFinishedEventHandler(InvokeDeviceTypeCheckFinished);
    }

    /// <summary>
    /// Removing new delegate instances works because C# delegates compare equal when they wrap the
    /// same method on the same target.
    /// </summary>
    protected override void RemoveEventHandlers()
    {
      WrappedObject.ActiveTypeChanged          -= new ActiveTypeChangedEventHandler(InvokeActiveTypeChanged);
      WrappedObject.CommunicationInProgressChanged        -= new CommunicationInProgressChangedEventHandler(InvokeCommunicationInProgressChanged);
      WrappedObject.OnlineStateChanged         -= new OnlineStateChangedEventHandler(InvokeOnlineStateChanged);
      WrappedObject.DeviceTypeCheckFinished    -= new DeviceTypeCheckFinishedEventHandler(InvokeDeviceTypeCheckFinished);
    }

    /// <summary>
    /// The arguments go into the object array in the handler's parameter order. The event is named
    /// with nameof, and its delegate is read at this moment, so it is null when nothing has
    /// subscribed.
    /// </summary>
    private void InvokeActiveTypeChanged(Guid dtmSystemTag, TypeInfo newType)
    {
      InfrastructureService.CreateEventInteractor(this).
        EventInvoke(nameof(ActiveTypeChanged), ActiveTypeChanged, new object[] {dtmSystemTag, newType});
    }

    private void InvokeCommunicationInProgressChanged(Guid dtmSystemTag, bool isCommunicating)
    {
      InfrastructureService.CreateEventInteractor(this).
        EventInvoke(nameof(CommunicationInProgressChanged), CommunicationInProgressChanged, new object[] { dtmSystemTag, isCommunicating });
    }

    /// <summary>
    /// This invoker packs three arguments: the tag, the new online state and the communication
    /// error.
    /// </summary>
    private void InvokeOnlineStateChanged(Guid dtmSystemTag, OnlineState onlineState, CommunicationError error)
    {
      InfrastructureService.CreateEventInteractor(this).
        EventInvoke(nameof(OnlineStateChanged), OnlineStateChanged, new object[] {dtmSystemTag, onlineState, error});
    }

    private void InvokeDeviceTypeCheckFinished(Guid dtmSystemTag, DeviceTypeCheckResult checkResult)
    {
      InfrastructureService.CreateEventInteractor(this).
        EventInvoke(nameof(DeviceTypeCheckFinished), DeviceTypeCheckFinished, new object[] {dtmSystemTag, checkResult});
    }

    #endregion Event invokers

    /// <summary>
    /// Root path given to Init. It is null until Init runs and is read only by the DtmUiMessaging
    /// and DtmMessaging getters.
    /// </summary>
    private string _dtmRootPath;
  }
}
