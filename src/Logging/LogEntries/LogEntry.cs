/*
 * Base class for log entries. Each entry gets a numeric id, optional process, domain and thread
 * context, and interactor details. Two entries are equal when their id, process and application
 * domain all match.
 */
using System;
using Cynorix.InteractionManagement.Configuration;

namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	public abstract class LogEntry : IEquatable<LogEntry>
	{
		/// <summary>
		/// Takes the next id from a static counter shared by every derived type, under SyncRoot so
		/// that concurrent constructions get distinct ids. The first entry gets 1.
		/// </summary>
		protected internal LogEntry()
		{
			lock (SyncRoot)
			{
				_lastEntryId++;
				EntryId = _lastEntryId;
			}
		}

		protected internal LogEntry(uint entryId)
		{
			EntryId = entryId;
		}

		/// <summary>
		/// Copies the id and InteractorId, so the new entry equals the related one whenever both
		/// carry the same process and domain.
		/// </summary>
		protected internal LogEntry(LogEntry relatedEntry)
		{
			if (relatedEntry == null)
			{
				throw new ArgumentNullException("relatedEntry");
			}
			EntryId = relatedEntry.EntryId;
			InteractorId = relatedEntry.InteractorId;
		}

		public abstract LogEntryType EntryType {get;}
		public uint EntryId { get; private set; }		
		public DateTime? Timestamp {get;set;}
		public int? ProcessId {get;set;}
		public int? ApplicationDomainId {get;set;}
		public int? ThreadId {get;set;}
		public string ThreadName {get;set;}
		public uint InteractorId {get;set;}		
		public uint RootInteractorId {get;set;}
		public Type InteractorType {get;set;}
		public LogLevel Level {get;set;}

		/// <summary>
		/// The context properties stay null until this is called; Timestamp is local time, not UTC.
		/// </summary>
		public void InitializeContext()
		{
			Timestamp = DateTime.Now;
			ProcessId = System.Diagnostics.Process.GetCurrentProcess().Id;
			ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
			ThreadName = System.Threading.Thread.CurrentThread.Name;
			ApplicationDomainId = AppDomain.CurrentDomain.Id;
		}

		public override int GetHashCode()
		{
			// Nulls count as 0. For example, id 5, process 3 and domain 1 give 5 ^ 3 ^ 1 = 7.
			return (int)EntryId ^ (ProcessId ?? 0) ^ (ApplicationDomainId ?? 0);
		}

		public bool Equals(LogEntry other)
		{
			if (other == null)
			{
				return false;
			}
			// Two null ProcessIds or domain ids compare as equal here.
			return EntryId == other.EntryId &&
				ProcessId == other.ProcessId &&
				ApplicationDomainId == other.ApplicationDomainId;
		}

		private static uint _lastEntryId;
		protected static readonly object SyncRoot = new object();
	}
}
