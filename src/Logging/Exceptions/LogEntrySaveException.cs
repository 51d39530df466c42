/*
 * A serializable exception with the four usual constructors, each passing straight to Exception;
 * it adds no data of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Cynorix.InteractionManagement.Logging.Exceptions
{
	[Serializable]
	public class LogEntrySaveException : Exception
	{
		public LogEntrySaveException()
		{}

		public LogEntrySaveException(string message)
			: base(message)
		{}

		public LogEntrySaveException(string message, Exception innerException)
			: base(message, innerException)
		{}

		protected LogEntrySaveException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
	}
}
