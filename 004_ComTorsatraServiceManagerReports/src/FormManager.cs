using System;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// The explorers open in the main window. The main window shows each one added, with its report
    /// tree and grid.
    /// </summary>
    public class FormManager
    {
        private readonly List<BLControllerBase> controllers = new List<BLControllerBase>();

        private FormManager()
        {
        }

        public static FormManager Instance { get; } = new FormManager();

        public IReadOnlyList<BLControllerBase> Controllers => controllers;

        /// <summary>
        /// Raised for each explorer added; the main window shows it.
        /// </summary>
        public event Action<BLControllerBase> ControllerAdded;

        public void AddController(BLControllerBase controller)
        {
            controllers.Add(controller);
            ControllerAdded?.Invoke(controller);
        }
    }
}
