/*
 * Converts tournament LBP-table contest parameters to and from their transport form. Each points
 * table goes through TltPointsTableTransportConverter in both directions, keeping table order.
 * Points multipliers go through PointsMultipliersTransportConverter.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.Transport;

internal static class TournamentLbpTableParametersTransportConverter
{
    public static TournamentLbpTableContestSettingParameters Create(this TTltParameters transport, IServer server)
    {
        var parameters = new TournamentLbpTableContestSettingParameters(
            transport.tables.Select(table => TltPointsTableTransportConverter.Create(table)).ToList()
        );

        // A null multipliers field on the transport leaves the parameters with whatever
        // multipliers their constructor gives them, so reading never passes null to the
        // multipliers converter.
        if (transport.pointsMultipliers != null)
        {
            parameters.SetPointsMultipliers(PointsMultipliersTransportConverter.Create(transport.pointsMultipliers));
        }

        return parameters;
    }

    public static TTltParameters CreateTransport(this TournamentLbpTableContestSettingParameters contestSettingParameters)
    {
        // The tables list becomes an array in the same order, and the multipliers are converted
        // without a null check.
        return new TTltParameters
        {
            tables = contestSettingParameters.Tables.Select(table => TltPointsTableTransportConverter.CreateTransport(table)).ToArray(),
            pointsMultipliers = PointsMultipliersTransportConverter.CreateTransport(contestSettingParameters.PointsMultipliers)
        };
    }
}
