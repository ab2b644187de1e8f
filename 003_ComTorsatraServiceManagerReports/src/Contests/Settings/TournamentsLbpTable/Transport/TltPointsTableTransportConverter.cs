/*
 * Copies a TLT points table row by row between the model and TTltPointsTable, together with the
 * losers' points and the condition. TLConverter turns the server's decimals into model decimals
 * and back.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.LbpTable;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.Transport
{
    /// <summary>
    /// Converts a TLT points table between the model and the server's transport.
    /// </summary>
    internal static class TltPointsTableTransportConverter
    {
        public static TltPointsTable Create(TTltPointsTable transport)
        {
            return new TltPointsTable(
                (transport.rows ?? new TTltPointsTableRow[0]).Select(row => new TltPointsTableRow(
                    row.places,
                    row.percents == null ? (decimal?)null : TLConverter.GetDecimal(row.percents),
                    TLConverter.GetDecimal(row.points))),
                TLConverter.GetDecimal(transport.losersPoints),
                transport.condition);
        }

        public static TTltPointsTable CreateTransport(TltPointsTable table)
        {
            return new TTltPointsTable
            {
                rows = table.Rows.Select(row => new TTltPointsTableRow
                {
                    places = row.Places,
                    percents = TLConverter.PrepareDecimal(row.Percents),
                    points = TLConverter.PrepareDecimal(row.Points)
                }).ToArray(),
                losersPoints = TLConverter.PrepareDecimal(table.LosersPoints),
                condition = table.Condition
            };
        }
    }
}
