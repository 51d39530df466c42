/*
 * Exposes a communication object through an interactor by forwarding connect, transaction request
 * and disconnect calls to the wrapped ICommunication instance. Each operation uses the
 * Begin/Cancel/End pattern. Begin creates an async call interactor from InfrastructureService,
 * starts the wrapped Begin method through it and returns that interactor as the IAsyncResult.
 * Cancel and End pass that handle through CheckAsyncResult and call the matching wrapped method.
 * End also disposes the interactor after reading the result.
 */
using System;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors
{
  [SourceClassMember(typeof(Communication.ICommunication))]
  [SourceClassMember(typeof(Communication.CommunicationBase))]
  internal class CommunicationInteractor: Interactor<Communication.ICommunication>,
                                          Communication.ICommunication
  {

    #region methods


    /// <summary>
    /// The caller gets the interactor itself as the IAsyncResult, not whatever the wrapped
    /// BeginConnect returns; that handle is what CheckAsyncResult later receives in CancelConnect
    /// and EndConnect.
    /// </summary>
    public IAsyncResult BeginConnect(Communication.ConnectRequest request, Communication.AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState)
    {
      IAsyncCallInteractor iAsyncResult = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
      iAsyncResult.BeginXyzApa<Communication.ConnectRequest>(WrappedObject.BeginConnect, request, abortCallback, progress, callback, asyncState);
      return iAsyncResult;
    }

    public void CancelConnect(IAsyncResult asyncResult)
    {
      CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelConnect);
    }

    public Communication.ConnectResponse EndConnect(IAsyncResult asyncResult)
    {
      IAsyncCallInteractor iAsyncCallInteractor = CheckAsyncResult(asyncResult);
      Communication.ConnectResponse genericReturnValue = iAsyncCallInteractor.EndXyz(WrappedObject.EndConnect);
      // Dispose runs only after EndXyz has returned the value; if EndXyz throws, this line is
      // skipped and the interactor stays undisposed.
      iAsyncCallInteractor.Dispose();
      return genericReturnValue;
    }

    public IAsyncResult BeginCommunicationRequest(CynorixList<Communication.TransactionRequest> request, Guid communicationReference, ProgressCallback<CynorixList<Communication.TransactionResponse>> progress, AsyncCallback callback, object asyncState)
    {
      IAsyncCallInteractor iAsyncResult = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
      // Unlike BeginConnect, this call carries a progress callback typed over the response list
      // and a communication reference Guid instead of an abort callback.
      iAsyncResult.BeginXyzPga(WrappedObject.BeginCommunicationRequest, request, communicationReference, progress, callback, asyncState);
      return iAsyncResult;
    }

    public void CancelCommunicationRequest(IAsyncResult asyncResult)
    {
      CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelCommunicationRequest);
    }

    public CynorixList<Communication.TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
    {
      IAsyncCallInteractor iAsyncCallInteractor = CheckAsyncResult(asyncResult);
      CynorixList<Communication.TransactionResponse> genericReturnValue = iAsyncCallInteractor.EndXyz(WrappedObject.EndCommunicationRequest);
      iAsyncCallInteractor.Dispose();
      return genericReturnValue;
    }

    public IAsyncResult BeginDisconnect(Communication.DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
    {
      IAsyncCallInteractor iAsyncResult = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
      iAsyncResult.BeginXyzPa(WrappedObject.BeginDisconnect, request, progress, callback, asyncState);
      return iAsyncResult;
    }

    public Communication.DisconnectResponse EndDisconnect(IAsyncResult asyncResult)
    {
      IAsyncCallInteractor iAsyncCallInteractor = CheckAsyncResult(asyncResult);
      Communication.DisconnectResponse genericReturnValue = iAsyncCallInteractor.EndXyz(WrappedObject.EndDisconnect);
      iAsyncCallInteractor.Dispose();
      return genericReturnValue;
    }
    #endregion methods

    #region events

    #region Event handler declarations

    /// <summary>
    /// No events of the wrapped communication object are relayed, so subscribing and unsubscribing
    /// have nothing to do here.
    /// </summary>
    protected override void AddEventHandlers()
    {
    }

    protected override void RemoveEventHandlers()
    {
    }

    #endregion
    #endregion events
  }
}
