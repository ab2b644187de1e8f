/*
 * Adjustment flow for tournament money, for either one player or a list of players. The base class
 * keeps the players and the server. CreateViewModel is the hook that wraps a
 * PlayerTournamentMoneyAdjustmentService over them in the tournament money view model.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Ajustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Ajustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Cashier.TMAdjustment;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments;

internal class TournamentMoneyAdjustmentActionLogic : BasePlayerAdjustmentActionLogic
{
    public TournamentMoneyAdjustmentActionLogic(BLPlayer player, IServer server) : base(player, server)
    {
    }

    public TournamentMoneyAdjustmentActionLogic(IReadOnlyList<BLPlayer> users, IServer server) : base(users, server)
    {
    }

    protected override BaseAdjustmentViewModel CreateViewModel() =>
        new PlayerTournamentMoneyAdjustmentViewModel(
            new PlayerTournamentMoneyAdjustmentService(players, server));
}
