/*
 * Runs one foreground thread that, while any job handler is registered, checks each handler on a
 * pass roughly every 100 ms. For a handler whose worker is stuck waiting inside a job, it runs
 * that handler's next queued job as a ThreadGroup work item. Handlers register and unregister
 * themselves through their reference counts, and the list is copied under its lock before each
 * pass so those calls don't wait on the checks. The thread is not a background thread, so the
 * process keeps running until Dispose stops it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using OEMFDTContainer.Runtime.Utilities;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	internal class InvokeJobHandlerWatchdog : IDisposable
	{ 
		readonly List<InvokeJobHandler> _invokeJobHandlers;
		readonly object _jobHandlersLock;
		readonly ThreadGroup _threadGroup;
		readonly ManualResetEvent _activeWatchdogEvent;
		readonly ManualResetEvent _stopEvent;
		readonly Thread _watchdogThread;
		bool _alive;

		public InvokeJobHandlerWatchdog()
		{
			_invokeJobHandlers = new List<InvokeJobHandler>();
			_jobHandlersLock = new object();
			_activeWatchdogEvent = new ManualResetEvent(false);
			_stopEvent = new ManualResetEvent(false);
			_alive = true;

			_threadGroup = new ThreadGroup(typeof(InvokeJobHandlerWatchdog).Name, 0);
			_watchdogThread = new Thread(ExecuteWatchdog)
				{
					IsBackground = false,
					Name = "Interaction Manager Invoke Job Watchdog"
				};
			_watchdogThread.Start();
		}

		public void Dispose()
		{
			lock (_jobHandlersLock)
			{
				if (!_alive)
				{
					return;
				}
				_alive = false;
			}

			// Both events are set so the thread wakes whether it is blocked waiting for a
			// registered handler or sitting in the 100 ms pause.
			_activeWatchdogEvent.Set();
			_stopEvent.Set();

			_watchdogThread.Join();
			_threadGroup.Dispose();
			_invokeJobHandlers.Clear();

			_activeWatchdogEvent.Close();
			_stopEvent.Close();
		}

		public void RegisterJobHandler(InvokeJobHandler invokeJobHandler)
		{
			lock (_jobHandlersLock)
			{
				_invokeJobHandlers.Add(invokeJobHandler);
				_activeWatchdogEvent.Set();
			}
		}

		public void UnregisterJobHandler(InvokeJobHandler invokeJobHandler)
		{
			lock (_jobHandlersLock)
			{
				_invokeJobHandlers.Remove(invokeJobHandler);
				if (_invokeJobHandlers.Count == 0)
				{
					// With no handlers left, the event is reset so the thread blocks instead of
					// polling.
					_activeWatchdogEvent.Reset();
				}
			}
		}

		void ExecuteWatchdog()
		{
			while (_alive)
			{
				_activeWatchdogEvent.WaitOne();
				if (!_alive)
				{
					break;
				}

				List<InvokeJobHandler> jobHandlersSnapshot;
				lock (_jobHandlersLock)
				{
					jobHandlersSnapshot = new List<InvokeJobHandler>(_invokeJobHandlers);
				}

				foreach (var jobHandler in jobHandlersSnapshot)
				{
					if (jobHandler.IsWorkerThreadBlocked)
					{
						BreakPotentialDeadlock(jobHandler);
					}
				}

				if (_alive)
				{
					_stopEvent.WaitOne(100);
				}
			}
		}

		/// <summary>
		/// Takes one job per pass while the worker stays stuck, so the queue behind a blocked job
		/// keeps moving. Those jobs run outside the worker thread and out of queue order.
		/// </summary>
		void BreakPotentialDeadlock(InvokeJobHandler jobHandler)
		{
			var job = jobHandler.DequeueJob();
			if(job != null)
			{
				_threadGroup.QueueUserWorkItem(delegate
					{
						job.DoExecute();
					}, null);
			}
		}
	}
}
