/*
 * Wraps an IDtmUiMessaging so that its message types property, its send-messages operation and its
 * four events all pass through the InfrastructureService. Sending is asynchronous:
 * BeginSendMessages returns the async call interactor as the IAsyncResult. CancelSendMessages and
 * EndSendMessages take that object back, and only EndSendMessages disposes it and returns the
 * response list. Transaction and DTM-specific events from the wrapped object are re-raised on the
 * events of the same name here.
 */
namespace Cynorix.InteractionManagement.Interactors
{
  using System;

  using Cynorix.Dtm;
  using Cynorix.Frame.Storage;

  using Cynorix.InteractionManagement.Interactors.MethodInteractors;


  class DtmUiMessagingInteractor : Interactor<IDtmUiMessaging>, IDtmUiMessaging
  {
    #region Event interfaces

    public event TransactionStartedEventHandler TransactionStarted;

    public event TransactionCommittedEventHandler TransactionCommitted;

    public event TransactionClosedEventHandler TransactionClosed;

    public event DtmUiEventOccuredEventHandler DtmSpecificEventOccured;

    #endregion Event interfaces

    #region Property interfaces

    public DtmMessageTypes UiMessageTypes
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("UiMessageTypes", () => { return WrappedObject.UiMessageTypes; });
      }
    }

    #endregion Property interfaces

    #region Method interfaces

    /// <summary>
    /// This method uses the generic async interactor and BeginXyzPga, typed by the request and
    /// response lists, so progress reports carry CynorixList&lt;DtmResponseMessage&gt; values.
    /// </summary>
    public IAsyncResult BeginSendMessages(CynorixList<DtmRequestMessage> requests, ProgressCallback<CynorixList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
    {
      IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor<CynorixList<DtmResponseMessage>>(this, progress, callback, asyncState);
      interactor.BeginXyzPga<CynorixList<DtmRequestMessage>, CynorixList<DtmResponseMessage>>(WrappedObject.BeginSendMessages, requests, progress, callback, asyncState);
      return interactor;
    }

    public void CancelSendMessages(System.IAsyncResult asyncResult)
    {
      // Cancelling does not dispose the interactor; disposal happens only in EndSendMessages.
      IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);

      interactor.CancelXyz(WrappedObject.CancelSendMessages);
    }

    public CynorixList<DtmResponseMessage> EndSendMessages(System.IAsyncResult asyncResult)
    {
      IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);

      // The response list is captured before Dispose, so it can still be returned after the
      // interactor is released.
      CynorixList<DtmResponseMessage> ret = interactor.EndXyz(WrappedObject.EndSendMessages);
      interactor.Dispose();
      return ret;
    }

    #endregion Method interfaces

    #region Event invokers

    protected override void AddEventHandlers()
    {
      WrappedObject.TransactionStarted         += new TransactionStartedEventHandler(InvokeTransactionStarted);
      WrappedObject.TransactionCommitted       += new TransactionCommittedEventHandler(InvokeTransactionCommitted);
      WrappedObject.TransactionClosed          += new TransactionClosedEventHandler(InvokeTransactionClosed);
      WrappedObject.DtmSpecificEventOccured    += new DtmUiEventOccuredEventHandler(InvokeDtmSpecificEventOccured);
    }

    protected override void RemoveEventHandlers()
    {
      WrappedObject.TransactionStarted         -= new TransactionStartedEventHandler(InvokeTransactionStarted);
      WrappedObject.TransactionCommitted       -= new TransactionCommittedEventHandler(InvokeTransactionCommitted);
      WrappedObject.TransactionClosed          -= new TransactionClosedEventHandler(InvokeTransactionClosed);
      WrappedObject.DtmSpecificEventOccured    -= new DtmUiEventOccuredEventHandler(InvokeDtmSpecificEventOccured);
    }

    /// <summary>
    /// Events without arguments pass only the name and the delegate, while the list-carrying events
    /// pass their single list directly instead of building an object array.
    /// </summary>
    private void InvokeTransactionStarted()
    {
      InfrastructureService.CreateEventInteractor(this).EventInvoke(nameof(TransactionStarted), TransactionStarted);
    }

    private void InvokeTransactionCommitted(CynorixList<DataSubsetInfo> subsetsChanged)
    {
      InfrastructureService.CreateEventInteractor(this).EventInvoke(nameof(TransactionCommitted), TransactionCommitted, subsetsChanged);
    }

    private void InvokeTransactionClosed()
    {
      InfrastructureService.CreateEventInteractor(this).EventInvoke(nameof(TransactionClosed), TransactionClosed);
    }

    private void InvokeDtmSpecificEventOccured(CynorixList<DtmEventMessage> eventMessages)
    {
      InfrastructureService.CreateEventInteractor(this).EventInvoke(nameof(DtmSpecificEventOccured), DtmSpecificEventOccured, eventMessages);
    }

    #endregion Event invokers
  }
}
