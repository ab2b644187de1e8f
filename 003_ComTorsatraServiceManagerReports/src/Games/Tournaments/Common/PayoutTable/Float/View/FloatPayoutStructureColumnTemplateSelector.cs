/*
 * Chooses a column header template: the players-range template for the players-range column and
 * the places-range template for the others; items that are not column view models fall back to the
 * base selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float.View
{
    public class FloatPayoutStructureColumnTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PlayersRangeTemplate { get; set; }

        public DataTemplate PlacesRangeTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (!(item is FloatPayoutStructureColumnViewModel columnViewModel))
            {
                return base.SelectTemplate(item, container);
            }

            return columnViewModel.IsPlayersRange ? PlayersRangeTemplate : PlacesRangeTemplate;
        }
    }
}
