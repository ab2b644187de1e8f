using System;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// The progress of the start shown while the explorers are created: one step per explorer.
    /// </summary>
    public static class Splash
    {
        /// <summary>
        /// The steps done so far.
        /// </summary>
        public static int Position { get; private set; }

        /// <summary>
        /// Raised after each step with the new position.
        /// </summary>
        public static event Action<int> StepDone;

        public static void DoStep(int step)
        {
            Position += step;
            StepDone?.Invoke(Position);
        }
    }
}
