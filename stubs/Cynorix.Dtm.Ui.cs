// Stand-in for the CYNORIX standard (namespace Cynorix.Dtm.Ui): written from the callers in src/, members only where the Interaction Manager uses them.
using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Cynorix.Dtm.Functions;
using Cynorix.Frame;

namespace Cynorix.Dtm.Ui
{
    public interface IDtmUiFunction
    {
        string DtmSystemGuiLabel { get; set; }
        TraceEventType TraceLevel { get; set; }

        IAsyncResult BeginInit(string dtmRootPath, int functionId, string initData, TypeInfo dtmTypeInfo, IDtmUiMessaging dtmUiMessaging, UserInfo userInfo, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Guid invokeId, bool showIdentificationArea, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void EndInit(IAsyncResult asyncResult);

        IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState);
        FunctionResult EndClose(IAsyncResult asyncResult);
    }

    public interface IDtmUiControlFunction : IDtmUiFunction
    {
        object CreateControl();
        void ControlLoaded();
    }

    public interface IDtmUiFunctionModal : IDtmUiControlFunction
    {
    }

    public interface IDtmUiFunctionNonModal : IDtmUiControlFunction
    {
        event DataSourceChangedHandler DataSourceChanged;
        event ParametersSummaryStateChangedHandler ParametersSummaryStateChanged;
        event ServiceModeActiveChangedHandler ServiceModeActiveChanged;

        UiOperationMode OperationMode { get; }
        ParametersSummaryState CurrentParameterSummaryState { get; }
        DataSource CurrentDataSource { get; }
        IApplicationSpecificActions CustomActions { get; }
        IStandardActions StandardActions { get; }
    }

    public interface IApplicationSpecificActions
    {
        event ApplicationSpecificActionHandler ApplicationSpecificActionItemSetChanged;

        CynorixList<ApplicationSpecificActionItem> ApplicationSpecificActionItemSet { get; }

        void InvokeApplicationSpecificAction(int actionId);
    }

    public interface IStandardActions
    {
        event StandardActionItemSetChangedHandler StandardActionItemSetChanged;

        CynorixList<StandardActionItem> ActionItemSet { get; }

        void InvokeStandardAction(StandardActionId action);
    }

    public delegate void CloseMeRequestHandler(Guid invokeId);

    public delegate void DataSourceChangedHandler(DataSource newDataSource);

    public delegate void ParametersSummaryStateChangedHandler(ParametersSummaryState newSummaryState);

    public delegate void ServiceModeActiveChangedHandler(bool serviceModeIsActive, string descriptor);

    public delegate void ApplicationSpecificActionHandler(CynorixList<ApplicationSpecificActionItem> newActionItemSet);

    public delegate void StandardActionItemSetChangedHandler(CynorixList<StandardActionItem> newActionItemSet);

    public enum UiOperationMode
    {
        Normal
    }

    public enum ParametersSummaryState
    {
        Unchanged
    }

    public enum DataSource
    {
        Dataset
    }

    public enum StandardActionId
    {
    }

    [DataContract] public class ApplicationSpecificActionItem : CynorixDatatype<ApplicationSpecificActionItem> { }

    [DataContract] public class StandardActionItem : CynorixDatatype<StandardActionItem> { }
}
