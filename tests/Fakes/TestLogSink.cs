using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Cynorix.Deployment;
using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Logging.Exceptions;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.Sinks;

namespace Cynorix.InteractionManagement.Tests.Fakes
{
    /// <summary>
    /// A log sink that keeps what it gets. Its configuration string names it and picks a failure:
    /// "init-fails", "save-fails" or "not-supported"; any other string works.
    /// </summary>
    public sealed class TestLogSink : ILogSink
    {
        /// <summary>
        /// Shared across tests and locked, since sinks may be constructed on other threads. Reset
        /// clears it between tests.
        /// </summary>
        private static readonly List<TestLogSink> Created = new List<TestLogSink>();
        private readonly List<LogEntry> _entries = new List<LogEntry>();

        public TestLogSink()
        {
            lock (Created)
            {
                Created.Add(this);
            }
        }

        public string Configuration { get; private set; }
        public int LogCalls { get; private set; }
        public bool Disposed { get; private set; }

        public void Initialize(string configuration)
        {
            // Stored before the throw, so Get still finds a sink whose initialization failed.
            Configuration = configuration;
            if (configuration == "init-fails")
            {
                throw new LogSinkInitializeException("The sink cannot work.");
            }
        }

        public void Log(IEnumerable<LogEntry> logEntries)
        {
            lock (_entries)
            {
                // Entries are kept and waiters woken before the failure throws below, so tests see
                // what a failing Log received.
                LogCalls++;
                _entries.AddRange(logEntries);
                Monitor.PulseAll(_entries);
            }
            if (Configuration == "save-fails")
            {
                throw new LogEntrySaveException("The sink failed.");
            }
            if (Configuration == "not-supported")
            {
                throw new LogEntryNotSupportedException(typeof(LogEntry));
            }
        }

        public void Dispose()
        {
            Disposed = true;
        }

        /// <summary>Waits (5 s at most) for an entry of type <typeparamref name="T"/> that matches; null if none came.</summary>
        public T WaitFor<T>(Func<T, bool> match = null) where T : LogEntry
        {
            // The deadline is fixed once, so wakes for non-matching entries never extend the 5 s.
            DateTime deadline = DateTime.UtcNow.AddSeconds(5);
            lock (_entries)
            {
                while (true)
                {
                    T found = _entries.OfType<T>().FirstOrDefault(entry => match == null || match(entry));
                    TimeSpan left = deadline - DateTime.UtcNow;
                    if (found != null || left <= TimeSpan.Zero)
                    {
                        return found;
                    }
                    // Wait releases the lock so Log can add. It returns on a pulse or when the
                    // time left runs out, and the loop checks again.
                    Monitor.Wait(_entries, left);
                }
            }
        }

        /// <summary>The sink of this test that was initialized with <paramref name="configuration"/>.</summary>
        public static TestLogSink Get(string configuration)
        {
            lock (Created)
            {
                // Single throws if no sink, or more than one, has this configuration, so each
                // test's sinks need distinct strings.
                return Created.Single(sink => sink.Configuration == configuration);
            }
        }

        /// <summary>Forgets the sinks of earlier tests.</summary>
        public static void Reset()
        {
            lock (Created)
            {
                Created.Clear();
            }
        }

        /// <summary>What the configuration names for a sink class of this test assembly (absolute file URI of its folder).</summary>
        public static LogSinkInfo Info(string configuration, string className = null, string assemblyName = null)
        {
            return new LogSinkInfo
            {
                AssemblyInfo = new AssemblyInfo { Name = assemblyName ?? Loading.TestAssemblyName, Path = new Uri(Loading.TestFolder + Path.DirectorySeparatorChar) },
                ClassName = className ?? typeof(TestLogSink).FullName,
                Configuration = configuration
            };
        }

        public static InteractionManagerConfiguration Configure(LogLevel logLevel, params LogSinkInfo[] sinks)
        {
            return new InteractionManagerConfiguration { LogLevel = logLevel, LogSinks = sinks.ToList() };
        }
    }
}
