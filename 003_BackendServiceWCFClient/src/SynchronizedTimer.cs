using System;
using System.Threading;

namespace BackendService.WCF.Client
{
    /// <summary>
    /// Represents a timer that encapsulates a synchronized block around the executed callback.
    /// </summary>
    internal class SynchronizedTimer : IDisposable
    {
        private readonly Action<object> _action;
        private readonly long _period;
        private Timer _timer;
        /// <summary>
        /// Gets the timestamp of which the last reset of the timer was made.
        /// </summary>
        private DateTime _lastReset;
        private bool _isDisposed = false;
        private object runningLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizedTimer"/> class.
        /// </summary>
        /// <param name="action">The action to execute.</param>
        /// <param name="period">The period to execute the action.</param>
        public SynchronizedTimer(Action<object> action, object state, long period)
        {
            Reset();
            _period = period;
            _action = action;
            // The timer is one-shot (period 0). Tick re-arms it after each run, so a slow action
            // never overlaps the next run.
            _timer = new Timer(Tick, state, period, 0);
        }

        /// <summary>
        /// Updates the current state and resets the timer.
        /// </summary>
        public void Reset()
        {
            _lastReset = DateTime.UtcNow;
        }
        private void Tick(object state)
        {
            if (!_isDisposed)
            {
                // An outside Reset() postpones the action. It runs only once a full period has
                // passed since the last reset. For example, with a period of 15000 ms and a reset
                // 10 s into the wait, the next tick sees 5 s elapsed and skips the action.
                if ((DateTime.UtcNow - _lastReset).TotalMilliseconds >= _period)
                {
                    try
                    {
                        _action(state);
                    }
                    catch (Exception) { }
                    // Exceptions from the action are swallowed so the timer keeps re-arming. The
                    // countdown restarts from the end of the action, not its start.
                    Reset();
                }
                // A fresh one-shot timer is armed after every tick, whether or not the action ran.
                _timer = new Timer(Tick,state, _period, 0);
            }
        }
        public void Dispose()
        {
            // The flag is set first so that a tick already queued sees it and stops without
            // re-arming.
            _isDisposed = true;
            _timer.Dispose();
        }
    }
}
