/*
 * Tests how the interaction manager gets its configuration and runs its invoker threads. The
 * default constructor reads a DataContract file named after the manager's assembly, placed beside
 * it, and falls back to defaults when that file is unreadable or invalid. In SharedThread mode,
 * callbacks of all loaded objects run on one thread that ends with the last release;
 * OneThreadPerDtmObject gives each object its own thread, which ends with that object's release.
 * Threads are compared through Calls.CallbackThread. Tests that write the file delete it in
 * finally, since a left-over file would change every manager built later by the default
 * constructor.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using Cynorix.Dtm;
using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Tests.Fakes;
using Xunit;

namespace Cynorix.InteractionManagement.Tests
{
    public class ConfigurationTests
    {
        /// <summary>The configuration file beside the interaction manager's assembly (where the test run put it).</summary>
        private static readonly string ConfigPath = Path.Combine(Path.GetDirectoryName(typeof(InteractionManager).Assembly.Location),
            typeof(InteractionManager).Assembly.GetName().Name + ".config");

        /// <summary>Writes the configuration file: one thread per object, calls logged to the sink "from file".</summary>
        private static void WriteConfigurationFile()
        {
            // Calls are logged at LogLevel.Calls to the sink named "from file", so a log entry
            // there proves the file's settings were used.
            InteractionManagerConfiguration configuration = TestLogSink.Configure(LogLevel.Calls, TestLogSink.Info("from file"));
            configuration.InvocationThreadConfiguration = InvocationThreadConfiguration.OneThreadPerDtmObject;
            using (FileStream stream = File.Create(ConfigPath))
            {
                // The file is written with a DataContractSerializer for
                // InteractionManagerConfiguration, the form the default constructor is expected to
                // read.
                new DataContractSerializer(typeof(InteractionManagerConfiguration)).WriteObject(stream, configuration);
            }
        }

        /// <summary>Whether the callbacks of two objects loaded by <paramref name="manager"/> run on the same thread.</summary>
        private static bool CallbacksShareAThread(InteractionManager manager)
        {
            IDtm first = null;
            IDtm second = null;
            try
            {
                // Both objects are released in finally, so a failed load or assertion does not
                // leave an object, and its thread, behind.
                first = Calls.LoadDtm(manager);
                second = Calls.LoadDtm(manager);
                // Thread objects are compared, so equality means the very same thread served both
                // objects.
                return Calls.CallbackThread(first) == Calls.CallbackThread(second);
            }
            finally
            {
                Calls.Release(first, second);
            }
        }

        [Fact]
        public void DefaultConstructorReadsTheConfigurationFileBesideTheAssembly()
        {
            TestLogSink.Reset();
            WriteConfigurationFile();
            try
            {
                using (var manager = new InteractionManager())
                {
                    // The file sets one thread per object while the default shares one thread, so
                    // false here shows the file was read.
                    Assert.False(CallbacksShareAThread(manager));
                    // WaitFor is used because the entry may reach the sink after LoadDtm has
                    // returned.
                    LoadDtmLogEntry load = TestLogSink.Get("from file").WaitFor<LoadDtmLogEntry>();
                    Assert.NotNull(load);
                    Assert.Equal(LogLevel.Calls, load.Level);
                }
            }
            finally
            {
                File.Delete(ConfigPath);
            }
        }

        [Theory]
        [InlineData("This is no configuration.")]
        [InlineData(null)]
        public void UnreadableOrInvalidConfigurationFileGivesTheDefaults(string content)
        {
            if (content == null)
            {
                WriteConfigurationFile();
            }
            else
            {
                File.WriteAllText(ConfigPath, content);
            }
            // null: a valid file that another process holds open, so it cannot be read.
            FileStream holder = content == null ? new FileStream(ConfigPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None) : null;
            try
            {
                using (var manager = new InteractionManager())
                {
                    // The lock only has to cover construction, where the file is read; it is
                    // released before objects are loaded.
                    holder?.Dispose();
                    // True means the shared thread, the default, so the unreadable or invalid file
                    // was passed over without an exception.
                    Assert.True(CallbacksShareAThread(manager));
                }
            }
            finally
            {
                // A second Dispose covers a constructor that threw before the first one ran;
                // disposing a FileStream twice does nothing more.
                holder?.Dispose();
                File.Delete(ConfigPath);
            }
        }

        [Theory]
        [InlineData(InvocationThreadConfiguration.SharedThread, true)]
        [InlineData(InvocationThreadConfiguration.OneThreadPerDtmObject, false)]
        public void CallbacksOfTwoObjectsRunOnTheThreadsOfTheConfiguredMode(InvocationThreadConfiguration mode, bool oneThread)
        {
            using (InteractionManager manager = Loading.CreateManager(mode))
            {
                Assert.Equal(oneThread, CallbacksShareAThread(manager));
            }
        }

        [Fact]
        public void ReleasingAnObjectEndsItsOwnThread()
        {
            using (InteractionManager manager = Loading.CreateManager(InvocationThreadConfiguration.OneThreadPerDtmObject))
            {
                IDtm dtm = Calls.LoadDtm(manager);
                Thread thread;
                try
                {
                    thread = Calls.CallbackThread(dtm);
                }
                finally
                {
                    Calls.Release(dtm);
                }
                // Join returns false when the thread is still alive after 2 seconds.
                Assert.True(thread.Join(2000), "The object's thread still runs after the object was released.");
            }
        }

        [Fact]
        public void SharedThreadLivesUntilItsLastObjectIsReleased()
        {
            using (InteractionManager manager = Loading.CreateManager())
            {
                IDtm first = Calls.LoadDtm(manager);
                IDtm second = Calls.LoadDtm(manager);
                try
                {
                    Thread thread = Calls.CallbackThread(first);
                    Calls.Release(first);
                    // Cleared so that the finally block does not release it a second time.
                    first = null;
                    // The shared thread must outlive the first release while another object still
                    // uses it.
                    Assert.Same(thread, Calls.CallbackThread(second));

                    Calls.Release(second);
                    second = null;
                    Assert.True(thread.Join(2000), "The shared thread still runs after its last object was released.");
                }
                finally
                {
                    Calls.Release(first, second);
                }
            }
        }

        [Fact]
        public void SharedThreadServesAnObjectLoadedAfterAllOthersWereReleased()
        {
            using (InteractionManager manager = Loading.CreateManager())
            {
                IDtm first = Calls.LoadDtm(manager);
                try
                {
                    // Each CallbackThread call only has to succeed: after the first release ended
                    // the shared thread, loading the second object must bring a serving thread
                    // back.
                    Calls.CallbackThread(first);
                }
                finally
                {
                    Calls.Release(first);
                }

                IDtm second = Calls.LoadDtm(manager);
                try
                {
                    Calls.CallbackThread(second);
                }
                finally
                {
                    Calls.Release(second);
                }
            }
        }

        [Fact]
        public void DisposingTheManagerWhileASharedThreadObjectIsLoadedIsRefused()
        {
            InteractionManager manager = Loading.CreateManager();
            IDtm dtm = null;
            try
            {
                dtm = Calls.LoadDtm(manager);
                // Disposing the manager fails while an object on the shared thread is loaded; the
                // finally block releases the object, and then Dispose must succeed.
                Assert.Throws<InvalidOperationException>(() => manager.Dispose());
            }
            finally
            {
                Calls.Release(dtm);
                manager.Dispose();
            }
        }

        [Fact]
        public void UnknownThreadModeIsRefused()
        {
            // 99 is not a defined mode; creating the manager still works, and the error comes only
            // at LoadDtm.
            using (InteractionManager manager = Loading.CreateManager((InvocationThreadConfiguration)99))
            {
                Assert.Throws<ArgumentException>(() => Calls.LoadDtm(manager));
            }
        }

        [Fact]
        public void LoadingAfterDisposeIsRefused()
        {
            InteractionManager manager = Loading.CreateManager();
            manager.Dispose();
            // A disposed manager refuses loads with InvalidOperationException rather than
            // ObjectDisposedException.
            Assert.Throws<InvalidOperationException>(() => Calls.LoadDtm(manager));
        }
    }
}
