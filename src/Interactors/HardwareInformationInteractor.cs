/*
 * Wraps an IHardwareInformation so that a hardware scan runs through an async call interactor.
 * BeginHardwareScan returns that interactor as the IAsyncResult, and CancelHardwareScan and
 * EndHardwareScan take it back. Only EndHardwareScan disposes it, after the scan result is
 * retrieved.
 */
namespace Cynorix.InteractionManagement.Interactors
{
  using System;

  using Cynorix.Dtm;

  using Cynorix.InteractionManagement.Interactors.MethodInteractors;


  class HardwareInformationInteractor : Interactor<IHardwareInformation>, IHardwareInformation
  {
    #region Method interfaces

    public IAsyncResult BeginHardwareScan(Guid protocolId, ProgressCallback progress, AsyncCallback callback, object asyncState)
    {
      IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
      // The protocol id is passed to the wrapped BeginHardwareScan ahead of progress, callback and
      // state.
      interactor.BeginXyzPa(WrappedObject.BeginHardwareScan, protocolId, progress, callback, asyncState);
      return interactor;
    }

    public void CancelHardwareScan(IAsyncResult asyncResult)
    {
      IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);

      interactor.CancelXyz(WrappedObject.CancelHardwareScan);
    }

    public DeviceScanInfo EndHardwareScan(IAsyncResult asyncResult)
    {
      IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);

      DeviceScanInfo ret = interactor.EndXyz(WrappedObject.EndHardwareScan);
      interactor.Dispose();
      return ret;
    }

    #endregion Method interfaces

    #region Event invokers

    /// <summary>
    /// These overrides are empty, so no events of the wrapped object are forwarded.
    /// </summary>
    protected override void AddEventHandlers()
    {
    }

    protected override void RemoveEventHandlers()
    {
    }

    #endregion Event invokers
  }
}
