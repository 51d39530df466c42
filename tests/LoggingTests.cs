/*
 * Checks what an InteractionManager's logging writes to the sinks named in its configuration. At
 * LogLevel.Full, method calls, property gets and sets, raised events and thrown exceptions yield
 * entries that are paired by a shared EntryId and carry typed parameter infos, while an
 * asynchronous call's entries are linked by AsyncEntryId. At LogLevel.Calls the same entries
 * arrive without parameters, and loads of each object kind are logged. Sinks that cannot be
 * created or initialized are left out, a sink that fails to save is dropped, a sink that does not
 * support an entry is kept, and a disposed queue delivers nothing more.
 */
using System;
using System.Linq;
using System.Threading;
using Cynorix.Dtm;
using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Logging;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.LogQueue;
using Cynorix.InteractionManagement.Logging.ParameterInfos;
using Cynorix.InteractionManagement.Tests.Fakes;
using Xunit;

namespace Cynorix.InteractionManagement.Tests
{
    public class LoggingTests
    {
        public LoggingTests()
        {
            // The sink registry is static, so each test clears it first; otherwise TestLogSink.Get
            // could also find an earlier test's sink with the same configuration and its Single
            // match would fail.
            TestLogSink.Reset();
        }

        [Fact]
        public void FullLevelLogsEveryInteractionWithItsParameters()
        {
            using (var manager = new InteractionManager(TestLogSink.Configure(LogLevel.Full, TestLogSink.Info("full"))))
            {
                IDtm dtm = Calls.LoadDtm(manager);
                try
                {
                    FakeDtm fake = FakeDtm.LastCreated;
                    // A messaging object is set before Init so that reading DtmMessaging below
                    // returns an object, which is then logged as an interactor rather than as
                    // null.
                    fake.DtmMessaging = new FakeMessaging(null);
                    dtm.Init(Loading.TestFolder, null, Guid.NewGuid(), new UserInfo(), null);
                    dtm.DtmSystemGuiLabel = "Renamed";
                    Assert.NotNull(dtm.DtmMessaging);
                    dtm.CommunicationInProgressChanged += (tag, isCommunicating) => { };
                    // Raising the event on the DTM side, after a handler is attached, must produce
                    // an invoked entry and a forwarded entry that lists that one handler.
                    fake.RaiseCommunicationInProgressChanged(true);
                    Assert.Throws<InvalidOperationException>(() => dtm.DisableCommunication());
                    var completed = new ManualResetEvent(false);
                    IAsyncResult asyncResult = dtm.BeginConfiguration((result, progress) => { }, result => completed.Set(), null);
                    Assert.True(completed.WaitOne(5000));
                    dtm.EndConfiguration(asyncResult);

                    TestLogSink sink = TestLogSink.Get("full");
                    // WaitFor waits up to five seconds because entries may reach the sink after
                    // the call returns; ?. turns a missing entry into a failed Equal instead of a
                    // NullReferenceException.
                    Assert.Equal(typeof(FakeDtm).FullName, sink.WaitFor<LoadDtmLogEntry>()?.ClassName);

                    BeginMethodLogEntry init = sink.WaitFor<BeginMethodLogEntry>(entry => entry.MethodName == "IDtm.Init");
                    // Init takes five arguments: the root path string gives a base-type info, the
                    // null second argument gives a null info, and the UserInfo at index 3 gives a
                    // Cynorix datatype info.
                    Assert.Equal(5, init.Parameters.Count);
                    Assert.IsType<BaseTypeParameterInfo>(init.Parameters[0]);
                    Assert.IsType<NullParameterInfo>(init.Parameters[1]);
                    Assert.IsType<CynorixDatatypeParameterInfo>(init.Parameters[3]);
                    // The end entry is found by the EntryId of its begin entry, which is how the
                    // two are paired.
                    Assert.NotNull(sink.WaitFor<EndMethodLogEntry>(entry => entry.EntryId == init.EntryId));

                    Assert.IsType<BaseTypeParameterInfo>(sink.WaitFor<BeginSetLogEntry>(entry => entry.PropertyName.EndsWith("DtmSystemGuiLabel")).Parameter);
                    Assert.NotNull(sink.WaitFor<EndSetLogEntry>());
                    BeginGetLogEntry get = sink.WaitFor<BeginGetLogEntry>(entry => entry.PropertyName == "IDtm.DtmMessaging");
                    // The messaging object returned by the getter is logged as an interactor
                    // parameter info.
                    Assert.IsType<InteractorParameterInfo>(sink.WaitFor<EndGetLogEntry>(entry => entry.EntryId == get.EntryId).Parameter);

                    EventInvokedLogEntry raised = sink.WaitFor<EventInvokedLogEntry>(entry => entry.EventName == "IDtm.CommunicationInProgressChanged");
                    Assert.IsType<BaseTypeParameterInfo>(raised.Parameters[1]);
                    Assert.Single(sink.WaitFor<EventForwardedLogEntry>(entry => entry.EntryId == raised.EntryId).EventHandlers);

                    BeginMethodLogEntry failing = sink.WaitFor<BeginMethodLogEntry>(entry => entry.MethodName == "IDtm.DisableCommunication");
                    // A call that throws gets an exception entry with the same EntryId as its
                    // begin entry, and that entry holds the exception itself.
                    Assert.IsType<InvalidOperationException>(sink.WaitFor<ExceptionLogEntry>(entry => entry.EntryId == failing.EntryId).Exception);

                    BeginAsyncLogEntry begin = sink.WaitFor<BeginAsyncLogEntry>(entry => entry.MethodName == "IDtm.BeginConfiguration");
                    Assert.Equal(AsyncLogEntryType.AsyncMethodExternal, begin.AsyncEntryType);
                    // The progress entry shares the AsyncEntryId of the BeginConfiguration entry,
                    // which ties it to that call; the callback, EndConfiguration and an internal
                    // end entry are only checked to exist.
                    BeginAsyncLogEntry progress = sink.WaitFor<BeginAsyncLogEntry>(entry => entry.AsyncEntryType == AsyncLogEntryType.Progress);
                    Assert.IsType<CynorixDatatypeParameterInfo>(progress.Parameters[0]);
                    Assert.Equal(begin.AsyncEntryId, progress.AsyncEntryId);
                    Assert.NotNull(sink.WaitFor<BeginAsyncLogEntry>(entry => entry.AsyncEntryType == AsyncLogEntryType.Callback));
                    Assert.NotNull(sink.WaitFor<BeginAsyncLogEntry>(entry => entry.MethodName == "IDtm.EndConfiguration"));
                    Assert.NotNull(sink.WaitFor<EndAsyncLogEntry>(entry => entry.AsyncEntryType == AsyncLogEntryType.AsyncMethodInternal));
                }
                finally
                {
                    Calls.Release(dtm);
                }
            }
        }

        [Fact]
        public void LoadsOfInfoBuildersUisAndStaticFunctionsAreLogged()
        {
            using (var manager = new InteractionManager(TestLogSink.Configure(LogLevel.Calls, TestLogSink.Info("loads"))))
            {
                var frame = (IInteractionManager)manager;
                // Declared before the try so that the finally block can reach them.
                object builder = null;
                object ui = null;
                object function = null;
                try
                {
                    builder = frame.LoadDtmInfoBuilder(Loading.Info<FakeDtmInfoBuilder>());
                    ui = frame.LoadDtmUiFunction(Loading.Info<FakeUi>());
                    function = frame.LoadStaticFunction(Loading.Info<FakeStaticFunction>());

                    TestLogSink sink = TestLogSink.Get("loads");
                    Assert.Equal(typeof(FakeDtmInfoBuilder).FullName, sink.WaitFor<LoadDtmInformationLogEntry>()?.ClassName);
                    Assert.Equal(typeof(FakeUi).FullName, sink.WaitFor<LoadDtmUiLogEntry>()?.ClassName);
                    Assert.Equal(typeof(FakeStaticFunction).FullName, sink.WaitFor<LoadStaticFunctionLogEntry>()?.ClassName);
                }
                finally
                {
                    Calls.Release(builder, ui, function);
                }
            }
        }

        [Fact]
        public void MiddleLevelLogsTheInteractionsWithoutParameters()
        {
            using (var manager = new InteractionManager(TestLogSink.Configure(LogLevel.Calls, TestLogSink.Info("calls"))))
            {
                IDtm dtm = Calls.LoadDtm(manager);
                try
                {
                    dtm.Init(Loading.TestFolder, null, Guid.NewGuid(), new UserInfo(), null);
                    Assert.Equal("Fake device", dtm.DtmSystemGuiLabel);
                    dtm.DtmSystemGuiLabel = "Renamed";
                    dtm.CommunicationInProgressChanged += (tag, isCommunicating) => { };
                    FakeDtm.LastCreated.RaiseCommunicationInProgressChanged(true);

                    TestLogSink sink = TestLogSink.Get("calls");
                    // At Calls level the same entries are written, but their parameter fields stay
                    // null, including the forwarded event's handler list.
                    Assert.Null(sink.WaitFor<BeginMethodLogEntry>(entry => entry.MethodName == "IDtm.Init").Parameters);
                    Assert.Null(sink.WaitFor<EndGetLogEntry>().Parameter);
                    Assert.Null(sink.WaitFor<BeginSetLogEntry>().Parameter);
                    Assert.Null(sink.WaitFor<EventInvokedLogEntry>().Parameters);
                    Assert.Null(sink.WaitFor<EventForwardedLogEntry>().EventHandlers);
                }
                finally
                {
                    Calls.Release(dtm);
                }
            }
        }

        [Fact]
        public void SinkThatFailsToSaveIsDroppedAndSinkThatDoesNotSupportAnEntryIsKept()
        {
            // Three sinks under one manager: one throws LogEntrySaveException on every Log call,
            // one throws LogEntryNotSupportedException, and one works (see TestLogSink.Log).
            InteractionManagerConfiguration configuration = TestLogSink.Configure(LogLevel.Calls,
                TestLogSink.Info("save-fails"), TestLogSink.Info("not-supported"), TestLogSink.Info("works"));
            using (var manager = new InteractionManager(configuration))
            {
                IDtm dtm = Calls.LoadDtm(manager);
                try
                {
                    TestLogSink works = TestLogSink.Get("works");
                    Assert.NotNull(works.WaitFor<LoadDtmLogEntry>());
                    Assert.NotNull(dtm.DtmSystemGuiLabel);
                    Assert.NotNull(works.WaitFor<EndGetLogEntry>());

                    TestLogSink saveFails = TestLogSink.Get("save-fails");
                    // After its first failed save, the save-fails sink is disposed and gets no
                    // further calls, while the not-supported sink keeps receiving batches, at
                    // least two of them.
                    Assert.Equal(1, saveFails.LogCalls);
                    Assert.True(saveFails.Disposed);
                    Assert.True(TestLogSink.Get("not-supported").LogCalls >= 2);
                }
                finally
                {
                    Calls.Release(dtm);
                }
            }
        }

        [Fact]
        public void EntryLoggedAfterTheQueueIsDisposedIsDropped()
        {
            // The queue is built directly on one sink, with no manager or configuration.
            var sink = new TestLogSink();
            var queue = new LoggingQueue(new[] { sink });
            queue.AddEntryToQueue(new LoadDtmLogEntry());
            Assert.NotNull(sink.WaitFor<LoadDtmLogEntry>());
            queue.Dispose();

            // An entry added after Dispose never reaches the sink, so LogCalls stays at the one
            // call made for the first entry.
            queue.AddEntryToQueue(new LoadDtmLogEntry());
            Assert.Equal(1, sink.LogCalls);
        }

        [Fact]
        public void SinksThatCannotBeCreatedOrInitializedAreLeftOut()
        {
            // Each broken sink fails at a different step: its assembly file is missing, its class
            // is not in the assembly, or its Initialize throws LogSinkInitializeException.
            LogSinkInfo[] broken =
            {
                TestLogSink.Info("missing file", assemblyName: "Missing.LogSink.dll"),
                TestLogSink.Info("unknown class", className: "Missing.LogSink"),
                TestLogSink.Info("init-fails")
            };
            using (var manager = new InteractionManager(TestLogSink.Configure(LogLevel.Full, broken.Concat(new[] { TestLogSink.Info("works") }).ToArray())))
            {
                IDtm dtm = Calls.LoadDtm(manager);
                try
                {
                    Assert.NotNull(TestLogSink.Get("works").WaitFor<LoadDtmLogEntry>());
                    // Initialize stores the configuration before it throws, so Get still finds
                    // that sink, but it never gets a Log call.
                    Assert.Equal(0, TestLogSink.Get("init-fails").LogCalls);
                }
                finally
                {
                    Calls.Release(dtm);
                }
            }

            using (var loggingService = new LoggingService(TestLogSink.Configure(LogLevel.Full, broken)))
            {
                // With only broken sinks, a LoggingService built from the same list reports
                // logging as disabled.
                Assert.False(loggingService.IsLoggingEnabled);
            }
        }
    }
}
