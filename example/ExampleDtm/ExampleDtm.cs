// The smallest DTM: keeps what Init hands it, traces back to the frame, has a label and generates a report on a thread of its own.
using System;
using System.Threading;
using Cynorix;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Frame;
using Cynorix.Frame.Storage;

namespace ExampleDtm
{
    /// <summary>
    /// Reporting returns this same object, so report calls arrive on the instance that Init filled.
    /// </summary>
    public class ExampleDtm : IDtm, IReporting
    {
        private IFrame _frame;
        /// <summary>
        /// Set by Init and read by the report thread; before Init it is null and interpolates as
        /// nothing.
        /// </summary>
        private string _initData;

        /// <summary>
        /// Raised on the report thread, with true before the progress calls and false after them;
        /// handlers therefore run on that thread.
        /// </summary>
        public event CommunicationInProgressChangedEventHandler CommunicationInProgressChanged;

        /// <summary>
        /// Set only in Init; it is sent as the first argument of CommunicationInProgressChanged.
        /// </summary>
        public Guid DtmSystemTag { get; private set; }
        public string DtmSystemGuiLabel { get; set; }
        public IReporting Reporting => this;
        public Version CynorixVersion => new Version(4, 0);
        public TraceEventType TraceLevel { get; set; }

        /// <summary>
        /// All fields are assigned before the trace call, so a null frame throws only after they
        /// are set. For example, init data "A1" gives the label "Example device A1".
        /// </summary>
        public void Init(string dtmRootPath, string dtmInitData, Guid systemTag, UserInfo userInfo, IFrame frame)
        {
            _frame = frame;
            _initData = dtmInitData;
            DtmSystemTag = systemTag;
            DtmSystemGuiLabel = "Example device " + dtmInitData;
            frame.Trace.TraceEvent(TraceEventType.Information, "ExampleDtm", $"Init with '{dtmInitData}', frame handed in as {frame.GetType().Name}");
        }

        /// <summary>Reports progress three times on a thread of its own, then completes with the report's file name.</summary>
        public IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The Report is both the IAsyncResult the caller gets back and the carrier of the
            // finished text.
            var result = new Report { AsyncState = asyncState };
            var thread = new Thread(() =>
            {
                CommunicationInProgressChanged?.Invoke(DtmSystemTag, true);
                for (int i = 0; i < 3; i++)
                {
                    // Each of the three calls passes the Report and a new, empty ProgressInfo,
                    // with no pause between calls.
                    progress?.Invoke(result, new ProgressInfo());
                }
                CommunicationInProgressChanged?.Invoke(DtmSystemTag, false);
                string file = new Uri(directoryPath, $"report-{reportId}-{_initData}.txt").LocalPath;
                // The thread name comes from the initializer below.
                result.Text = $"{file} for '{DtmSystemGuiLabel}', written on '{Thread.CurrentThread.Name}'";
                // Text and IsCompleted are set before the event, so a waiter woken by Set sees
                // both.
                result.IsCompleted = true;
                ((ManualResetEvent)result.AsyncWaitHandle).Set();
                // Runs after Set, so calling EndGenerateReport inside the callback does not block.
                callback?.Invoke(result);
            }) { Name = "ExampleDtm report", IsBackground = true };
            // As a background thread it does not keep the process alive.
            thread.Start();
            return result;
        }

        public string EndGenerateReport(IAsyncResult asyncResult)
        {
            // Blocks until the report thread calls Set. The handle is then closed, so a second End
            // on the same result throws ObjectDisposedException; a result that is not a Report
            // throws InvalidCastException.
            asyncResult.AsyncWaitHandle.WaitOne();
            asyncResult.AsyncWaitHandle.Close();
            return ((Report)asyncResult).Text;
        }

        public void CancelGenerateReport(IAsyncResult asyncResult) { }
        public ReportInfo Reports => null;

        private sealed class Report : IAsyncResult
        {
            public string Text;
            public object AsyncState { get; set; }
            /// <summary>
            /// Each Report owns a fresh, unsignalled event.
            /// </summary>
            public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(false);
            public bool CompletedSynchronously => false;
            public bool IsCompleted { get; set; }
        }

        // Members the example does not use.
        public event DeviceTypeCheckFinishedEventHandler DeviceTypeCheckFinished { add { } remove { } }
        public event OnlineStateChangedEventHandler OnlineStateChanged { add { } remove { } }
        public event ActiveTypeChangedEventHandler ActiveTypeChanged { add { } remove { } }
        /// <summary>
        /// Every getter from here on returns null and every method does nothing or returns null, so
        /// callers must expect null.
        /// </summary>
        public IDtmInformation DtmInformation => null;
        public IDtmUiMessaging DtmUiMessaging => null;
        public IHardwareInformation HardwareInformation => null;
        public IOnlineOperation OnlineOperations => null;
        public IPorts Ports => null;
        public IDtmMessaging DtmMessaging => null;
        public IInstanceCustomConfiguration InstanceCustomConfiguration => null;
        public IDeviceCustomConfiguration DeviceCustomConfiguration => null;
        public IChannels Channels => null;
        public IDeviceData DeviceData => null;
        public IInstanceData InstanceData => null;
        public IFunction Functions => null;
        public ICommandFunction CommandFunction => null;
        public INetworkData NetworkData => null;
        public IProcessData ProcessData => null;
        public IProcessImage ProcessImage => null;
        public IChildDtmEvents ChildDtmEvents => null;
        public TypeInfo ActiveType => null;
        public IComparison Comparison => null;
        public INetworkInfoValidation NetworkInfoValidation => null;
        public void InitData(Guid typeId, IDataset dataset) { }
        public void LoadData(Guid newDtmDeviceTypeId, IDataset dataset) { }
        public void LoadData(IDataset dataset, bool isCloned, CynorixList<ChangedTopologyNodes> newChildTopology) { }
        public void Run() { }
        public void EnableCommunication(ICommunicationChannelProxy parentCommunicationChannel, ConnectMode onlineConnectMode) { }
        public void DisableCommunication() { }
        public IDtmRoleAccess GetDtmRoleAccess(Guid roleId) => null;
        /// <summary>
        /// Returning null means no callback or progress is ever raised for these operations.
        /// </summary>
        public IAsyncResult BeginConfiguration(ProgressCallback progress, AsyncCallback callback, object asyncState) => null;
        public void EndConfiguration(IAsyncResult asyncResult) { }
        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState) => null;
        public void EndRelease(IAsyncResult asyncResult) { }
        public IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState) => null;
        public void EndStopCommunication(IAsyncResult asyncResult) { }
    }
}
