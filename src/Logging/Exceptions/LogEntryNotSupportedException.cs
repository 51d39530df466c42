/*
 * An exception that carries the unsupported log entry type and an owner string, and keeps both
 * across serialization.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace Cynorix.InteractionManagement.Logging.Exceptions
{
	[Serializable]
	public class LogEntryNotSupportedException : Exception
	{
		public LogEntryNotSupportedException()
		{}

		public LogEntryNotSupportedException(string message)
			: base(message)
		{}

		public LogEntryNotSupportedException(string message, Exception innerException)
			: base(message, innerException)
		{}

		protected LogEntryNotSupportedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Reads the same keys that GetObjectData writes; the two sets of key names must match.
			LogEntryType = (Type)info.GetValue("logEntryType", typeof(Type));
			Owner = info.GetString("owner");
		}

		/// <summary>
		/// Uses "Not specified" as the owner.
		/// </summary>
		public LogEntryNotSupportedException(Type logEntryType)
			: this(logEntryType, "Not specified")
		{}

		/// <summary>
		/// Passes no message to the base class, so Message is the base default.
		/// </summary>
		public LogEntryNotSupportedException(Type logEntryType, string owner)
		{
			LogEntryType = logEntryType;
			Owner = owner;
		}

		public Type LogEntryType { get; private set; }

		public string Owner { get; private set; }

		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue( "logEntryType", LogEntryType, typeof( Type ) );
			info.AddValue( "owner", Owner, typeof( string ) );
		}
	}
}
