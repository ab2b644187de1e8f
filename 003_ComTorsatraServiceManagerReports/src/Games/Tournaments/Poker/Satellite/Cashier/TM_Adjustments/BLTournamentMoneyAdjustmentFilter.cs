/*
 * Paged, serializable filter for tournament money adjustments, built on the player adjustment list
 * filter. It adds a Type selector backed by the DYID_TOURNAMENT_MONEY_CHANGE_TYPE dictionary and
 * limits initiator choices to admins. GetTransport builds a TTournamentMoneyAdjustmentFilter
 * carrying the selected type GUIDs, then hands it to the base initialisation.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Attributes;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters.Initiator;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments;

[Serializable]
[Paging]
[ClassVersion("1.11")]
internal class BLTournamentMoneyAdjustmentFilter : PlayerAdjustmentListFilter
{
    [DictionarySelector("DYID_TOURNAMENT_MONEY_CHANGE_TYPE", false)]
    private ListSelector type;

    protected BLTournamentMoneyAdjustmentFilter()
    {
    }

    protected BLTournamentMoneyAdjustmentFilter(IServer server) : base(server)
    {
    }

    protected BLTournamentMoneyAdjustmentFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
    {
    }

    [FilterCategory]
    [DisplayText("Type")]
    public ListSelector Type
    {
        get => type;
        set => type = value;
    }

    public override object GetTransport()
    {
        var transport = new TTournamentMoneyAdjustmentFilter
        {
            type = type.PrepareGUIDArray()
        };
        // The object initializer has already set type; InitFilter then receives that same instance
        // before it is returned.
        InitFilter(transport);
        return transport;
    }

    /// <summary>
    /// Overridden only to attach InitiatorTypes(Admin); get and set delegate straight to the base
    /// property.
    /// </summary>
    [InitiatorTypes(InitiatorType.Admin)]
    public override InitiatorFilters InitiatorFilters
    {
        get => base.InitiatorFilters;
        set => base.InitiatorFilters = value;
    }


    public override string[] GetOrderProperties()
    {
        return new[]
        {
            nameof(ReportPeriodWithTime),
            nameof(Wallets),
            nameof(Networks),
            nameof(Player),
            nameof(PlayerShortId),
            nameof(Type),
            nameof(InitiatorFilters),
            nameof(Amount)
        };
    }
}
