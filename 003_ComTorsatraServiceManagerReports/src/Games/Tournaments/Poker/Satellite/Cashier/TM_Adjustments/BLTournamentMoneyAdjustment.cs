/*
 * Row type for one tournament money adjustment. The transport constructor resolves the player once
 * and copies that player's ShortId. It looks up the change type in the
 * DYID_TOURNAMENT_MONEY_CHANGE_TYPE dictionary and keeps the face text. Date, Initiator, Amount
 * and Comment are inherited from BLBaseAdjustment.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Cashier.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments;

[ClassVersion("1.7")]
internal class BLTournamentMoneyAdjustment : BLBaseAdjustment
{
    private readonly BLPlayer player;

    protected BLTournamentMoneyAdjustment()
    {
    }

    [CommonCategory]
    [DisplayText("Short ID")]
    [Feature(FeatureKeys.SHORT_ID)]
    public ShortId ShortId { get; }

    [CommonCategory]
    [DisplayText("Player")]
    [ShowLinkButton]
    public PlayerExplorerLink Player => 
        player == null
            ? null
            : new PlayerExplorerLink(player);

    [CommonCategory]
    [DisplayText("Type")]
    public TypesSelector Type { get; }

    [CommonCategory]
    [DisplayText("Face")]
    public string Face { get; }

    protected BLTournamentMoneyAdjustment(TTournamentMoneyAdjustment transport, IServer server) : base(transport, server)
    {
        player = TLConverter.GetPlayer(transport.player, server);
        // Falls back to default(ShortId) when there is no player, so a missing player does not
        // cause a null dereference.
        ShortId = player == null ? default : player.ShortId;
        // Same dictionary key as the Type selector in BLTournamentMoneyAdjustmentFilter, so row
        // types and filter choices come from one list.
        Type = TLConverter.GetTypesSelector("DYID_TOURNAMENT_MONEY_CHANGE_TYPE", server, transport.type);
        Face = transport.face;
    }

    public override string GetCaption() => "TM Adjustment";

    public override string[] GetOrderProperties()
    {
        return new[]
        {
            nameof(Face),
            nameof(Date),
            nameof(Initiator),
            nameof(Type),
            nameof(ShortId),
            nameof(Player),
            nameof(Amount),
            nameof(Comment)
        };
    }
}
