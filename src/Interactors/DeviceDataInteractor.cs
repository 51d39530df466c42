/*
 * Wraps a device data object so that property reads, the get-info, read and write operations, and
 * two change events all pass through interactors supplied by InfrastructureService. Property
 * access goes through a property interactor given the property's name. Each asynchronous operation
 * follows the same Begin/Cancel/End pattern: Begin returns an async call interactor as the handle,
 * Cancel and End check it with CheckAsyncResult, and End disposes it. Events are relayed the other
 * way, with handlers hooked onto the wrapped object re-raising this class's own events through an
 * event interactor.
 */
using System;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
  [SourceClassMember(typeof(Dtm.DataAccess.IDeviceData))]
  [SourceClassMember(typeof(Dtm.DataAccess.DeviceData))]
  [SourceClassMember(typeof(Memory.DataAccess.DataAccessBase))]
  internal class DeviceDataInteractor: Interactor<Dtm.DataAccess.IDeviceData>,
                                       Dtm.DataAccess.IDeviceData,
                                       Dtm.DataAccess.IData
  {
    #region properties

    public Dtm.DataAccess.ModificationInDevice ModifiedInDevice
    {
      get
      {
        // The wrapped value is read inside a lambda rather than up front, so the property
        // interactor receives the name and a deferred getter instead of an already-read value.
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("ModifiedInDevice", ()=>WrappedObject.ModifiedInDevice);
      }
    }
    #endregion properties

    #region methods
    public IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState)
    {
      IAsyncCallInteractor iAsyncResult = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
      // BeginGetDataInfo takes no request argument, so only the progress callback, the completion
      // callback and the state are passed on.
      iAsyncResult.BeginXyzPa(WrappedObject.BeginGetDataInfo, progress, callback, asyncState);
      return iAsyncResult;
    }

    public void CancelGetDataInfo(IAsyncResult asyncResult)
    {
      CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelGetDataInfo);
    }

    public Dtm.DataAccess.DataInfo EndGetDataInfo(IAsyncResult asyncResult)
    {
      IAsyncCallInteractor iAsyncCallInteractor = CheckAsyncResult(asyncResult);
      Dtm.DataAccess.DataInfo genericReturnValue = iAsyncCallInteractor.EndXyz(WrappedObject.EndGetDataInfo);
      iAsyncCallInteractor.Dispose();
      return genericReturnValue;
    }

    public IAsyncResult BeginRead(CynorixList<Dtm.DataAccess.ReadRequest> readRequests, ProgressCallback<CynorixList<Dtm.DataAccess.ResponseInfo>> progress, AsyncCallback callback, object asyncState)
    {
      IAsyncCallInteractor iAsyncResult = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
      // Read and write both use the ResponseInfo list type for progress and for the result; here
      // the list of ReadRequest items goes straight to the wrapped BeginRead.
      iAsyncResult.BeginXyzPga(WrappedObject.BeginRead, readRequests, progress, callback, asyncState);
      return iAsyncResult;
    }

    public void CancelRead(IAsyncResult asyncResult)
    {
      CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelRead);
    }

    public CynorixList<Dtm.DataAccess.ResponseInfo> EndRead(IAsyncResult asyncResult)
    {
      IAsyncCallInteractor iAsyncCallInteractor = CheckAsyncResult(asyncResult);
      CynorixList<Dtm.DataAccess.ResponseInfo> genericReturnValue = iAsyncCallInteractor.EndXyz(WrappedObject.EndRead);
      iAsyncCallInteractor.Dispose();
      return genericReturnValue;
    }

    public IAsyncResult BeginWrite(CynorixList<Dtm.DataAccess.WriteRequest> writeRequests, ProgressCallback<CynorixList<Dtm.DataAccess.ResponseInfo>> progress, AsyncCallback callback, object asyncState)
    {
      IAsyncCallInteractor iAsyncResult = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
      iAsyncResult.BeginXyzPga(WrappedObject.BeginWrite, writeRequests, progress, callback, asyncState);
      return iAsyncResult;
    }

    public void CancelWrite(IAsyncResult asyncResult)
    {
      CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelWrite);
    }

    public CynorixList<Dtm.DataAccess.ResponseInfo> EndWrite(IAsyncResult asyncResult)
    {
      IAsyncCallInteractor iAsyncCallInteractor = CheckAsyncResult(asyncResult);
      CynorixList<Dtm.DataAccess.ResponseInfo> genericReturnValue = iAsyncCallInteractor.EndXyz(WrappedObject.EndWrite);
      // As in the other End methods, disposal follows a successful EndXyz; an exception from
      // EndXyz leaves the interactor undisposed.
      iAsyncCallInteractor.Dispose();
      return genericReturnValue;
    }

    #endregion methods

    #region events

    /// <summary>
    /// Subscribers attach to this event, which InvokeModifiedInDeviceChanged raises when the
    /// wrapped object's event of the same name fires.
    /// </summary>
    public event Dtm.DataAccess.ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;

    public event Dtm.DataAccess.DataInfoChangedEventHandler DataInfoChanged;

    #region Event handler declarations

    protected override void AddEventHandlers()
    {
      WrappedObject.ModifiedInDeviceChanged += InvokeModifiedInDeviceChanged;
      WrappedObject.DataInfoChanged += InvokeDataInfoChanged;
      }

    protected override void RemoveEventHandlers()
    {
      // Removal uses the same instance method groups as AddEventHandlers, which produce equal
      // delegates, so each subscription made there is undone here.
      WrappedObject.ModifiedInDeviceChanged -= InvokeModifiedInDeviceChanged;
      WrappedObject.DataInfoChanged -= InvokeDataInfoChanged;
    }

    #endregion Event handler declarations

    #region Event handlers

    private void InvokeModifiedInDeviceChanged(Guid dtmSystemTag, bool modifiedOnline)
    {
      // The event name, this class's own event delegate and the arguments from the wrapped event
      // are handed to a newly created event interactor.
      InfrastructureService.CreateEventInteractor(this).
        EventInvoke("ModifiedInDeviceChanged", ModifiedInDeviceChanged, dtmSystemTag, modifiedOnline);
    }
    private void InvokeDataInfoChanged(Guid dtmSystemTag, CynorixList<IdReference> changedAccessibleData)
    {
      InfrastructureService.CreateEventInteractor(this).
        EventInvoke("DataInfoChanged", DataInfoChanged, dtmSystemTag, changedAccessibleData);
    }
    #endregion Event handlers

    #endregion events
  }
}
