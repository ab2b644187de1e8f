/*
 * List item for one bounty jackpot: its GUID key and name go to GuidItemViewModel, and it adds the
 * IsPrizesByBuyIn flag. It can be built from separate values or copied from a BountyJackpotItem.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Bounty
{
    #region Usings

    using Com.Torsatra.ServiceManager.BizLogic;
    using Com.Torsatra.ServiceManager.Reports.Common.GUI;
    using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty;

    #endregion

    public class BountyJackpotItemViewModel : GuidItemViewModel
    {
        public BountyJackpotItemViewModel(BLBaseGUID id, string name, bool isPrizesByBuyIn)
        : base(id, name, true, true)
        {
            IsPrizesByBuyIn = isPrizesByBuyIn;
        }

        public BountyJackpotItemViewModel(BountyJackpotItem item)
        : base(item.Guid, item.Name, true, true)
        {
            IsPrizesByBuyIn = item.IsPrizesByBuyIn;
        }

        /// <summary>
        /// Settable so the selection view model can refresh it after an edit; the freeroll check
        /// reads it.
        /// </summary>
        public bool IsPrizesByBuyIn { get; set; }
    }
}
