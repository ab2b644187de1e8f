using System.Drawing;

namespace Com.Torsatra.ServiceManager.UIComponents {
    /// <summary>
    /// The colours reports give their cells.
    /// </summary>
    public static class UserColors {
        /// <summary>
        /// Marks what is off or only planned.
        /// </summary>
        public static Color GrayColor => Color.Gray;
    }
}
