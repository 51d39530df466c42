using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

namespace Cynorix.InteractionManagement.Tests.Fakes
{
    /// <summary>
    /// Records the callbacks and events a frame gets (name, thread, value); only records, so that nothing throws on the invoke-job thread.
    /// </summary>
    internal sealed class CallbackProbe
    {
        /// <summary>
        /// This is the name the invoker thread must carry; it is compared with
        /// Thread.CurrentThread.Name.
        /// </summary>
        public const string InvokerThread = "Interaction Manager Event Invoker";

        private readonly int _expected;
        private readonly ManualResetEvent _arrived = new ManualResetEvent(false);
        /// <summary>
        /// Hits come from other threads, so this list is only touched under a lock on itself.
        /// </summary>
        private readonly List<(string Name, string Thread, object Value)> _calls = new List<(string, string, object)>();

        public CallbackProbe(int expected) => _expected = expected;

        public string[] Names => Snapshot().Select(call => call.Name).ToArray();
        public object[] Values => Snapshot().Select(call => call.Value).ToArray();

        public void Hit(string name, object value = null)
        {
            lock (_calls)
            {
                _calls.Add((name, Thread.CurrentThread.Name, value));
                // The event is set exactly once, when the count is reached. Further hits are still
                // recorded.
                if (_calls.Count == _expected)
                {
                    _arrived.Set();
                }
            }
        }

        /// <summary>Waits (5 s at most) for the expected calls and asserts that each ran on the invoke-job thread.</summary>
        public void AssertArrivedOnInvoker()
        {
            Assert.True(_arrived.WaitOne(5000), "The callbacks did not arrive in time.");
            // The check runs after the wait, on a copy taken under the lock.
            Assert.All(Snapshot(), call => Assert.Equal(InvokerThread, call.Thread));
        }

        private (string Name, string Thread, object Value)[] Snapshot()
        {
            lock (_calls)
            {
                return _calls.ToArray();
            }
        }
    }
}
