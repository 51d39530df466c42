/*
 * A serializable exception whose constructors only forward the message, the inner exception or the
 * serialization data to Exception.
 */
using System;

namespace Cynorix.InteractionManagement.Logging.Exceptions
{
	[Serializable]
	public class LogSinkInitializeException : Exception
	{
		public LogSinkInitializeException()
		{}

		public LogSinkInitializeException( string message )
			: base( message )
		{}

		public LogSinkInitializeException( string message, Exception innerException )
			: base( message, innerException )
		{}

		protected LogSinkInitializeException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
			: base( info, context )
		{}  
	}
}
