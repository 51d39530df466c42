// A frame program: loads ExampleDtm through the Interaction Manager and uses it, printing what each step returns.
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using Cynorix;
using Cynorix.ClrExtension;
using Cynorix.Deployment;
using Cynorix.Dtm;
using Cynorix.Frame;
using Cynorix.Frame.Ui;
using Cynorix.InteractionManagement;
using Cynorix.InteractionManagement.Configuration;

namespace FrameApplication
{
    /// <summary>
    /// Loads a DTM by assembly and type name through an InteractionManager, initialises it with a
    /// fresh tag and a minimal frame, reads and sets its GUI label, and runs one asynchronous
    /// report. The order is fixed: load, Init, label, subscribe, report, wait, EndGenerateReport,
    /// then dispose the DTM and finally the manager. Every step prints what it got back. Callback
    /// lines include the thread name, so the output shows which thread each callback ran on.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// An unnamed thread falls back to its managed id, for example "thread 7".
        /// </summary>
        private static string ThreadName => Thread.CurrentThread.Name ?? "thread " + Thread.CurrentThread.ManagedThreadId;

        public static int Main()
        {
            // Naming the main thread lets callbacks printed as 'main' be told apart from other
            // threads.
            Thread.CurrentThread.Name = "main";
            string root = AppDomain.CurrentDomain.BaseDirectory;
            var configuration = new InteractionManagerConfiguration { InvocationThreadConfiguration = InvocationThreadConfiguration.SharedThread, LogLevel = LogLevel.Disabled };
            // The using block disposes the manager only after the finally below has disposed the
            // DTM, so "DTM released" prints before "Manager disposed".
            using (var manager = new InteractionManager(configuration))
            {
                // The DTM is looked up under the application's base directory by assembly file
                // name and full type name.
                var info = new DtmObjectLoadingInfo
                {
                    DtmRootPath = root,
                    DtmObjectRef = new DynamicClassReference(new AssemblyInfo { Name = "ExampleDtm.dll" }, "ExampleDtm.ExampleDtm")
                };
                IDtm dtm = ((IInteractionManager)manager).LoadDtm(info);
                Console.WriteLine($"LoadDtm: {dtm.GetType().Name} from {info.DtmRootPath}");
                // The finally disposes the DTM even when Init, the report or the timeout throws.
                try
                {
                    // The handler compares each event's tag with this value, to check the events
                    // carry the tag handed to Init.
                    Guid tag = Guid.NewGuid();
                    dtm.Init(info.DtmRootPath, "P-101", tag, new UserInfo(), new Frame());
                    Console.WriteLine($"Init: done, DtmSystemTag = {dtm.DtmSystemTag} (handed in {tag})");

                    Console.WriteLine($"DtmSystemGuiLabel: '{dtm.DtmSystemGuiLabel}'");
                    dtm.DtmSystemGuiLabel = "Feed pump P-101";
                    Console.WriteLine($"DtmSystemGuiLabel set, now: '{dtm.DtmSystemGuiLabel}'");

                    // Wait returns only after two Signal calls, one per event. A third event would
                    // make Signal throw, because the count is already zero.
                    var eventsDone = new CountdownEvent(2);
                    dtm.CommunicationInProgressChanged += (dtmSystemTag, isCommunicating) =>
                    {
                        Console.WriteLine($"Event CommunicationInProgressChanged({isCommunicating}), tag is ours: {dtmSystemTag == tag}, on '{ThreadName}'");
                        eventsDone.Signal();
                    };

                    IReporting reporting = dtm.Reporting;
                    Console.WriteLine($"Reporting: {reporting.GetType().Name}");
                    var completed = new ManualResetEvent(false);
                    int progressCount = 0;
                    // The trailing "/" makes the Uri name a folder for relative resolution. The
                    // state string "report 7" comes back as AsyncState in both callbacks.
                    IAsyncResult report = reporting.BeginGenerateReport(7, new Uri(Path.Combine(root, "Reports") + "/"),
                        (asyncResult, progress) => Console.WriteLine($"Progress {++progressCount} ({asyncResult.AsyncState}) on '{ThreadName}'"),
                        asyncResult =>
                        {
                            Console.WriteLine($"Completed ({asyncResult.AsyncState}) on '{ThreadName}'");
                            completed.Set();
                        }, "report 7");
                    // Because of the short-circuit, the event wait is skipped when the completion
                    // wait times out, so the total wait is at most 20 seconds.
                    if (!completed.WaitOne(10000) || !eventsDone.Wait(10000))
                    {
                        throw new TimeoutException("The report did not complete.");
                    }
                    // EndGenerateReport runs only after the completion callback has set the event.
                    Console.WriteLine($"EndGenerateReport: {reporting.EndGenerateReport(report)}");
                }
                finally
                {
                    ((IDisposable)dtm).Dispose();
                    Console.WriteLine("DTM released");
                }
            }
            Console.WriteLine("Manager disposed");
            // This is reached only on success; any exception leaves Main uncaught.
            return 0;
        }

        /// <summary>The smallest frame: only its trace answers.</summary>
        private sealed class Frame : IFrame, ITrace
        {
            /// <summary>
            /// Returning itself routes the DTM's trace calls to the console.
            /// </summary>
            public ITrace Trace => this;
            public Version CynorixVersion => new Version(4, 0);
            /// <summary>
            /// The frame offers no UI, topology, audit or validation services; callers get null.
            /// </summary>
            public IFrameUi FrameUi => null;
            public ITopology Topology => null;
            public IAuditTrail AuditTrail => null;
            public IPhysicalTopology PhysicalTopology => null;
            public IProcessImageValidation ProcessImageValidation => null;

            public void TraceEvent(TraceEventType eventType, string classification, string message)
                => Console.WriteLine($"Frame trace {eventType} [{classification}] {message}, on '{ThreadName}'");

            /// <summary>
            /// The data payload is dropped and only the text is printed.
            /// </summary>
            public void TraceEvent(TraceEventType eventType, string classification, string message, params ISerializable[] data)
                => TraceEvent(eventType, classification, message);
        }
    }
}
