/*
 * A three-state gate (Free, KeepAlive, Busy) that lets one command exchange run at a time.
 * Keep-alive callers enter only when the queue is Free and has been idle for at least the
 * keep-alive period. Normal callers are refused while Busy and enter at once when Free. If a
 * keep-alive holds the queue, a normal caller marks it Busy and blocks on an AutoResetEvent until
 * FreeQueue signals it. FreeQueue either hands the queue to that waiter without passing through
 * Free, or records the free time and sets Free. Each state assignment raises QueueFreeChanged with
 * true for any state but Busy.
 */
using System;
using System.Threading;

namespace Dlms.Client
{
    internal class DlmsClientQueueSynchronizer
    {
        public event Action<bool> QueueFreeChanged;

        public enum DlmsClientQueueSynchronizerState
        {
            Free,
            KeepAlive,
            Busy
        }

        public DlmsClientQueueSynchronizerState State
        {
            get => _state;
            private set
            {
                _state = value;

                QueueFreeChanged?.Invoke(value != DlmsClientQueueSynchronizerState.Busy);
            }
        }

        private readonly object _sync = new object();

        private AutoResetEvent _waitHandler = null;

        private DateTime _lastFreeTime = DateTime.Now;

        private DlmsClientQueueSynchronizerState _state = DlmsClientQueueSynchronizerState.Free;

        public bool TryToEnterToQueueKeepAlive(int keepAliveTime)
        {
            var diffTime = (DateTime.Now - _lastFreeTime).TotalMilliseconds;

            // One millisecond of slack: with a 5000 ms period, a queue freed 5000.4 ms ago gives
            // 4999.4 and is refused, while one freed 5001 ms ago gives 5000 and enters.
            diffTime -= 1;

            if (diffTime < keepAliveTime)
            {
                return false;
            }

            lock (_sync)
            {
                // ignore keep alive command
                if (State != DlmsClientQueueSynchronizerState.Free)
                {
                    return false;
                }

                State = DlmsClientQueueSynchronizerState.KeepAlive;
            }

            return true;
        }

        public void FreeQueue()
        {
            lock (_sync)
            {
                // Hands the queue straight to the blocked caller: the state stays Busy and the
                // last free time is not updated.
                if (_waitHandler != null)
                {
                    _waitHandler.Set();
                    return;
                }

                _lastFreeTime = DateTime.Now;

                State = DlmsClientQueueSynchronizerState.Free;
            }
        }

        public bool TryToEnterToQueue(CancellationToken token)
        {
            lock (_sync)
            {
                // ignore request when other process work
                if (State == DlmsClientQueueSynchronizerState.Busy)
                {
                    return false;
                }

                // free no need to wait
                if (State == DlmsClientQueueSynchronizerState.Free)
                {
                    State = DlmsClientQueueSynchronizerState.Busy;
                    return true;
                }

                // keep alive is executing
                // wait keep alive commant complete
                if (State == DlmsClientQueueSynchronizerState.KeepAlive)
                {
                    // Marking Busy while the keep-alive is still running makes other callers get
                    // refused rather than queue up behind this one.
                    State = DlmsClientQueueSynchronizerState.Busy;
                    _waitHandler = new AutoResetEvent(false);
                }
            }

            // Waits outside the lock, with no timeout, so FreeQueue can take the lock and signal.
            _waitHandler?.WaitOne();

            lock (_sync)
            {
                // Clearing the handle makes the next FreeQueue set Free instead of signalling a
                // waiter that is gone.
                State = DlmsClientQueueSynchronizerState.Busy;
                _waitHandler = null;
                return true;
            }
        }
    }
}
