using System.Collections.Generic;
using System.Collections.ObjectModel;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.TooItems;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base
{
    /// <summary>
    /// A report whose toolbar can take extra items.
    /// </summary>
    public interface IActionsMenuReportViewModel
    {
        ObservableCollection<BaseToolItemViewModel> ToolItems { get; }

        /// <summary>
        /// Replaces the extra toolbar items.
        /// </summary>
        void SetToolItems(IReadOnlyList<BaseToolItemViewModel> toolItems);
    }
}
