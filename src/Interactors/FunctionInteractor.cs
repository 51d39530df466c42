/*
 * Wraps an IFunction: FunctionInfo is read through a property interactor, and the wrapped
 * FunctionsChanged event is re-raised on this object through an event interactor.
 */
namespace Cynorix.InteractionManagement.Interactors
{
  using System;

  using Cynorix.Frame.Storage;

  using Cynorix.Dtm.Functions;


  class FunctionInteractor : Interactor<IFunction>, IFunction
  {
    #region Event interfaces

    public event FunctionsChangedEventHandler FunctionsChanged;

    #endregion Event interfaces

    #region Property interfaces

    public FunctionInfo FunctionInfo
    {
      get
      {
        return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("FunctionInfo", () => { return WrappedObject.FunctionInfo; });
      }
    }

    #endregion Property interfaces

    #region Event invokers

    protected override void AddEventHandlers()
    {
      WrappedObject.FunctionsChanged    += new FunctionsChangedEventHandler(InvokeFunctionsChanged);
    }

    protected override void RemoveEventHandlers()
    {
      WrappedObject.FunctionsChanged    -= new FunctionsChangedEventHandler(InvokeFunctionsChanged);
    }

    /// <summary>
    /// The DTM tag and the new function info are packed in the handler's parameter order.
    /// </summary>
    private void InvokeFunctionsChanged(Guid dtmSystemTag, FunctionInfo functions)
    {
      InfrastructureService.CreateEventInteractor(this).
        EventInvoke(nameof(FunctionsChanged), FunctionsChanged, new object[] {dtmSystemTag, functions});
    }

    #endregion Event invokers
  }
}
