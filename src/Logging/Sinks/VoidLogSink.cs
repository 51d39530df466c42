/*
 * A log sink that accepts configuration and entries and discards them, with nothing to release.
 */
using System.Collections.Generic;

using Cynorix.InteractionManagement.Logging.LogEntries;

namespace Cynorix.InteractionManagement.Logging.Sinks
{
	internal class VoidLogSink : ILogSink
	{
		public void Initialize(string configuration) { }
		public void Log(IEnumerable<LogEntry> logEntries) { }
		public void Dispose() { }
	}
}
