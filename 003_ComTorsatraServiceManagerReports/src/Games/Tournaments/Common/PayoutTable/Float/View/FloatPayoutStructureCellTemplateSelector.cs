/*
 * Chooses the template for a float payout grid cell. Header rows get the players-range template,
 * cells where IsPercentsEnabled reports false get the non-editable percents template, and all
 * other cells get the editable one.
 */
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float.View
{
    public class FloatPayoutStructureCellTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PlayersRangeTemplate { get; set; }

        public DataTemplate DisablePercentsEditTemplate { get; set; }

        public DataTemplate EditPercentsTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Anything other than grid cell data gets no template.
            if (!(item is GridCellData gridCellData))
            {
                return null;
            }

            var itemViewModel = (FloatPayoutStructureItemViewModel)gridCellData.Row;

            if (itemViewModel == null)
            {
                return null;
            }

            if (itemViewModel.IsHeader)
            {
                return PlayersRangeTemplate;
            }

            // Whether a percent cell is editable depends on both its column view model and its
            // row, as decided by FloatPayoutStructureViewModel.
            if (FloatPayoutStructureViewModel.IsPercentsEnabled((FloatPayoutStructureColumnViewModel)gridCellData.Column.DataContext, itemViewModel) == false)
            {
                return DisablePercentsEditTemplate;
            }

            return EditPercentsTemplate;
        }
    }
}
