using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// The quick seat part of the session data: the categories by id; built on first use.
    /// </summary>
    public partial class BLSessionData
    {
        private IReadOnlyDictionary<BLBaseGUID, QuickSeatCategory> quickSeatCategories;

        public IReadOnlyDictionary<BLBaseGUID, QuickSeatCategory> QuickSeatCategories => quickSeatCategories ??=
            (Transport.quickSeatCategories ?? new TQuickSeatCategory[0]).ToDictionary(
                category => category.guid.GetBaseGUID(),
                category => new QuickSeatCategory(category.guid.GetBaseGUID(), category.name));
    }
}

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats
{
    /// <summary>
    /// A quick seat category: the group of quick seat blocks the client lobby shows together.
    /// </summary>
    public class QuickSeatCategory
    {
        public QuickSeatCategory(BLBaseGUID id, string name)
        {
            Id = id;
            Name = name;
        }

        public BLBaseGUID Id { get; }

        public string Name { get; }
    }
}
