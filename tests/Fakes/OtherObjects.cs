/*
 * Fakes the loadable objects other than DTMs: an info builder, a static function, DTM user
 * interfaces of each kind and a messaging object. The builder and the static function record what
 * they are handed in public fields and expose the newest instance through LastCreated, as FakeDtm
 * does. Their Begin methods complete on threads started by FakeAsyncResult.Run. The UI classes
 * form one inheritance chain in which each level adds an interface, so the manager can tell the
 * kinds apart by the interfaces one object implements.
 */
using System;
using System.Drawing;
using Cynorix.ClrExtension;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Cynorix.Frame;
using Cynorix.Frame.Storage;

namespace Cynorix.InteractionManagement.Tests.Fakes
{
    /// <summary>
    /// A DTM information builder that the tests load; what it is handed is kept for the tests to see.
    /// </summary>
    public class FakeDtmInfoBuilder : IDtmInfoBuilder, IStaticFunctionInformation
    {
        /// <summary>
        /// Overwritten by each construction, so it names the builder the manager created most
        /// recently.
        /// </summary>
        public static FakeDtmInfoBuilder LastCreated;

        public FakeDtmInfoBuilder()
        {
            LastCreated = this;
        }

        public readonly DtmInfo DtmInfo = new DtmInfo();
        public readonly StaticFunctionInfo StaticFunctionInfo = new StaticFunctionInfo();
        public string RootPath;
        public Guid DeviceTypeId;
        public bool Disposed;

        /// <summary>
        /// The builder is its own static-function information, so GetStaticFunctions is reached
        /// through the same object.
        /// </summary>
        public IStaticFunctionInformation StaticFunctions => this;

        public void Init(string dtmRootPath, string dtmInitData, ITrace trace) => RootPath = dtmRootPath;
        public DtmInfo GetDtmInfo() => DtmInfo;
        public Icon GetCynorixIcon(string id) => null;
        public Bitmap GetCynorixBitmap(string id) => null;
        public StaticFunctionInfo GetStaticFunctions(TypeInfo type) => StaticFunctionInfo;

        /// <summary>
        /// Records the requested device type id and answers with a list of one empty entry,
        /// whatever the bus category.
        /// </summary>
        public CynorixList<DeviceIdentInfo> GetDeviceIdentInfo(Guid dtmDeviceTypeId, BusCategory busCategory)
        {
            DeviceTypeId = dtmDeviceTypeId;
            return new CynorixList<DeviceIdentInfo> { new DeviceIdentInfo() };
        }

        public IAsyncResult BeginGetSupportedTypes(ProgressCallback progress, AsyncCallback callback, object asyncState)
            => FakeAsyncResult.Run(callback, asyncState, result => new CynorixList<TypeInfo> { new TypeInfo(), new TypeInfo() });

        public CynorixList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult) => FakeAsyncResult.End<CynorixList<TypeInfo>>(asyncResult);

        /// <summary>
        /// Sets a flag only, so a test can check that the manager disposed the builder.
        /// </summary>
        public void Dispose() => Disposed = true;
    }

    /// <summary>
    /// A static function that the tests load.
    /// </summary>
    public class FakeStaticFunction : IStaticFunction
    {
        public static FakeStaticFunction LastCreated;

        public FakeStaticFunction()
        {
            LastCreated = this;
        }

        /// <summary>
        /// The same FunctionResult instance completes every execution, so a test can compare
        /// EndExecute's result by reference.
        /// </summary>
        public readonly FunctionResult Result = new FunctionResult();
        public Guid Tag;
        public int ExecutedFunctionId;
        public bool Released;

        public void Init(Guid staticFunctionTag, string dtmRootPath, ITrace trace, TraceEventType traceLevel) => Tag = staticFunctionTag;

        public IAsyncResult BeginExecute(int functionId, CynorixList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Recorded on the caller's thread before the worker starts, so it is already set when
            // BeginExecute returns.
            ExecutedFunctionId = functionId;
            return FakeAsyncResult.Run(callback, asyncState, result => Result);
        }

        public void CancelExecute(IAsyncResult asyncResult) { }
        public FunctionResult EndExecute(IAsyncResult asyncResult) => FakeAsyncResult.End<FunctionResult>(asyncResult);

        public IAsyncResult BeginRelease(ProgressCallback progress, AsyncCallback callback, object asyncState)
            => FakeAsyncResult.Run(callback, asyncState, result => Released = true);

        public void EndRelease(IAsyncResult asyncResult) => FakeAsyncResult.End<bool>(asyncResult);
    }

    /// <summary>
    /// A plain DTM user interface; the classes below add the interfaces of the other kinds.
    /// </summary>
    public class FakeUi : IDtmUiFunction
    {
        public string DtmSystemGuiLabel { get; set; }
        public TraceEventType TraceLevel { get; set; }

        /// <summary>
        /// Init keeps none of its arguments and completes with a null result on a new thread.
        /// </summary>
        public IAsyncResult BeginInit(string dtmRootPath, int functionId, string initData, TypeInfo dtmTypeInfo, IDtmUiMessaging dtmUiMessaging, UserInfo userInfo,
            IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Guid invokeId, bool showIdentificationArea, ProgressCallback progress, AsyncCallback callback, object asyncState)
            => FakeAsyncResult.Run(callback, asyncState, result => null);

        public void EndInit(IAsyncResult asyncResult) => FakeAsyncResult.End<object>(asyncResult);
        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState) => FakeAsyncResult.Run(callback, asyncState, result => null);
        /// <summary>
        /// Completes with null, so EndClose returns a null FunctionResult.
        /// </summary>
        public FunctionResult EndClose(IAsyncResult asyncResult) => FakeAsyncResult.End<FunctionResult>(asyncResult);
    }

    /// <summary>
    /// Adds the control interface: CreateControl returns null and ControlLoaded does nothing.
    /// </summary>
    public class FakeControlUi : FakeUi, IDtmUiControlFunction
    {
        public object CreateControl() => null;
        public void ControlLoaded() { }
    }

    /// <summary>
    /// FakeModalUi and FakeDualModeUi add only an interface to their base class, which marks the UI
    /// kind.
    /// </summary>
    public class FakeModalUi : FakeControlUi, IDtmUiFunctionModal
    {
    }

    public class FakeNonModalUi : FakeControlUi, IDtmUiFunctionNonModal
    {
        /// <summary>
        /// Empty accessors drop every handler, so these events never fire.
        /// </summary>
        public event DataSourceChangedHandler DataSourceChanged { add { } remove { } }
        public event ParametersSummaryStateChangedHandler ParametersSummaryStateChanged { add { } remove { } }
        public event ServiceModeActiveChangedHandler ServiceModeActiveChanged { add { } remove { } }

        /// <summary>
        /// Fixed state: normal mode, unchanged parameters, data taken from the dataset, and no
        /// actions.
        /// </summary>
        public UiOperationMode OperationMode => UiOperationMode.Normal;
        public ParametersSummaryState CurrentParameterSummaryState => ParametersSummaryState.Unchanged;
        public DataSource CurrentDataSource => DataSource.Dataset;
        public IApplicationSpecificActions CustomActions => null;
        public IStandardActions StandardActions => null;
    }

    public class FakeDualModeUi : FakeNonModalUi, IDtmUiFunctionDualMode
    {
    }

    /// <summary>
    /// A command function built on the plain UI; each execution completes on a new thread with a
    /// null FunctionResult, and cancelling has no effect.
    /// </summary>
    public class FakeCommandUi : FakeUi, ICommandFunction
    {
        public IAsyncResult BeginExecute(int functionId, CynorixList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState)
            => FakeAsyncResult.Run(callback, asyncState, result => null);

        public void CancelExecute(IAsyncResult asyncResult) { }
        public FunctionResult EndExecute(IAsyncResult asyncResult) => FakeAsyncResult.End<FunctionResult>(asyncResult);
    }

    /// <summary>
    /// The messaging of a DTM (as IDtmMessaging and as IDtmUiMessaging): it only tells its message types.
    /// </summary>
    public class FakeMessaging : IDtmMessaging, IDtmUiMessaging
    {
        public FakeMessaging(DtmMessageTypes messageTypes)
        {
            PrivateMessageTypes = messageTypes;
        }

        public event TransactionStartedEventHandler TransactionStarted { add { } remove { } }
        public event TransactionCommittedEventHandler TransactionCommitted { add { } remove { } }
        public event TransactionClosedEventHandler TransactionClosed { add { } remove { } }
        public event DtmUiEventOccuredEventHandler DtmSpecificEventOccured { add { } remove { } }

        public DtmMessageTypes PrivateMessageTypes { get; }
        /// <summary>
        /// Both message-type views return the value given to the constructor.
        /// </summary>
        public DtmMessageTypes UiMessageTypes => PrivateMessageTypes;

        /// <summary>
        /// Sending messages returns null and never calls back, and the transaction events keep no
        /// handlers.
        /// </summary>
        public IAsyncResult BeginSendMessages(CynorixList<DtmRequestMessage> requests, ProgressCallback<CynorixList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
            => null;

        public void CancelSendMessages(IAsyncResult asyncResult) { }
        public CynorixList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult) => null;
    }
}
