using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Threading;

using Cynorix.InteractionManagement.Logging.Exceptions;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.Sinks;

namespace Cynorix.InteractionManagement.Logging.LogQueue
{
	/// <summary>
	/// This class has a internal queue, in this object you can put log entries. 
	/// A thread will empty this queue and pass all stored objects to the log sinks.
	/// </summary>
	internal class LoggingQueue : ILoggingQueue
	{
		#region members

		/// <summary>
		/// Dispose waits as long as the working thread needs to finish the batch it holds.
		/// </summary>
		private const    int                            ThreadEndMilliSecondsTimeOut = Timeout.Infinite;
		private readonly IList<ILogSink>         _logSinks;
		private readonly Queue<LogEntry> _logEntriesQueue;
		private readonly Object                        _logEntriesQueueLock;
		private readonly Thread                        _workingThread;
		private readonly AutoResetEvent                _logEntryAddedEvent;
		private          bool                          _running;
		private          bool                          _disposed;

		#endregion

		#region constructor

		public LoggingQueue(IEnumerable<ILogSink> logSinks)
		{
			// The sinks are copied into a private list. Failing sinks are removed from it, and the
			// rest are disposed by Dispose.
			_logSinks = new List<ILogSink>(logSinks);
			_logEntriesQueue = new Queue<LogEntry>();
			_logEntriesQueueLock = new Object();
			_running = false;
			_logEntryAddedEvent = new AutoResetEvent(false);
			_workingThread = new Thread(LoggingThreadStart)
			                 {
			                 	Name = "Logging Queue Working Thread",
			                 	IsBackground = true
			                 };
		}

		#endregion

		#region ILoggingQueue implementation

		public void AddEntryToQueue(LogEntry logEntry)
		{
			if (logEntry == null)
			{
				throw new ArgumentNullException("logEntry");
			}

			lock (_logEntriesQueueLock)
			{
				// An entry logged after Dispose is dropped: the working thread cannot be started again.
				if (_disposed)
				{
					return;
				}

				if (!_running)
				{
					// The thread starts on the first entry. A Thread can be started only once,
					// hence the _disposed check above.
					StartWorkingThread();
				}

				_logEntriesQueue.Enqueue(logEntry);
				_logEntryAddedEvent.Set();
			}
		}

		#endregion

		public void Dispose()
		{
			lock (_logEntriesQueueLock)
			{
				_disposed = true;
			}
			StopWorkingThread();
			_logEntryAddedEvent.Close();

			foreach (ILogSink logSink in _logSinks)
			{
				logSink.Dispose();
			}
			_logSinks.Clear();
		}

		#region working thread handling

		private void StartWorkingThread()
		{
			if (!_running)
			{
				_running = true;
				_workingThread.Start();
			}
		}

		private void StopWorkingThread()
		{
			if (_running)
			{
				_running = false;
				_logEntryAddedEvent.Set();
				_workingThread.Join(ThreadEndMilliSecondsTimeOut);
			}
		}

		private void LoggingThreadStart()
		{
			while (_running)
			{
				// With an AutoResetEvent, several Adds between waits give one wake, and each wake
				// drains the whole queue.
				_logEntryAddedEvent.WaitOne();

				if (_logEntriesQueue.Count == 0)
				{
					continue;
				}

				LogEntry[] logEntries;
				lock (_logEntriesQueueLock)
				{
					// Copying and clearing under the lock lets the sinks run outside it, so adders
					// never wait on a sink.
					logEntries = new LogEntry[_logEntriesQueue.Count];
					_logEntriesQueue.CopyTo(logEntries, 0);
					_logEntriesQueue.Clear();
				}

				LogEntryToSinks(logEntries);
			}
		}

		private void LogEntryToSinks(IEnumerable<LogEntry> logEntries)
		{
			Stack<int> logSinksToBeRemoved = null;

			for (Int32 logSinkIndex = 0; logSinkIndex < _logSinks.Count; logSinkIndex++)
			{
				ILogSink logSink = _logSinks[logSinkIndex];
				try
				{
					logSink.Log(logEntries);
				}
				// Ignore if LogSink do not supports LogEntry.
				catch (LogEntryNotSupportedException) { } // Ignore if the LogEntryType is not supported.
				// Also in case of other errors
				catch (LogEntrySaveException) // Other internal errors of the LogSink.
				{
					// Log sink is no longer working, remove this log sink from the queue.
					if (logSinksToBeRemoved == null)
						logSinksToBeRemoved = new Stack<int>();

					// Indices are pushed in ascending order and popped in descending order, so
					// RemoveAt never shifts a pending index. For example, with 1 and 3 queued, 3
					// is removed first.
					logSinksToBeRemoved.Push(logSinkIndex);
				}
			}

			if (logSinksToBeRemoved != null)
				{
				while (logSinksToBeRemoved.Count != 0)
				{
					var idx = logSinksToBeRemoved.Pop();

					var logSink = _logSinks[idx];
					_logSinks.RemoveAt(idx);

					try
					{
						// Errors while disposing a removed sink are swallowed so logging to the
						// remaining sinks continues.
						if (logSink != null)
							logSink.Dispose();
					}
					// Ignore all possible exceptions while trying to close the corespoding log sink.
					catch (IOException) { }
					catch (DbException) { }
					catch (Exception) { }
				}
			}
		}

		#endregion
	}
}
