/*
 * The editable list of prize pool rows, limited to seat counts 2 to 9 with whole-number bounds.
 * Rows are built from each domain range. GetDistribution turns them back into a
 * PrizePoolDistribution, which sorts the rows and derives each upper bound from the next row's
 * lower bound.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinMax;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament.View;

public class PrizePoolDistributionViewModel : MinMaxLinkedRangesViewModel<DistributionViewModel>
{
    public PrizePoolDistributionViewModel(PrizePoolDistribution distribution)
        : base(SeatsRange.MinValue, SeatsRange.MaxValue, Precision)
    {
        IEnumerable<DistributionViewModel> viewModels =
            distribution.Ranges.Select(range => new DistributionViewModel(range));
        AddItems(viewModels.ToList());
    }

    public static int Precision => 0;

    protected override DistributionViewModel CreateItem()
    {
        return new DistributionViewModel();
    }

    public PrizePoolDistribution GetDistribution()
    {
        // Each row's GetDistribution can throw if its percentages do not sum to 100 or it gives a
        // third share for two seats.
        return new PrizePoolDistribution(Items.Select(item => item.GetDistribution()));
    }
}
