/*
 * Extension methods that map lottery contest parameters field by field between the transport
 * TLotteryParameters and the LotteryContestSettingParameters model. Reading accepts a missing
 * points table or missing multipliers. Writing always sends a points table array and passes money
 * and GUIDs through PrepareMoney and PrepareGuid, the counterparts of GetDecimal and GetBaseGUID
 * on read.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Lottery.Transport
{
    /// <summary>
    /// Converts lottery parameters to and from transport; the minimum rake goes out as money.
    /// </summary>
    internal static class LotteryParametersTransportConverter
    {
        public static LotteryContestSettingParameters Create(this TLotteryParameters transport)
        {
            // The four constructor arguments are the required values, and the initializer fills
            // the optional ones.
            var result = new LotteryContestSettingParameters(
                transport.minThreeActivePlayers,
                transport.minRake.GetDecimal(),
                (transport.pointsTable ?? new TLotteryPointsTableRow[0])
                    .Select(row => new LotteryPointsTableRow(row.combination.GetBaseGUID(), row.points, row.nextRow))
                    .ToList(),
                transport.dayOfTheWeekToDraw)
            {
                MinHoleCardsUsed = transport.minHoleCardsUsed,
                ParticipantsShouldBeTrusted = transport.participantsShouldBeTrusted,
                TicketNumberPrefix = transport.ticketNumberPrefix
            };
            // Without multipliers in the transport, SetPointsMultipliers is not called and the
            // model keeps whatever it started with.
            if (transport.pointsMultipliers != null)
            {
                result.SetPointsMultipliers(transport.pointsMultipliers.Create());
            }

            return result;
        }

        public static TLotteryParameters CreateTransport(this LotteryContestSettingParameters parameters)
        {
            return new TLotteryParameters
            {
                minThreeActivePlayers = parameters.MinThreeActivePlayers,
                minRake = new decimal?(parameters.MinRake).PrepareMoney(),
                participantsShouldBeTrusted = parameters.ParticipantsShouldBeTrusted,
                ticketNumberPrefix = parameters.TicketNumberPrefix,
                dayOfTheWeekToDraw = parameters.DayOfTheWeekToDraw,
                minHoleCardsUsed = parameters.MinHoleCardsUsed,
                pointsTable = parameters.PointsTable
                    .Select(row => new TLotteryPointsTableRow { combination = row.CombinationId.PrepareGuid(), points = row.Points, nextRow = row.NextRowIndex })
                    .ToArray(),
                pointsMultipliers = parameters.PointsMultipliers.CreateTransport()
            };
        }
    }
}
