/*
 * Buy-in prize table: SetPrizes wraps stored prizes in row models and adds them, GetPrizes maps
 * rows back in order, and CreateItem supplies blank rows to the base table.
 */
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View;

class PrizesByBuyInViewModel : ProbabilitiesViewModel<PrizeByBuyInItemViewModel>
{
    public IReadOnlyList<BountyJackpotPrizeByBuyIn> GetPrizes()
    {
        // Builds new prize objects from the current row values on each call.
        return Items
            .Select(item => new BountyJackpotPrizeByBuyIn(item.Multiplier, item.Probability))
            .ToList();
    }

    public void SetPrizes(IEnumerable<BountyJackpotPrizeByBuyIn> prizes)
    {
        AddItems(prizes.Select(prize => new PrizeByBuyInItemViewModel(prize)).ToList());
    }
    
    protected override PrizeByBuyInItemViewModel CreateItem()
    {
        return new PrizeByBuyInItemViewModel();
    }
}
