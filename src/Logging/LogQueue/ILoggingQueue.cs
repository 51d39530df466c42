using System;

using Cynorix.InteractionManagement.Logging.LogEntries;

namespace Cynorix.InteractionManagement.Logging.LogQueue
{
	/// <summary>
	/// A queue that hands the log entries on to the log sinks.
	/// </summary>
	internal interface ILoggingQueue : IDisposable
	{
		/// <summary>
		/// The entry must not be null. The call returns without waiting for the sinks.
		/// </summary>
		void AddEntryToQueue(LogEntry logEntry);
	}
}
