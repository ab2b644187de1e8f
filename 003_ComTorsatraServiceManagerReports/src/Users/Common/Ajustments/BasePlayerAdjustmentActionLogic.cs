using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Ajustments
{
    /// <summary>
    /// Adjustment of one player or of many players at once; every player gets the same amount.
    /// </summary>
    internal abstract class BasePlayerAdjustmentActionLogic : BaseAdjustmentActionLogic
    {
        protected readonly IReadOnlyList<BLPlayer> players;

        protected BasePlayerAdjustmentActionLogic(BLPlayer player, IServer server)
            : this(new[] { player }, server)
        {
        }

        protected BasePlayerAdjustmentActionLogic(IReadOnlyList<BLPlayer> players, IServer server)
            : base(server)
        {
            this.players = players;
        }
    }
}
