/*
 * Runs a callback repeatedly on a DispatcherTimer, once every Period milliseconds. Start creates
 * the timer on first use and applies the current Period, so a later change to Period takes effect
 * only at the next Start. Stop detaches the handler and drops the timer, so a following Start
 * builds a fresh one. The timer belongs to the thread that first calls Start, and its ticks run on
 * that thread's dispatcher.
 */
using System;
using System.Windows.Threading;

namespace Com.Torsatra.ServiceManager.AutoUpdater
{
    /// <summary>
    /// Wraper class for DispatcherTimer
    /// </summary>
    internal class HttpSearchUpdateProcess
    {
        public HttpSearchUpdateProcess(Action checkUpdateCallback)
        {
            this.checkUpdateCallback = checkUpdateCallback;
        }

        /// <summary>
        /// Milliseconds; left at 0, the interval is zero.
        /// </summary>
        public long Period { get; set; }

        public void Start()
        {
            if (this.timer == null)
            {
                this.timer = new DispatcherTimer();
                this.timer.Tick += this.OnTimerTick;
            }
            this.timer.Interval = TimeSpan.FromMilliseconds(this.Period);
            this.timer.Start();
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            this.checkUpdateCallback.Invoke();
        }

        public void Stop()
        {
            // Calling Stop before any Start, or calling it twice, does nothing.
            if (this.timer == null) return;
            this.timer.Stop();
            this.timer.Tick -= this.OnTimerTick;
            this.timer = null;
        }

        #region members

        private DispatcherTimer timer;

        private readonly Action checkUpdateCallback;
        #endregion
    }
}
