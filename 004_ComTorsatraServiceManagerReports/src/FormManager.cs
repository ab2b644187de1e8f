using System;
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.CommManagers;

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
            SimplifiedServiceCall.ObjectsChanged += OnObjectsChanged;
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

        /// <summary>
        /// What a call (an action's, an editor's, a card's save) changed on a server reaches the
        /// reports open for that server: each is loaded again (its view shows the new rows on its
        /// own thread).
        /// </summary>
        private void OnObjectsChanged(object server, AsyncCallEventArgs e)
        {
            foreach (BLControllerBase controller in controllers.Where(controller => controller.CurrentServer == server).ToList())
            {
                controller.ReloadReport();
            }
        }
    }
}
