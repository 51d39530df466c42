using System;
using System.Collections.Generic;

using Cynorix.InteractionManagement.Logging.LogEntries;

namespace Cynorix.InteractionManagement.Logging.Sinks
{
	/// <summary>
	/// A log sink: a plug-in, named in the configuration, that saves the log entries.
	/// </summary>
	public interface ILogSink : IDisposable
	{
		/// <summary>
		/// Initializes the log sink.
		/// </summary>
		/// <param name="configuration">The configuration string of the log sink.</param>
		/// <exception cref="Exceptions.LogSinkInitializeException">The log sink cannot work.</exception>
		void Initialize(string configuration);

		/// <summary>
		/// Saves the log entries.
		/// </summary>
		/// <exception cref="Exceptions.LogEntryNotSupportedException">An entry is not supported; the sink stays.</exception>
		/// <exception cref="Exceptions.LogEntrySaveException">The sink failed and is dropped.</exception>
		void Log(IEnumerable<LogEntry> logEntries);
	}
}
