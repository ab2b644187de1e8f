using System;
using System.Threading;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Time
{
    /// <summary>
    /// Tells when the local date changes, so that views can refresh values such as "today". The check runs
    /// once a minute; DayChanged is raised on the synchronization context the clock was created on, if
    /// any.
    /// </summary>
    public class SystemClock
    {
        private static readonly Lazy<SystemClock> instance = new Lazy<SystemClock>(() => new SystemClock());
        private static readonly TimeSpan checkPeriod = TimeSpan.FromMinutes(1);

        private readonly SynchronizationContext synchronizationContext;
        private readonly Timer timer;
        private DateTime today;

        private SystemClock()
        {
            synchronizationContext = SynchronizationContext.Current;
            today = DateTime.Today;
            timer = new Timer(OnTimer, null, checkPeriod, checkPeriod);
        }

        public static SystemClock Instance => instance.Value;

        public event Action DayChanged;

        private void OnTimer(object state)
        {
            var now = DateTime.Today;
            if (now == today)
            {
                return;
            }

            today = now;
            if (synchronizationContext != null)
            {
                synchronizationContext.Post(_ => DayChanged?.Invoke(), null);
            }
            else
            {
                DayChanged?.Invoke();
            }
        }
    }
}
