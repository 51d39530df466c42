/*
 * Runs queued callback and event jobs in queue order on a single background worker thread. The
 * thread is started on demand and exits after five seconds without work. Each Add method enqueues
 * its job under the queue lock and then calls StartHandleJobs, which either wakes the live worker
 * or starts a new one. A reference count governs the handler's life: IncrementReferenceCounter
 * keeps the handler running and registered with the watchdog, and when the count reaches zero the
 * worker stops, the handler is unregistered and, with autoDispose, disposed. The watchdog polls
 * IsWorkerThreadBlocked and, while the worker is stuck, can take jobs off the queue through
 * DequeueJob.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	internal class InvokeJobHandler : IInvokeJobHandler, IDisposable
	{
		readonly InvokeJobHandlerWatchdog _watchdog;
		readonly bool _autoDispose;
		readonly Queue<IInvokeJob> _jobQueue;
		readonly object _referenceCounterLock;
		readonly object _aliveLock;
		/// <summary>
		/// Set when a job is queued or the handler stops. The worker resets it only while holding
		/// the queue lock with the queue empty. It is null once the handler is disposed, which
		/// StartHandleJobs and Dispose both check.
		/// </summary>
		ManualResetEvent _jobArrivedEvent;
		Thread _thread;
		/// <summary>
		/// Becomes false when the reference count reaches zero or on Dispose; the worker loop exits
		/// at its next check.
		/// </summary>
		bool _running;
		/// <summary>
		/// True while a worker thread exists; it is read and written under _aliveLock.
		/// </summary>
		bool _alive;
		int _referenceCounter;
		bool _executingJob;

		// For threadblocked detection
		bool _isWaitingInLastCheck;
		/// <summary>
		/// The UTC tick at which the watchdog first saw the worker waiting during the current job.
		/// </summary>
		long _lastWaitingTick;
		/// <summary>
		/// Milliseconds an idle worker waits for a new job before it exits.
		/// </summary>
		const int JobArriveTimeOut = 5000;
		const long TicksPerMillisecond = TimeSpan.TicksPerMillisecond;
		const long ThreadBlockedThresholdMs = 250;
		/// <summary>
		/// 250 ms times 10,000 ticks per millisecond gives 2,500,000 ticks.
		/// </summary>
		const long ThreadBlockedThresholdTicks = ThreadBlockedThresholdMs * TicksPerMillisecond;
 
		public InvokeJobHandler(InvokeJobHandlerWatchdog watchdog, bool autoDispose)
		{
			_watchdog = watchdog;
			_autoDispose = autoDispose;
			_referenceCounterLock = new object();
			_jobQueue = new Queue<IInvokeJob>();
			_running = true;
			_alive = false;
			_aliveLock = new object();
			_executingJob = false;
			_referenceCounter = 0;

			_jobArrivedEvent = new ManualResetEvent(false);
			_watchdog.RegisterJobHandler(this);
		}

		/// <summary>
		/// Returns true only when a job is executing, the worker is in WaitSleepJoin, and an
		/// earlier check already saw it waiting more than 250 ms ago. The first check that finds it
		/// waiting only records the time, and a check that finds no job or a running thread clears
		/// that mark. With the watchdog's 100 ms pause, a worker first seen waiting at time t is
		/// reported around the third pass after that.
		/// </summary>
		internal bool IsWorkerThreadBlocked
		{
			get
			{
				if (!_executingJob)
				{
					_isWaitingInLastCheck = false;
					return false;
				}
				var threadState = _thread.ThreadState;
				if ((threadState & ThreadState.WaitSleepJoin) == 0)
				{
					_isWaitingInLastCheck = false;
					return false;
				}
				var currentTicks = DateTime.UtcNow.Ticks;
				if (!_isWaitingInLastCheck)
				{
					_lastWaitingTick = currentTicks;
					_isWaitingInLastCheck = true;
					return false;
				}
				return currentTicks - _lastWaitingTick > ThreadBlockedThresholdTicks;
			}
		}

		public void AddEventRaiseJob(IEventLogger eventLogger, Delegate[] invocationList, params object[] objects)
		{
			lock (_jobQueue)
			{
				var job = new EventRaiseJob(eventLogger, invocationList, objects);
				_jobQueue.Enqueue(job);
			}
			// Called after the queue lock is released. The job is already queued, so whichever
			// worker is woken or started here will find it.
			StartHandleJobs();
		}

		public void AddAsyncCallbackJob(IAsyncCallInteractor asyncCallInteractor)
		{
			lock (_jobQueue)
			{
				var job = new AsyncCallbackInvokeJob(asyncCallInteractor);
				_jobQueue.Enqueue(job);
			}
			StartHandleJobs();
		}

		public void AddAsyncProgressJob(IAsyncCallInteractor asyncCallInteractor, ProgressInfo progressInfo)
		{
			lock (_jobQueue)
			{
				var job = new AsyncProgressCallbackInvokeJob(asyncCallInteractor, progressInfo);
				_jobQueue.Enqueue(job);
			}
			StartHandleJobs();
		}

		public void AddAsyncProgressJob<T>(IAsyncCallInteractor asyncCallInteractor, ProgressInfo<T> progressInfo)
		{
			lock (_jobQueue)
			{
				var job = new AsyncProgressCallbackInvokeJob<T>(asyncCallInteractor, progressInfo);
				_jobQueue.Enqueue(job);
			}
			StartHandleJobs();
		}

		/// <summary>
		/// Queues a job for an async abort callback
		/// </summary>
		/// <param name="abortCallbackInteractor"></param>
		/// <param name="abortMessage"></param>
		public void AddAsyncAbortJob(IAbortCallbackInteractor abortCallbackInteractor, Communication.AbortMessage abortMessage)
		{
			lock (_jobQueue)
			{
				var job = new AsyncAbortCallbackInvokeJob(abortCallbackInteractor, abortMessage);
				_jobQueue.Enqueue(job);
			}
			StartHandleJobs();
		}

		/// <summary>
		/// Queues a job for an async subscription callback
		/// </summary>
		/// <param name="subscriptionCallbackInteractor"></param>
		/// <param name="transactionInfo"></param>
		public void AddAsyncSubscriptionJob(ISubscriptionCallbackInteractor subscriptionCallbackInteractor, Communication.TransactionResponse transactionInfo)
		{
			lock (_jobQueue)
			{
				var job = new AsyncSubscriptionCallbackInvokeJob(subscriptionCallbackInteractor, transactionInfo);
				_jobQueue.Enqueue(job);
			}
			StartHandleJobs();
		}

		/// <summary>
		/// When the count reaches zero, the worker is stopped and woken, the handler is
		/// unregistered from the watchdog, and with autoDispose a Dispose is queued.
		/// </summary>
		public void DecrementReferenceCounter()
		{
			if (_referenceCounter <= 0)
			{
				throw new InvalidOperationException(InteractionManagerResource.InvalidOperationExceptionReferenceCounterIsAlready0);
			}
			int counter;
			lock (_referenceCounterLock)
			{
				_referenceCounter--;
				counter = _referenceCounter;

				// Stopped under the lock, so that a reference taken at the same time registers the handler again.
				if (counter == 0)
				{
					_running = false;
					_jobArrivedEvent.Set();
					_watchdog.UnregisterJobHandler(this);

					if (_autoDispose)
					{
						// Dispose joins the worker thread. Calling it directly from a job running
						// on that same thread would block forever, so it runs on a pool thread
						// instead, and it waits there until this lock is released.
						ThreadPool.QueueUserWorkItem((state) => Dispose());
					}
				}
			}
		}

		/// <summary>
		/// Throws while references remain. A second call returns at once because the event is
		/// already null. Otherwise it stops and joins the worker and closes the event, after which
		/// StartHandleJobs ignores new jobs.
		/// </summary>
		public void Dispose()
		{
			lock (_referenceCounterLock)
			{
				if (_referenceCounter != 0)
				{
					throw new InvalidOperationException("Dispose the Invoke Job Handler while reference count is not zero.");
				}
			}

			if (_jobArrivedEvent == null)
			{
				return;
			}

			Thread thread;
			// Read under _aliveLock because the worker clears _thread under the same lock when it
			// exits.
			lock (_aliveLock)
			{
				thread = _thread;
			}

			if (thread != null)
			{
				if (_running)
				{
					_running = false;
					_jobArrivedEvent.Set();
				}
				thread.Join();
			}

			_jobArrivedEvent.Close();
			_jobArrivedEvent = null;
		}

		public void IncrementReferenceCounter()
		{
			lock (_referenceCounterLock)
			{
				_referenceCounter++;

				// A shared handler whose last object was released runs again for the next one.
				if (!_running)
				{
					_running = true;
					_watchdog.RegisterJobHandler(this);
				}
			}
		}

		/// <summary>
		/// Lets the watchdog take the next job from another thread; returns null when the queue is
		/// empty.
		/// </summary>
		internal IInvokeJob DequeueJob()
		{
			IInvokeJob invokeJob = null;
			lock (_jobQueue)
			{
				if (_jobQueue.Count > 0)
				{
					invokeJob = _jobQueue.Dequeue();
				}
			}
			return invokeJob;
		}

		/// <summary>
		/// The check-and-start runs under _aliveLock, the same lock the idle worker takes before it
		/// exits. Either the worker sees the event set and stays, or it has already cleared _alive
		/// and a new thread is started here.
		/// </summary>
		void StartHandleJobs()
		{
			lock (_aliveLock)
			{
				if (_jobArrivedEvent == null)
				{
					return;
				}

				if (_alive)
				{
					_jobArrivedEvent.Set();
					return;
				}

				// A background thread, so it does not keep the process alive.
				_thread = new Thread(ExecuteJobLoop)
					{
						IsBackground = true,
						Name = "Interaction Manager Event Invoker"
					};
				_thread.Start();
				_alive = true;
			}
		}

		void ExecuteJobLoop()
		{
			while (_running)
			{
				IInvokeJob invokeJob = null;
				bool queueIsEmpty = false;

				// The event is reset only under the queue lock and only when the queue is empty.
				// Any job enqueued afterwards is followed by a Set, so its wake-up cannot be lost.
				lock (_jobQueue)
				{
					if (_jobQueue.Count > 0)
					{
						invokeJob = _jobQueue.Dequeue();
					}

					if (_jobQueue.Count == 0)
					{
						_jobArrivedEvent.Reset();
						queueIsEmpty = true;
					}
				}

				if (invokeJob != null)
				{
					// These flags are what IsWorkerThreadBlocked reads from the watchdog thread;
					// clearing the wait mark starts the next job's blocked timing fresh.
					_executingJob = true;
					invokeJob.DoExecute();
					_isWaitingInLastCheck = false;
					_executingJob = false;
					invokeJob = null;
				}

				if (_running && queueIsEmpty)
				{
					// After 5000 ms with no signal, the worker checks the event again under
					// _aliveLock. If a StartHandleJobs call got in meanwhile, the event is set and
					// the worker keeps going; otherwise it clears its state and exits.
					if (!_jobArrivedEvent.WaitOne(JobArriveTimeOut, false))
					{
						lock (_aliveLock)
						{
							if (!_jobArrivedEvent.WaitOne(0, false))
							{
								_alive = false;
								_thread = null;
								break;
							}
						}
					}
				}
			}

			// Stopped by the release of the last object: a later job starts a new thread.
			lock (_aliveLock)
			{
				// This is false after an idle exit, which already cleared _thread. If
				// IncrementReferenceCounter has set _running again by now, a new worker is started
				// at once; the lock is reentrant, so StartHandleJobs can take it here.
				if (_thread == Thread.CurrentThread)
				{
					_alive = false;
					_thread = null;
					if (_running)
					{
						StartHandleJobs();
					}
				}
			}
		}
	}
}
