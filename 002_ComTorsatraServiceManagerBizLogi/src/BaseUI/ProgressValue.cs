using System.Drawing;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A progress in percent with the colour its bar is drawn in.
    /// </summary>
    public class ProgressValue
    {
        public ProgressValue(decimal progress, Color color)
        {
            Progress = progress;
            Color = color;
        }

        /// <summary>
        /// Percent, 0 to 100.
        /// </summary>
        public decimal Progress { get; }

        public Color Color { get; }
    }
}
