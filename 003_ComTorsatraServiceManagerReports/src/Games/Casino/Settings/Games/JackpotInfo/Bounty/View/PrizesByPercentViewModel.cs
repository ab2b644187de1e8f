/*
 * Percent prize table: SetPrizes wraps stored prizes in row models and adds them, GetPrizes maps
 * rows back in order, and CreateItem supplies blank rows to the base table.
 */
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View;

class PrizesByPercentViewModel : ProbabilitiesViewModel<PrizeByPercentItemViewModel>
{
    public IReadOnlyList<BountyJackpotPrize> GetPrizes()
    {
        // Builds new prize objects from the current row values on each call.
        return Items
            .Select(item => new BountyJackpotPrize(item.Prize, item.Probability))
            .ToList();
    }

    public void SetPrizes(IEnumerable<BountyJackpotPrize> prizes)
    {
        AddItems(prizes.Select(prize => new PrizeByPercentItemViewModel(prize)).ToList());
    }
    
    protected override PrizeByPercentItemViewModel CreateItem()
    {
        return new PrizeByPercentItemViewModel();
    }
}
