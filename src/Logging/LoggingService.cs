/*
 * Turns the configured log level and sink list into the logging front end that interactors call.
 * The constructor loads and initializes each configured sink, then hands the working ones to a
 * LoggingQueue, whose background thread delivers entries to them. Each Log method and logger
 * factory checks the stored level first, so a disabled service creates and queues nothing. Dispose
 * passes through to the queue, which stops its thread and disposes the sinks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Cynorix.InteractionManagement.Logging.Exceptions;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.LogQueue;
using Cynorix.InteractionManagement.Logging.Loggers;
using Cynorix.InteractionManagement.Logging.Sinks;

namespace Cynorix.InteractionManagement.Logging
{
	internal class LoggingService : ILoggingService
	{
		#region members

		private readonly LogLevel    _logLevel;
		private readonly ILoggingQueue _loggingQueue;

		#endregion

		/// <summary>
		/// When the configured level is Disabled, the constructor returns before any sink is loaded
		/// and _loggingQueue stays null, so every other member must test the level before touching
		/// the queue.
		/// </summary>
		internal LoggingService(InteractionManagerConfiguration configuration)
		{
			_logLevel = configuration.LogLevel;

			// Check logging is enabled. if not leave constructor.
			if (_logLevel == LogLevel.Disabled)
				{
				return;
				}

			// Create logsinks.
			ILogSink[] logSinks = CreateLogSinks(configuration);

			// Check if the log level can be enabled with the log sinks.
			if (logSinks.Length == 0)
			{
				// With zero working sinks, logging is switched off, but a queue is still created
				// around the empty array, which gives Dispose a queue to release.
				_logLevel = LogLevel.Disabled;
			}

			// Create Logging queue.
			_loggingQueue = new LoggingQueue(logSinks);
		}

		#region ILoggingService Implementation

		public bool IsLoggingEnabled
		{
			get { return _logLevel != LogLevel.Disabled; }
		}

		public void LogLoadDtm(uint interactorId, String assemblyName, String className)
		{
			if(_logLevel == LogLevel.Disabled)
				return;

			// Every entry carries the service-wide level set in the constructor, not a level
			// chosen per call. InitializeContext runs on the calling thread before the entry is
			// handed to the queue's background thread.
			var logEntry = new LoadDtmLogEntry
			                    	{
			                    		AssemblyName = assemblyName,
										ClassName = className,
			                    		InteractorId = interactorId,
										Level = _logLevel
			                    	};
			logEntry.InitializeContext();
			_loggingQueue.AddEntryToQueue(logEntry);
		}

		public void LogLoadDtmInformation(uint interactorId, String assemblyName, String className)
		{
			if (_logLevel == LogLevel.Disabled)
				return;

			var logEntry = new LoadDtmInformationLogEntry
			                    	{
			                    		AssemblyName = assemblyName,
										ClassName = className,
			                    		InteractorId = interactorId,
										Level = _logLevel
			                    	};
			logEntry.InitializeContext();
			_loggingQueue.AddEntryToQueue(logEntry);
		}

		public void LogLoadDtmUi(uint interactorId, String assemblyName, String className)
		{
			if (_logLevel == LogLevel.Disabled)
				return;

			var logEntry = new LoadDtmUiLogEntry
			                    {
			                    	AssemblyName = assemblyName,
									ClassName = className,
			                    	InteractorId = interactorId,
									Level = _logLevel
			                    };
			logEntry.InitializeContext();
			_loggingQueue.AddEntryToQueue(logEntry);
		}

		public void LogLoadStaticFunction(uint interactorId, String assemblyName, String className)
		{
			if (_logLevel == LogLevel.Disabled)
				return;

			var logEntry = new LoadStaticFunctionLogEntry
			                    {
			                    	AssemblyName = assemblyName,
									ClassName = className,
			                    	InteractorId = interactorId,
									Level = _logLevel
			                    };
			logEntry.InitializeContext();
			_loggingQueue.AddEntryToQueue(logEntry);
		}

		public Loggers.IMethodLogger GetMethodLogger(InvokeInteractorBase invokeInteractor)
		{
			// Returns null rather than a do-nothing logger when logging is disabled, so callers
			// must check the result; each logger shares the one queue and is bound to the service
			// level and the interactor's id and interface name.
			return _logLevel == LogLevel.Disabled ? null : new MethodLogger(_loggingQueue, _logLevel, invokeInteractor.InteractorId, invokeInteractor.InterfaceName);
		}

		public Loggers.IPropertyLogger GetPropertyLogger(InvokeInteractorBase invokeInteractor)
		{
			return _logLevel == LogLevel.Disabled ? null : new PropertyLogger(_loggingQueue, _logLevel, invokeInteractor.InteractorId, invokeInteractor.InterfaceName);
		}

		public Loggers.IEventLogger GetEventLogger(InvokeInteractorBase invokeInteractor)
		{
			return _logLevel == LogLevel.Disabled? null : new EventLogger(_loggingQueue, _logLevel, invokeInteractor.InteractorId, invokeInteractor.InterfaceName);
		}

		public Loggers.IAsyncMethodLogger GetAsyncMethodLogger(InvokeInteractorBase invokeInteractor)
		{
			return _logLevel == LogLevel.Disabled ? null : new AsyncMethodLogger(_loggingQueue, _logLevel, invokeInteractor.InteractorId, invokeInteractor.InterfaceName);
		}

		#endregion

		public void Dispose()
		{
			if (_loggingQueue != null)
			{
				_loggingQueue.Dispose();
			}
		}

		/// <summary>
		/// Builds the configured sinks in order and returns only those that were both created and
		/// initialized; a null LogSinks setting yields an empty array.
		/// </summary>
		private static ILogSink[] CreateLogSinks(InteractionManagerConfiguration configuration)
		{
			var logSinks = new List<ILogSink>();

			// Check if there are no log sinks.
			if (configuration.LogSinks != null)
			{
				// Try to create all log sinks.
				foreach (var logSinkInfo in configuration.LogSinks)
				{
					ILogSink logSink;
					// Only the three exception types caught below are swallowed, moving on to the
					// next sink; any other exception thrown while loading, creating or
					// initializing a sink propagates out of the constructor.
					try
					{
						// Load assembly and create instance of log sink.
						Assembly assembly = Assembly.LoadFrom(InteractionManager.GetAssemblyPath(new Cynorix.ClrExtension.DtmObjectLoadingInfo
						                                                                         	{
						                                                                         		DtmObjectRef = new Dtm.DynamicClassReference(logSinkInfo.AssemblyInfo, null)
						                                                                         	}));
						// CreateInstance looks the class up by its full name and uses its public
						// parameterless constructor; an unknown name returns null and that sink is
						// skipped, while a missing constructor throws MissingMethodException.
						logSink = (ILogSink)assembly.CreateInstance(logSinkInfo.ClassName);

						// Check if instance was created.
						if (logSink != null)
						{
							try
							{
								// Initialize instance.
								logSink.Initialize(logSinkInfo.Configuration);
								// Add log sink to list of working log sinks.
								logSinks.Add(logSink);
							}
							// Ignore exceptions while initializing log sink. The error is only logged in the log sink.
							catch (LogSinkInitializeException)
							{
								// The sink never reaches the queue, which is the only other place
								// sinks are disposed, so it is released here.
								logSink.Dispose();
							}
						}
					}
					// Ignore exceptions while creating coresponding log sink instances.
					catch (InteractionManagerException) { }
					catch (IOException) { }
					catch (MissingMethodException) { }
				}
			}

			return logSinks.ToArray();
		}
	}
}
